/*
 * Reports this object's position relative to its parent transform.
 */
using UnityEngine;

public class CornerPoint : MonoBehaviour
{
    public Vector3 GetLocalPosition()
    {
        return transform.localPosition;
    }
}
