// Stand-in for NGUI's NGUITools helper (NGUITools.DestroyChildren), which the game calls but does not ship.
using UnityEngine;

public static class NGUITools
{
    public static void DestroyChildren(Transform t)
    {
        for (int i = 0; i < t.childCount; i++) Object.Destroy(t.GetChild(i).gameObject);
    }
}
