/*
 * Holds two leaderboard lists, the top ranks and the entries around the player. Both start empty,
 * and each setter swaps in the caller's list by reference, so a null argument makes the matching
 * getter return null.
 */
using System.Collections.Generic;

public class Leaderboard
{
    List<LeaderboardItem> topRankedLeaderboard;
    List<LeaderboardItem> aroundPlayerList;

    public Leaderboard()
    {
        topRankedLeaderboard = new List<LeaderboardItem>();
        aroundPlayerList = new List<LeaderboardItem>();
    }

    public void SetTopRankedLeaderboard(List<LeaderboardItem> topRankedLeaderboard)
    {
        this.topRankedLeaderboard = topRankedLeaderboard;
    }

    public List<LeaderboardItem> GetTopRankedLeaderboard()
    {
        return topRankedLeaderboard;
    }

    public void SetAroundPlayerList(List<LeaderboardItem> aroundPlayerList)
    {
        this.aroundPlayerList = aroundPlayerList;
    }

    public List<LeaderboardItem> GetAroundPlayerList()
    {
        return aroundPlayerList;
    }
}
