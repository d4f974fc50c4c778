/*
 * Hands out chest instances, a new object on every call. The match-win chest is picked from the
 * player's current winning streak, read through the game controller.
 */
using UnityEngine;

public class ChestFactory
{
    /// <summary>
    /// Returns a SilverChest, and GetGameChest likewise returns a GoldChest.
    /// </summary>
    public ChestBase GetTimeChest()
    {
        return new SilverChest();
    }

    public ChestBase GetGameChest()
    {
        return new GoldChest();
    }

    public ChestBase GetPlatinumChest()
    {
        return new PlatinumChest();
    }

    public ChestBase GetBronzeChest() 
    {
        return new BronzeChest();
    }

    public ChestBase GetSilverChest()
    {
        return new SilverChest();
    }

    public ChestBase GetGoldChest()
    {
        return new GoldChest();
    }
    /// <summary>
    /// A streak below 3 gives bronze, exactly 3 gives silver, exactly 4 gives bronze and 5 or more
    /// gives gold; for example, a streak of 4 yields a BronzeChest.
    /// </summary>
    public ChestBase GetMatchWinningChest()
    {
        if (GameController.Controller().DataManager.GamePlayer.WinningStreak.WinningStreakValue < 3)
        {
            return new BronzeChest();
        }
        else if (GameController.Controller().DataManager.GamePlayer.WinningStreak.WinningStreakValue == 3)
        {
            return new SilverChest();
        }
        else if (GameController.Controller().DataManager.GamePlayer.WinningStreak.WinningStreakValue == 4)
        {
            return new BronzeChest();
        }
        else
        {
            return new GoldChest();
        }
    }

}
