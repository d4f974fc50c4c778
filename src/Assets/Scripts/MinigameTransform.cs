using UnityEngine;

// The minigame's fixed ground positions (an asset shared by the pitch, the batsmen and the keeper).
// Ball travels along +x from the bowler's end to the striker's end; z = 0 is the line of the stumps.
public class MinigameTransform : ScriptableObject
{
    public float timingZoneStart = 2f;
    public float timingZoneEnd = 5f;

    public Vector3 strikerStart = new Vector3(5.55f, 0f, -0.18f);
    public Vector3 strikerEnd = new Vector3(-5.59f, 0f, -0.18f);
    public Vector3 nonStrikerStart = new Vector3(-5.59f, 0f, -1.36f);
    public Vector3 nonStrikerEnd = new Vector3(5.55f, 0f, -1.36f);

    public Vector3 paceBowlerPosition = new Vector3(-14f, 0f, -0.8f);
    public Quaternion paceBowlerRotation = Quaternion.Euler(0f, 90f, 0f);
    public Vector3 paceBallPosition = new Vector3(-5.8f, 2.1f, -0.6f);

    public Vector3 spinBowlerPosition = new Vector3(-8f, 0f, -0.8f);
    public Quaternion spinBowlerRotation = Quaternion.Euler(0f, 90f, 0f);
    public Vector3 spinBallPosition = new Vector3(-5.8f, 1.9f, -0.6f);

    public float standingDistancePacer = 4f;
    public float standingDistanceSpinner = 1.2f;
}
