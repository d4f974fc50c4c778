/*
 * Sets the Image on this GameObject to the sprite at the given index of dressSprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDressScript : MonoBehaviour
{
    public Sprite[] dressSprites;

    private Image image;

    void Awake()
    {
        image = GetComponent<Image>();
    }

    public void UpdateDress(int index)
    {
        image.sprite = dressSprites[index];
    }
}
