/*
 * Shows the minimap through its "visible" trigger; activating the object first lets Awake fetch
 * the Animator before the trigger fires.
 */
using UnityEngine;

public class Minimap : MonoBehaviour {
    private static readonly int visible = Animator.StringToHash("visible");
    private Animator animator;

    private void Awake() {
        animator = GetComponent<Animator>();
    }

    public void ShowFieldSetup() {
        gameObject.SetActive(true);
        animator.SetTrigger(visible);
    }
}
