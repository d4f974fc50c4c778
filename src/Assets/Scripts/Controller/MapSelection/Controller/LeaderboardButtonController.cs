/*
 * Passes an area code from a UI event on to GamesparksManager's area leaderboard request.
 */
using UnityEngine;

public class LeaderboardButtonController : MonoBehaviour
{
    public void StartAreaLeaderboard(string areaCode)
    {
        GamesparksManager.SparkManager().AreaBasedLeaderBoardDataRequest(areaCode);
    }
}
