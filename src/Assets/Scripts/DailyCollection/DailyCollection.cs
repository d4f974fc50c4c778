/*
 * Abstract serializable base holding one collected flag, which IsCollected reads and writes.
 */
using UnityEngine;

[System.Serializable]
public abstract class DailyCollection
{
   [SerializeField] private bool isCollected;

   public bool IsCollected { get{return isCollected;} set{isCollected = value;} }
}
