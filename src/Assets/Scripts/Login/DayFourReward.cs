/*
 * Day four of the login calendar starts at 3000 coins, 50 velrolor points and 50 energy.
 */
using UnityEngine;
[System.Serializable]
public class DayFourReward : DailyDayBase
{
    public DayFourReward()
    {
        this.IsCollected = false;
        this.CoinReward = new CoinReward(3000);
        this.VelrolorPoint = new VelrolorPointReward(50);
        this.EnergyReward = new EnergyReward(50);
    }

    /// <summary>
    /// Marks the day collected, adds coins and energy to the player inventory, and adds the
    /// velrolor points as pechanium only in ELITE VIP state.
    /// </summary>
    public override void Consume()
    {
        IsCollected = true;
        Debug.Log("under control  "+IsCollected);
        GameController.Controller().DataManager.GamePlayer.Inventroy.AddCoin(CoinReward.Value);
        GameController.Controller().DataManager.GamePlayer.Inventroy.AddEnergy(this.EnergyReward.Value);
        if (GameController.Controller().vipState == VIPState.ELITE)
        {
            GameController.Controller().DataManager.GamePlayer.Inventroy.AddPechanium(this.VelrolorPoint.Value);
        }
    }

    /// <summary>
    /// Raises the stored coin reward by 500 (3000 becomes 3500), and the points by 5 only for
    /// ELITE.
    /// </summary>
    public override void IncreaseReward()
    {
        this.CoinReward.Value += 500;
        if (GameController.Controller().vipState == VIPState.ELITE)
        {
            this.VelrolorPoint.Value += 5;
        }
    }
}
