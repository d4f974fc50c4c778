/*
 * Stores league state for one player and for the players in their league. League keeps the current
 * and previous level, starting at Bronze, plus two flags. LeagueData keeps the league's player
 * list and, for each player, a snapshot of their stats taken when SetLeaguePlayer runs.
 */
using System.Collections; using System.Collections.Generic; using System; using UnityEngine; [Serializable] public class League{
    [SerializeField]
    private LeagueLevel currentLeague;
    [SerializeField]
    private LeagueLevel previousLeague;
    [SerializeField]
    private bool isLeagueInitializedForPlayer;
    [SerializeField]
    private bool isLeagueTimerRunning;
    public League()
    {
        currentLeague = LeagueLevel.BRONZE_LEAGUE;
    }
    public LeagueLevel CurrentLeague { get => currentLeague; set => currentLeague = value; }
    public LeagueLevel PreviousLeague { get => previousLeague; set => previousLeague = value; }
    public bool IsLeagueDataInitializedForPlayer { get => isLeagueInitializedForPlayer; set => isLeagueInitializedForPlayer = value; }
    public bool IsLeagueTimerRunning { get => isLeagueTimerRunning; set => isLeagueTimerRunning = value; }
}
[Serializable] public class LeagueData {

    [SerializeField]
    private List<LeaguePlayerInitialData> leaguePlayerWithIDList;
    /// <summary>
    /// Not marked SerializeField, unlike the snapshot list, so only the snapshots go through Unity
    /// serialization.
    /// </summary>
    private List<GamePlayerData> leaguePlayerDataList;
    
   
   

    public LeagueData()
    {
        leaguePlayerWithIDList = new List<LeaguePlayerInitialData>();
        leaguePlayerDataList = new List<GamePlayerData>();
    }

    public List<GamePlayerData> LeaguePlayerDataList { get => leaguePlayerDataList; }
    public List<LeaguePlayerInitialData> LeaguePlayerWithIDList { get => leaguePlayerWithIDList; }

    public  void SetPlayerDataList(List<GamePlayerData> playerList)
    {
        // Keeps the caller's list itself rather than a copy, so later changes to that list show
        // here; each name is logged as an error.
        leaguePlayerDataList = playerList;
        for (int i = 0; i < playerList.Count; i++)
        {
            Debug.LogError(playerList[i].playerName);
        }

    }

    public void SetLeaguePlayer(List<GamePlayerData> playerList)
    {
        leaguePlayerDataList = playerList;
        for(int i = 0; i <playerList.Count; i++)
        {
            // Records each player's id and their current runs, wins, matches played, trophies and
            // winning streak as the initial values.
            LeaguePlayerInitialData temp = new LeaguePlayerInitialData();
            temp.gamePlayerID = playerList[i]._id;
            temp.initlRun = playerList[i].playerStats.TotalPvpRun;
            temp.initMatchWon = playerList[i].playerStats.MatchWon;
            temp.initPvP = playerList[i].playerStats.TotalMatchPlayed;
            temp.initTrophy = playerList[i].trophy.TrophyAmount;
            temp.initWinningStreak = playerList[i].winningStreak.WinningStreakValue;
            // Appends without clearing first, so a second call keeps the first batch as well.
            leaguePlayerWithIDList.Add(temp);
        }
        if (leaguePlayerWithIDList.Count > 0) Debug.LogError(leaguePlayerWithIDList[0].gamePlayerID);
    }


    

}
