using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ChestInventory
{
    private const int TOTAL_INVENTORY_WEIGHT = 100;
    [SerializeField] private int currentWeight;
    [SerializeField] private List<ChestBase> bronzeChest;
    [SerializeField] private List<ChestBase> silverChest;
    [SerializeField] private List<ChestBase> goldChest;
    [SerializeField] private List<ChestBase> platinumChest;

    public ChestInventory()
    {
        currentWeight = 0;
        bronzeChest = new List<ChestBase>();
        silverChest = new List<ChestBase>();
        goldChest = new List<ChestBase>();
        platinumChest = new List<ChestBase>();

        // under test
#if UNITY_EDITOR
        TempTesting();
#endif
    }

    private void TempTesting()
    {
        for(int i = 0 ; i < 3; i++)
        {
            AddChestToInventory(new BronzeChest());
        }

        for(int i = 0 ; i < 2; i++)
        {
            AddChestToInventory(new SilverChest());
        }

        for(int i = 0 ; i <2 ; i++)
        {
            AddChestToInventory(new GoldChest());
        }

        for(int i = 0 ; i < 2; i++)
        {
            AddChestToInventory(new PlatinumChest());
        }
    }

    public void UpdateChestWeight()
    {
        UpdateWeight();
    }

    public void AddChestToInventory(ChestBase chest)
    {
        switch (chest.ChestType)
        {
            case ChestType.BRONZE : 
                this.bronzeChest.Add(chest);
                this.UpdateWeight();
                break;
            case ChestType.GOLD :
                this.goldChest.Add(chest);
                this.UpdateWeight();
                break;
            case ChestType.PLATINUM :
                this.platinumChest.Add(chest);
                this.UpdateWeight();
                break;
            case ChestType.SILVER :
                this.silverChest.Add(chest);
                this.UpdateWeight();
                break;
        }
    }

    public void RemoveChestFromInventory(ChestBase chest)
    {
        switch (chest.ChestType)
        {
            case ChestType.BRONZE : 
                if (this.bronzeChest.Count > 0)
                {
                    this.bronzeChest.Remove(chest);
                    this.UpdateWeight();
                }
                else
                {
                    return;
                }
                break;
            case ChestType.GOLD :
                if (this.goldChest.Count > 0)
                {
                    this.goldChest.Remove(chest);
                    this.UpdateWeight();
                }
                else
                {
                    return;
                }  
                break;
            case ChestType.PLATINUM :
                if (this.platinumChest.Count > 0)
                {
                    this.platinumChest.Remove(chest);
                    this.UpdateWeight();
                }
                else
                {
                    return;
                } 
                break;
            case ChestType.SILVER :
            if (this.silverChest.Count > 0)
                {
                    this.silverChest.Remove(chest);
                    this.UpdateWeight();
                }
                else
                {
                    return;
                } 
                break;
        }
    }

    public List<ChestBase> GetBronzeChestList()
    {
        return bronzeChest;
    }

    public List<ChestBase> GetSilverChestList()
    {
        return silverChest;
    }

    public List<ChestBase> GetGoldChestList()
    {
        return goldChest;
    }

    public List<ChestBase> GetPlatinumChestList()
    {
        return platinumChest;
    }

    public int CurrentWeight
    {
        get
        {
            return this.currentWeight;
        }
        set
        {
            this.currentWeight = value;
        }
    }
    public string GetWeightDetails()
    {
        UpdateWeight();
        return currentWeight + "/" + TOTAL_INVENTORY_WEIGHT;
    }

    private void UpdateWeight()
    {
        currentWeight = 0;
    }
}
