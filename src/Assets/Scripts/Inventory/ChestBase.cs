/*
 * Abstract serializable base for every chest kind. It holds the display text, unlock time, chest
 * type, instant value, charge identifier and a reward table keyed by tier. Subclasses fill these
 * in their constructors and supply Consume. Every property is a plain get/set over its serialized
 * field, with no checks.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public abstract class ChestBase
{
    [SerializeField] private string name;
    [SerializeField] private string description;
    [SerializeField] private int unlockTime;
    [SerializeField] private ChestType chestType;
    [SerializeField] private float instantPechaValue;
    [SerializeField] private string chargeUserID;
    /// <summary>
    /// Maps each tier to a list of currency amounts, and stays null until a subclass assigns it.
    /// </summary>
    [SerializeField] private Dictionary<PercentageType, List<ChestCurrency>> chestRewardDictionary;

    public abstract void Consume();

    public string ChargeUserID{
        get{return chargeUserID;}
        set{chargeUserID = value;}
    } 
    
    public Dictionary<PercentageType,List<ChestCurrency>>  ChestRewardDictionary
    {
        get { return chestRewardDictionary;}
        set { chestRewardDictionary = value;}
    }

    public float InstantPechaValue
    {
        get { return instantPechaValue;}
        set { instantPechaValue = value; }
    }

    public ChestType ChestType
    {
        get{return chestType;}
        set{chestType = value;}
    }

    public string Name
    {
        get{return name;}
        set{name = value;}
    }

    public string Description
    {
        get{return description;}
        set{description = value;}
    }

    public int UnlockTime
    {
        get{return unlockTime;}
        set{unlockTime = value;}
    }
}
