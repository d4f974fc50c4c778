/*
 * Defines the bronze chest. Its constructor sets a fixed type, text, unlock time, instant value
 * and charge identifier, then rolls a three-tier reward table once. Each tier list holds one
 * currency entry whose amount comes from Unity's integer Random.Range, which excludes the upper
 * bound. The amounts therefore stay fixed for a chest instance from the moment it is created.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BronzeChest : ChestBase
{
    public BronzeChest()
    {
        this.ChestType = ChestType.BRONZE;
        this.Name = "Bronze Chest";
        this.Description = "This is Bronze Chest";
        this.UnlockTime = 3600;
        this.InstantPechaValue = 0.5f;
        this.ChargeUserID = "fiftyc";
        // The table is rolled here, so two bronze chests usually carry different amounts.
        ChestRewardDictionary = ProbalityItem();
    }

    public override void Consume()
    {
    }

    /// <summary>
    /// Passes a random fragment total and five weights (45, 25, 15, 10 and 5, which sum to 100) to
    /// FragmentCalculation, then reads back one amount per fragment type.
    /// </summary>
    private Dictionary<FragmentType,int> FragRewardCalculation()
    {
        Dictionary<FragmentType,int> FragmentReward = new Dictionary<FragmentType, int>();

        FragmentCalculation fragmentCalculation = new FragmentCalculation();

        fragmentCalculation.SetFragmentDataForCalculation(FragProbability(),45,25,15,10,5);
        FragmentReward.Add(FragmentType.ARMOUR,fragmentCalculation.ArmorFragment);
        FragmentReward.Add(FragmentType.BAT,fragmentCalculation.BatFragment);
         FragmentReward.Add(FragmentType.DRESS,fragmentCalculation.BodyFragment);
        FragmentReward.Add(FragmentType.HAIR,fragmentCalculation.HeadFragment);
        FragmentReward.Add(FragmentType.SHOE,fragmentCalculation.ShoeFragment);

        return FragmentReward;
    }

    private int FragProbability()
    {
        int fragAmount = 0;
        // Integer Range excludes its maximum, so the total falls between 15 and 29.
        fragAmount = Random.Range(15,30);

        return fragAmount;
    }


    #region For Rewards

    /// <summary>
    /// Adds the HIGH, MEDIUM and LOW tiers in that order; each key is added once, so Add cannot
    /// collide.
    /// </summary>
    private Dictionary<PercentageType,List<ChestCurrency>> ProbalityItem()
    {
        Dictionary<PercentageType,List<ChestCurrency>> probalityRewards =  new Dictionary<PercentageType, List<ChestCurrency>>(); 

        probalityRewards.Add(PercentageType.HIGH,HighItem());
        probalityRewards.Add(PercentageType.MEDIUM,MidItem());
        probalityRewards.Add(PercentageType.LOW, LowItem());

        return probalityRewards;
    }

    #region Rewards

    private List<ChestCurrency> HighItem()
    {
        List<ChestCurrency> chestCurrencies = new List<ChestCurrency>();

        // The loop runs exactly once, giving a single coin entry worth 500 to 749.
        for (int i = 0; i < 1 ; i++)
        {
            ChestCurrency chestCoin;
            chestCoin.chestCurrencyType = ChestCurrencyType.COIN;
            chestCoin.amount = Random.Range(500,750);
            chestCurrencies.Add(chestCoin);
        }

        return chestCurrencies;
    }

    private List<ChestCurrency> MidItem()
    {
        List<ChestCurrency> chestCurrencies = new List<ChestCurrency>();

        for (int i = 0; i < 1; i++)
        {
            // Creates one PECHANIUM entry worth 25 to 49.
            ChestCurrency chestCoin;
            chestCoin.chestCurrencyType = ChestCurrencyType.PECHANIUM;
            chestCoin.amount = Random.Range(25,50);
            chestCurrencies.Add(chestCoin);
        }

        return chestCurrencies;
    }

    private List<ChestCurrency> LowItem()
    {
        List<ChestCurrency> chestCurrencies = new List<ChestCurrency>();

        for (int i = 0; i < 1; i++)
        {
            ChestCurrency chestCoin;
            chestCoin.chestCurrencyType = ChestCurrencyType.ENERGY;
            // The low tier is always 5 energy and is not random.
            chestCoin.amount = 5;
            chestCurrencies.Add(chestCoin);
        }

        return chestCurrencies;
    }

    #endregion

    #endregion 
}
