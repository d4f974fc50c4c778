/*
 * Base for one day of the login calendar. It holds coin, velrolor-point and energy rewards plus a
 * collected flag, and leaves granting (Consume) and raising (IncreaseReward) to each day subclass.
 */
using UnityEngine;
[System.Serializable]
public abstract class DailyDayBase {
    private DailyLoginReward coinReward;
    private DailyLoginReward velrolorPoint;
    private DailyLoginReward energyReward;
    private bool isCollected;
    public bool IsCollected { get{return isCollected;} set{isCollected = value;} }
    public DailyLoginReward CoinReward { get{return coinReward;} set{coinReward = value;}}
    public DailyLoginReward VelrolorPoint { get{return velrolorPoint;} set{velrolorPoint = value;}}
     public DailyLoginReward EnergyReward { get{return energyReward;} set{energyReward = value;}}

    public abstract void Consume();
    public abstract void IncreaseReward();
}
