/*
 * Holds the daily login state: the seven day rewards, the date of the last collection, and a
 * per-day pin counter that unlocks a chest once it reaches TotalPin. The two reward classes below
 * only set Value and Name on DailyLoginReward.
 */
using System; using System.Collections.Generic; using UnityEngine; [Serializable] public class DailyRewardTemp {

    private List<DailyDayBase> rewardsOfSevenDays;
    private DateTime lastCollectionDate;
    private DateTime lastPinChestDate;
    [SerializeField]
    private int todaysCollectedPin;
    private int totalPin;

    public DailyRewardTemp()
    {
        rewardsOfSevenDays = new List<DailyDayBase>();
        // Defaults to yesterday, so a new player's first check finds a one-day gap and is offered
        // a reward.
        LastCollectionDate = DateTime.Today.AddDays(-1);
        totalPin = 8;
        todaysCollectedPin = 0;
    }

    public void PopulateRewardList()
    {
        rewardsOfSevenDays = DailyLoginRewardFactory.GetRewardOfNextSevenDays();
    }

    public DateTime LastCollectionDate { get => lastCollectionDate; set => lastCollectionDate = value; }
    public DateTime LastPinChestDate { get => lastPinChestDate; set => lastPinChestDate = value; }
    public int TodaysCollectedPin { get => todaysCollectedPin; set => todaysCollectedPin = value; }
    public int TotalPin { get => totalPin; set => totalPin = value; }
    public List<DailyDayBase> RewardsOfSevenDays { get => rewardsOfSevenDays; set => rewardsOfSevenDays = value; }

    public void CollectedPinReset()
    {
        todaysCollectedPin = 0;
        lastPinChestDate = DateTime.Today;
    }

    public void IncreaseCollectedPin()
    {
        // Caps the count at 8, the same as the default totalPin, so IsAvailableForChestWithPin
        // becomes true on the eighth pin and stays true until CollectedPinReset.
        if(todaysCollectedPin < 8)
        {
            todaysCollectedPin += 1;
        }
    }

    public bool IsAvailableForChestWithPin()
    {
        if(todaysCollectedPin >= totalPin)
        {
            return true;
        }
        return false;
    }



}
[Serializable]
public class EnergyReward : DailyLoginReward {

    public EnergyReward(int value)
    {
        Value = value;
        Name = "Energy";
    }

}
[Serializable]
public class VelrolorPointReward : DailyLoginReward {

    public VelrolorPointReward(int value)
    {
        Value = value;
        Name = "Velrolor Point";
    }

}
