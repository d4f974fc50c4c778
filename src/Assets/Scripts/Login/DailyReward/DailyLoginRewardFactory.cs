/*
 * Produces login rewards in two forms: a seven-day calendar of DailyDayBase objects, and a list of
 * randomly chosen coin rewards. Each day helper draws an index with Unity's integer
 * Random.Range(0,2), which returns only 0 or 1. A switch then maps that index to one of two
 * CoinReward amounts. Every call creates new objects, so no state is shared between calls.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyLoginRewardFactory
{
    /// <summary>
    /// Returns days one to seven in order, with index 0 being day one; each day starts uncollected
    /// because the day constructors set IsCollected to false.
    /// </summary>
    public static List<DailyDayBase> GetRewardOfNextSevenDays()
    {
        List<DailyDayBase> rewardList = new List<DailyDayBase>();
        rewardList.Add(new DayOneReward());
        rewardList.Add(new DayTwoReward());
        rewardList.Add(new DayThreeReward());
        rewardList.Add(new DayFourReward());
        rewardList.Add(new DayFiveReward());
        rewardList.Add(new DaySixReward());
        rewardList.Add(new DaySevenReward());
        return rewardList;
    }
    /// <summary>
    /// The list holds only the day-one draw, so its length is always 1.
    /// </summary>
    public static List<DailyLoginReward> GetDailyLoginReward()
    {
        List<DailyLoginReward> rewardList = new List<DailyLoginReward>();
        rewardList.Add(GetRewardOfDay1());
        return rewardList;
    }
    private static DailyLoginReward GetRewardOfDay1()
    {
        // Declared without a value; every switch branch sets it before the return.
        DailyLoginReward reward;
        // A draw of 0 gives 100 coins and 1 gives 150; this range never reaches the default
        // branch, but it keeps reward definitely assigned.
        int index = UnityEngine.Random.Range(0,2);
        switch (index)
        {
            case 0 :
                reward = new CoinReward(100);
                break;
            case 1 :
                reward = new CoinReward(150);
                break;
            default :
                reward = new CoinReward(100);
                break;

        }
        return reward;
    }
    private static DailyLoginReward GetRewardOfDay2()
    {
        DailyLoginReward reward;
        // A draw of 0 or 1 selects 200 or 250 coins.
        int index = Random.Range(0,2);
        switch (index)
        {
            case 0 :
                reward = new CoinReward(200);
                break;
            case 1 :
                reward = new CoinReward(250);
                break;
            default :
                reward = new CoinReward(200);
                break;
        }
        return reward;
    }
    private static DailyLoginReward GetRewardOfDay3()
    {
        DailyLoginReward reward;
        // Selects 300 or 350 coins.
        int index = Random.Range(0,2);
        switch (index)
        {
            case 0 :
                reward = new CoinReward(300);
                break;
            case 1 :
                reward = new CoinReward(350);
                break;
            default :
                reward = new CoinReward(300);
                break;
        }
        return reward;
    }
        private static DailyLoginReward GetRewardOfDay4()
    {
        DailyLoginReward reward;
        // Selects 500 coins on 0 and 1 coin on 1.
        int index = UnityEngine.Random.Range(0,2);
        switch (index)
        {
            case 0 :
                reward = new CoinReward(500);
                break;
            case 1 :
                reward = new CoinReward(1);
                break;
            default :
                reward = new CoinReward(500);
                break;
        }
        return reward;
    }
        private static DailyLoginReward GetRewardOfDay5()
    {
        DailyLoginReward reward;
        // Selects 700 coins on 0 and 1 coin on 1.
        int index = UnityEngine.Random.Range(0,2);
        switch (index)
        {
            case 0 :
                reward = new CoinReward(700);
                break;
            case 1 :
                reward = new CoinReward(1);
                break;
            default :
                reward = new CoinReward(700);
                break;
        }
        return reward;
    }

        private static DailyLoginReward GetRewardOfDay6()
    {
        DailyLoginReward reward;
        // Selects 1000 coins on 0 and 2 coins on 1.
        int index = UnityEngine.Random.Range(0,2);
        switch (index)
        {
            case 0 :
                reward = new CoinReward(1000);
                break;
            case 1 :
                reward = new CoinReward(2);
                break;
            default :
                reward = new CoinReward(1000);
                break;
        }
        return reward;
    }

        private static DailyLoginReward GetRewardOfDay7()
    {
        DailyLoginReward reward;
        // All three branches give 5 coins, so the draw does not change the result.
        int index = UnityEngine.Random.Range(0,2);
        switch (index)
        {
            case 0 :
                reward = new CoinReward(5);
                break;
            case 1 :
                reward = new CoinReward(5);
                break;
            default :
                reward = new CoinReward(5);
                break;
        }
        return reward;
    }
}
