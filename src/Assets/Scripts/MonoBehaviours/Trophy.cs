/*
 * Holds a player's trophy count plus fixed per-league tables of trophies gained for a win and lost
 * for a loss. The constructor rebuilds the tables, and they are only read through the Get methods.
 * Callers pass those amounts to IncreaseTrophyAmount or DecreseTrophyAmount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Trophy 
{
    [SerializeField]
    int trophyAmount;

    /// <summary>
    /// These tables are not marked for serialization; their values come only from the constructor.
    /// </summary>
    Dictionary<LeagueLevel, int> winningTrophyDictionary;
    Dictionary<LeagueLevel, int> losingTrophyDictioary;

    public int TrophyAmount { get => trophyAmount; set => trophyAmount = value; }

    public Trophy()
    {
        trophyAmount = 0;

        SetWinningTrophyWithLeagueLevel();
        SetLosingTrophyWithLeagueLevel();


    }

    public void IncreaseTrophyAmount(int trophyAmount)
    {
        this.trophyAmount += trophyAmount;
    }

    /// <summary>
    /// Clamps at zero: 10 trophies minus 12 ends at 0, not -2.
    /// </summary>
    public void DecreseTrophyAmount(int trophyAmount)
    {
        this.trophyAmount -= trophyAmount;

        if(this.trophyAmount<=0)
        {
            this.trophyAmount = 0;
        }
    }


    /// <summary>
    /// DIAMOND is listed at 20 and PLATINUM at 25; a GOLD win gives 15.
    /// </summary>
    void SetWinningTrophyWithLeagueLevel()
    {
        winningTrophyDictionary = new Dictionary<LeagueLevel, int>();

        winningTrophyDictionary.Add(LeagueLevel.BRONZE_LEAGUE, 5);
        winningTrophyDictionary.Add(LeagueLevel.SILVER_LEAGUE, 10);
        winningTrophyDictionary.Add(LeagueLevel.GOLD_LEAGUE, 15);
        winningTrophyDictionary.Add(LeagueLevel.DIAMOND_LEAGUE, 20);
        winningTrophyDictionary.Add(LeagueLevel.PLATINUM_LEAGUE, 25);

    }


    /// <summary>
    /// A GOLD loss costs 12, and every league loses less than it wins.
    /// </summary>
    void SetLosingTrophyWithLeagueLevel()
    {
        losingTrophyDictioary = new Dictionary<LeagueLevel, int>();

        losingTrophyDictioary.Add(LeagueLevel.BRONZE_LEAGUE, 3);
        losingTrophyDictioary.Add(LeagueLevel.SILVER_LEAGUE, 7);
        losingTrophyDictioary.Add(LeagueLevel.GOLD_LEAGUE, 12);
        losingTrophyDictioary.Add(LeagueLevel.DIAMOND_LEAGUE, 17);
        losingTrophyDictioary.Add(LeagueLevel.PLATINUM_LEAGUE, 22);
    }


    /// <summary>
    /// A league level missing from the table throws KeyNotFoundException, and the same holds for
    /// GetLosingTrophyAmount.
    /// </summary>
    public int GetWinningTrophyAmount(LeagueLevel leagueLevel)
    {


        return winningTrophyDictionary[leagueLevel];
    }
    public int GetLosingTrophyAmount(LeagueLevel leagueLevel)
    {

        return losingTrophyDictioary[leagueLevel];
    }


}
