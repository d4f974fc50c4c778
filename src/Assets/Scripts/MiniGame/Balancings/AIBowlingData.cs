/*
 * Plain values for one AI delivery: speed, swing, drop zone, and no-ball and critical flags.
 */
using UnityEngine;

public struct AIBowlingData
{
    public float ballSpeed;
    public float ballSwing;
    public Vector2 dropZone;
    public bool isNoBall;
    public bool isCritical;
}
