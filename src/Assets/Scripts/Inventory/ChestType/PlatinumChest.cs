/*
 * Defines the platinum-type chest, displayed under the name Velrolor Chest. It has an unlock time
 * of 86400, an instant value of 5 and its own charge identifier, plus a three-tier reward table
 * rolled once at construction. Random amounts use Unity's integer Random.Range, so each upper
 * bound is excluded.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlatinumChest : ChestBase
{
    public PlatinumChest()
    {
        // ChestType decides which inventory list the chest joins, independently of the display
        // Name set below.
        this.ChestType = ChestType.PLATINUM;
        this.Name = "Velrolor Chest";
        this.Description = "This is Velrolor Chest.";
        this.InstantPechaValue = 5f;
        this.ChargeUserID = "fivec";
        this.UnlockTime = 86400;
        // The table is rolled once here, so later reads of ChestRewardDictionary return the same
        // amounts.
        ChestRewardDictionary = ProbalityItem();
    }

    public override void Consume()
    {
    }

    private int FragProbability()
    {
        int fragAmount = 0;
        // Produces a total between 300 and 499.
        fragAmount = Random.Range(300,500);

        return fragAmount;
    }

    /// <summary>
    /// Uses the same split as the other chests: the random total and the weights 45, 25, 15, 10 and
    /// 5 go into FragmentCalculation, and its five results are stored per fragment type.
    /// </summary>
    private Dictionary<FragmentType,int> FragRewardCalculation()
    {
        Dictionary<FragmentType, int> FragmentReward = new Dictionary<FragmentType, int>();

        FragmentCalculation fragmentCalculation = new FragmentCalculation();

        fragmentCalculation.SetFragmentDataForCalculation(FragProbability(), 45, 25, 15, 10, 5);
        FragmentReward.Add(FragmentType.ARMOUR,fragmentCalculation.ArmorFragment);
        FragmentReward.Add(FragmentType.BAT,fragmentCalculation.BatFragment);
         FragmentReward.Add(FragmentType.DRESS,fragmentCalculation.BodyFragment);
        FragmentReward.Add(FragmentType.HAIR,fragmentCalculation.HeadFragment);
        FragmentReward.Add(FragmentType.SHOE,fragmentCalculation.ShoeFragment);

        return FragmentReward;
    }

    #region Rewards

    /// <summary>
    /// Inserts the tiers in the order HIGH, MEDIUM, LOW, one entry each.
    /// </summary>
    private Dictionary<PercentageType,List<ChestCurrency>> ProbalityItem()
    {
        Dictionary<PercentageType,List<ChestCurrency>> probalityRewards =  new Dictionary<PercentageType, List<ChestCurrency>>(); 

        probalityRewards.Add(PercentageType.HIGH,HighItem());
        probalityRewards.Add(PercentageType.MEDIUM,MidItem());
        probalityRewards.Add(PercentageType.LOW, LowItem());

        return probalityRewards;
    }


    private List<ChestCurrency> HighItem()
    {
        List<ChestCurrency> chestCurrencies = new List<ChestCurrency>();

        ChestCurrency chestCoin;
        chestCoin.chestCurrencyType = ChestCurrencyType.COIN;
        // The coin amount falls between 15000 and 16999.
        chestCoin.amount = Random.Range(15000,17000);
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
            // The PECHANIUM amount falls between 750 and 999.
            chestCoin.amount = Random.Range(750,1000);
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
            // The low tier is a fixed 20 energy.
            chestCoin.amount = 20;
            chestCurrencies.Add(chestCoin);
        }

        return chestCurrencies;
    }

    #endregion
}
