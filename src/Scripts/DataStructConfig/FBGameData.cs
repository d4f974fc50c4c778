/*
 * Holds four lists of player data, each starting empty so a fresh object never hands back null.
 * Each setter stores the caller's list itself, not a copy, so later changes the caller makes to
 * that list show through here.
 */
using System.Collections.Generic;

public class FBGameData
{
    List<GamePlayerData> playedFriendsData;
    List<GamePlayerData> goliFriendsData;
    List<GamePlayerData> lastPlayedUserList;
    List<GamePlayerData> requestedPlayerList;

    public FBGameData()
    {
        playedFriendsData = new List<GamePlayerData>();
        goliFriendsData = new List<GamePlayerData>();
        lastPlayedUserList = new List<GamePlayerData>();
        requestedPlayerList = new List<GamePlayerData>();
    }

    /// <summary>
    /// Passing null replaces the empty default, so GetPlayedFriendsData would then return null.
    /// </summary>
    public void SetPlayedFriendsData(List<GamePlayerData> playedFriendsData)
    {
        this.playedFriendsData = playedFriendsData;
    }

    public List<GamePlayerData> GetPlayedFriendsData()
    {
        return playedFriendsData;
    }

    public void SetGoliFriendsData(List<GamePlayerData> goliFriendsData)
    {
        this.goliFriendsData = goliFriendsData;
    }

    public void SetLastPlayedUserList(List<GamePlayerData> lastPlayedUserList)
    {
        this.lastPlayedUserList = lastPlayedUserList;
    }

    public void SetRequestedPlayerList(List<GamePlayerData> requestedPlayerList)
    {
        this.requestedPlayerList = requestedPlayerList;
    }

    public List<GamePlayerData> GetRequestedPlayerList()
    {
        return requestedPlayerList;
    }
}
