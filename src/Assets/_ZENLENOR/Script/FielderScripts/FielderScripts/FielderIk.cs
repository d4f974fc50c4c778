/*
 * Keeps a fielder's two-hand reach target and a freeze flag; each public method writes only these
 * two fields.
 */
using UnityEngine;

public class FielderIk : MonoBehaviour {
    private Transform target;
    private bool handsFrozen;

    public void ReachToTargetBothHands(Transform target) {
        this.target = target;
        handsFrozen = false;
    }

    public void FreezeRightNow() {
        handsFrozen = true;
    }

    public void DeactivateInteraction() {
        target = null;
        handsFrozen = false;
    }
}
