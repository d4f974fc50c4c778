/*
 * Concrete serializable daily-collection entry whose constructor starts it as not collected.
 */
using UnityEngine;

[System.Serializable]
public class Collection : DailyCollection
{
    public Collection()
    {
        this.IsCollected = false;
    }
}
