/*
 * Serializable holder for a single public flag named balCollected.
 */
using UnityEngine;

[System.Serializable]
public class Bal {
    [SerializeField] public bool balCollected;
}
