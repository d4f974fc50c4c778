/*
 * Defines the gold chest, set up like the other reward chests. It sets a fixed type, text, unlock
 * time of 28800, instant value of 2 and a charge identifier, then rolls a HIGH/MEDIUM/LOW reward
 * table once in the constructor. Amounts come from Unity's integer Random.Range, which excludes
 * the upper bound.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class GoldChest : ChestBase
{
    public GoldChest()
    {
        this.ChestType = ChestType.GOLD;
        this.Name = "Gold Chest";
        this.Description = "This is Gold Chest.";
        this.UnlockTime = 28800;
        this.InstantPechaValue = 2f;
        ChargeUserID = "SMS";
        // The table is built last, after the scalar fields, and does not read them.
        ChestRewardDictionary = ProbalityItem();

    }

    /// <summary>
    /// Feeds a random total and the weights 45, 25, 15, 10 and 5 to FragmentCalculation, then
    /// collects the five per-type fragment amounts into a new dictionary.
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
        // Produces a total between 150 and 249.
        fragAmount = Random.Range(150,250);
        return fragAmount;
    }

    /// <summary>
    /// Creates one key per tier, each added once and each mapped to a one-entry list.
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

        // Builds a single coin entry without a loop, worth 5000 to 5999.
        ChestCurrency chestCoin;
        chestCoin.chestCurrencyType = ChestCurrencyType.COIN;
        chestCoin.amount = Random.Range(5000,6000);
        chestCurrencies.Add(chestCoin);

        return chestCurrencies;
    }

    private List<ChestCurrency> MidItem()
    {
        List<ChestCurrency> chestCurrencies = new List<ChestCurrency>();

        for (int i = 0; i < 1; i++)
        {
            ChestCurrency chestCoin;
            chestCoin.chestCurrencyType = ChestCurrencyType.PECHANIUM;
            // The PECHANIUM amount falls between 250 and 299.
            chestCoin.amount = Random.Range(250,300);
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
            // The low tier is a fixed 10 energy.
            chestCoin.amount = 10;
            chestCurrencies.Add(chestCoin);
        }

        return chestCurrencies;
    }

    #endregion
    public override void Consume()
    {
    }
}
