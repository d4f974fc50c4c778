/*
 * Maps each league level to the entry fee charged for it. The constructor fills the table, so
 * every instance holds the same five values, and GetEntryFee throws KeyNotFoundException for any
 * other level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class EntryFee
{
    Dictionary<LeagueLevel, int> entryFeeWithLeague;

    public EntryFee()
    {
        entryFeeWithLeague = new Dictionary<LeagueLevel, int>();
        SetEntryFeeWithLeague();
    }

    void SetEntryFeeWithLeague()
    {
        entryFeeWithLeague.Add(LeagueLevel.BRONZE_LEAGUE, 1000);
        entryFeeWithLeague.Add(LeagueLevel.SILVER_LEAGUE, 2000);
        entryFeeWithLeague.Add(LeagueLevel.GOLD_LEAGUE, 3000);
        entryFeeWithLeague.Add(LeagueLevel.DIAMOND_LEAGUE, 3000);
        entryFeeWithLeague.Add(LeagueLevel.PLATINUM_LEAGUE, 3000);
    }

    public int GetEntryFee(LeagueLevel leagueLevel)
    {
        return entryFeeWithLeague[leagueLevel];
    }
}
