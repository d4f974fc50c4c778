/*
 * Holds a serialized count of consecutive wins that callers raise by one or reset to zero, and
 * maps a count to a chest; the parameterless overload uses the stored count.
 */
using System;
using UnityEngine;

[Serializable]
public class WinningStreak
{
    [SerializeField]
    int winningStreakValue;

    public int WinningStreakValue { get => winningStreakValue; set => winningStreakValue = value; }

    public void IncreaseWinningStreak()
    {
        winningStreakValue += 1;
    }

    public void ResetWinningStreak()
    {
        winningStreakValue = 0;
    }

    public ChestBase GetChestBasedOnWinningStreak()
    {
        return GetChestBasedOnWinningStreak(winningStreakValue);
    }

    /// <summary>
    /// Ranges: below 3, including negatives, gives bronze; exactly 3 gives silver; exactly 4 gives
    /// bronze again; 5 and above gives gold. For example, a streak of 6 yields a GoldChest. A new
    /// chest object is made on every call.
    /// </summary>
    public ChestBase GetChestBasedOnWinningStreak(int winningStreakValue)
    {
        if (winningStreakValue < 3)
        {
            return new BronzeChest();
        }
        else if (winningStreakValue == 3)
        {
            return new SilverChest();
        }
        else if (winningStreakValue == 4)
        {
            return new BronzeChest();
        }
        else
        {
            return new GoldChest();
        }
    }
}
