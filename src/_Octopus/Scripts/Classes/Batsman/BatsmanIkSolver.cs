using UnityEngine;

public class BatsmanIkSolver : MonoBehaviour {
    public float batReach = 0.6f;           // sideways reach of the bat from the stumps line
    public float slideReach = 1f;           // reach when the batsman slides across
    public float hitNormalizedTime = 0.5f;  // point of a shot clip where the bat meets the ball

    private bool solving;
    private bool shotOutOfRange;

    public bool ShotOutOfRange {
        get { return shotOutOfRange; }
    }

    public void SlideToBall(ShotTypes shotType, Vector3 ballPosition, bool slideActive) {
        float reach = slideActive ? slideReach : batReach;
        shotOutOfRange = shotType != ShotTypes.LEAVE && Mathf.Abs(ballPosition.z) > reach;
        solving = shotType != ShotTypes.LEAVE && !shotOutOfRange;
    }

    public float GetShotBatX(ShotTypes shotType) {
        return RunTimeData.instance.ZoneController.GetPerfectLine();
    }

    public float GetTypeNormalizedTime(ShotTypes shotType) {
        return shotType == ShotTypes.LEAVE ? 1f : hitNormalizedTime;
    }

    public void ResetSolver() {
        solving = false;
    }

    public void Reset() {
        solving = false;
        shotOutOfRange = false;
    }
}
