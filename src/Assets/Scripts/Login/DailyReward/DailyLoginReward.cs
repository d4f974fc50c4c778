/*
 * Abstract serializable reward with an integer amount and a display name, both freely settable.
 */
using UnityEngine;

[System.Serializable]
public abstract class DailyLoginReward
{
    [SerializeField] private int value;
    [SerializeField] private string name;

    public int Value {get{return value;} set{this.value = value;}}
    public string Name {get{return name;} set{name = value;}}
}
