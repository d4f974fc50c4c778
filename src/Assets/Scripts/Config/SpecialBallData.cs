/*
 * Holds a named ball's speed, swing and 2D position as plain public fields.
 */
using UnityEngine;

public class SpecialBallData
{
    public string ballName;
    public float ballSpeed;
    public float ballSwing;
    public Vector2 ballPosition;
}
