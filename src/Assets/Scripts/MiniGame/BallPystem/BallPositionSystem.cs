/*
 * Plain data holder that pairs a ball position with the time to reach it and a horizontal
 * displacement.
 */
using UnityEngine;

public class BallPositionInfo
{
	public Vector3 position;
	public float timeToReach;
    public float horizontalDisplacement;
}
