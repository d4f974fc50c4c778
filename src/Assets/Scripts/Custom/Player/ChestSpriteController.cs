/*
 * Controls a chest's on-screen image: it swaps the sprite and fires the Entry or Exit animator
 * trigger to play the appear and vanish animations.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChestSpriteController : MonoBehaviour
{
    public Image chestImage;
    public Animator animator;

    /// <summary>
    /// Hashed once per instance so that each trigger call skips the string lookup; the names must
    /// match the triggers in the animator controller.
    /// </summary>
    int ANIM_ENTRY = Animator.StringToHash("Entry");
    int ANIM_EXIT = Animator.StringToHash("Exit");

    public void ChestImageChanger(Sprite sprite)
    {
        chestImage.sprite = sprite;
    }

    public void ChestAppear()
    {
        animator.SetTrigger(ANIM_ENTRY);
    }

    public void ChestVanish()
    {
        animator.SetTrigger(ANIM_EXIT);
    }
}
