/*
 * Daily login reward named Coin whose amount is set by the constructor.
 */
using UnityEngine;

[System.Serializable]
public class CoinReward : DailyLoginReward
{
    public CoinReward(int value)
    {
        this.Value = value;
        this.Name = "Coin";
    }
}
