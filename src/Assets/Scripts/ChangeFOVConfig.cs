/*
 * Groups the target, desired FOV, change speed and two vectors for one field-of-view change.
 */
using UnityEngine;

public struct ChangeFOVConfig
{
    public Transform targetTransform;
    public float desiredFOV;
    public float changeSpeed;
    public Vector3 focusOffset;
    public Vector3 posDirection;
}
