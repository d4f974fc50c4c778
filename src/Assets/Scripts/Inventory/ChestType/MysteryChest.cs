/*
 * Mystery chest with zero unlock time and no reward table, so ChestRewardDictionary stays null.
 */
using UnityEngine;

[System.Serializable]
public class MysteryChest : ChestBase
{
    public MysteryChest()
    {
        this.ChestType = ChestType.MYSTERY;
        this.Name = "Mystery Chest";
        this.Description = "This is Mystery Chest.";
        this.UnlockTime = 0;
    }

    public override void Consume()
    {
    }
}
