/*
 * Defines the silver chest with an unlock time of 10800, an instant value of 1 and its own charge
 * identifier. It rolls a HIGH/MEDIUM/LOW reward table once in the constructor. Unlike the bronze,
 * gold and platinum chests, its low tier pays PECHANIUM rather than energy. Integer Random.Range
 * excludes its upper bound throughout.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SilverChest : ChestBase
{
    public SilverChest()
    {
        this.ChestType = ChestType.SILVER;
        this.Name = "Silver Chest";
        this.Description = "This is Silver Chest.";
        this.UnlockTime = 10800;
        this.InstantPechaValue = 1f;
        ChargeUserID = "onec";
        // The table is the last thing set, and its amounts stay fixed for this instance.
        ChestRewardDictionary = ProbalityItem();
    }

    /// <summary>
    /// Builds per-type fragment amounts from a random total and the weights 45, 25, 15, 10 and 5,
    /// using FragmentCalculation.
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
        // Produces a total between 75 and 99.
        fragAmount = Random.Range(75,100);

        return fragAmount;
    }
    
    #region Rewards

    /// <summary>
    /// Creates a one-entry list per tier, with each key added once.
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
        // The coin amount falls between 1500 and 1999.
        chestCoin.amount = Random.Range(1500,2000);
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
            // The PECHANIUM amount falls between 75 and 99, the same range as the fragment total.
            chestCoin.amount = Random.Range(75,100);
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
            chestCoin.chestCurrencyType = ChestCurrencyType.PECHANIUM;
            // Range(1,3) yields only 1 or 2.
            chestCoin.amount = Random.Range(1,3);
            chestCurrencies.Add(chestCoin);
        }

        return chestCurrencies;
    }

    #endregion

    public override void Consume()
    {
    }
}
