/*
 * Converts GameSparks script data into league player lists. Each GSData entry's JSON is parsed
 * with JsonUtility into a GamePlayerData, and the resulting list is stored in LeagueData.
 * LeaguePlayerExtraction reads "playerList" and also marks the player's league data as
 * initialized. LeagueAllPlayerDataExtraction reads "dataList" and sets the full player data list.
 */
using System.Collections.Generic;
using GameSparks.Core;
using UnityEngine;

public class GamesparkDataExtraction : MonoBehaviour
{
    public void LeaguePlayerExtraction(GSData scriptData)
    {
        List<GSData> playerData = scriptData.GetGSData("LeaguePlayers").GetGSDataList("playerList");
        List<GamePlayerData> gameplayerList = new List<GamePlayerData>();
        for(int i = 0; i < playerData.Count; i++)
        {
            // JsonUtility fills only the fields GamePlayerData declares, and any other JSON fields
            // are skipped.
            GamePlayerData playerDataTemp = JsonUtility.FromJson<GamePlayerData>(playerData[i].JSON);
            gameplayerList.Add(playerDataTemp);
        }
       
        GameController.Controller().DataManager.GamePlayer.League.IsLeagueDataInitializedForPlayer = true;
        GameController.Controller().DataManager.LeagueData.SetLeaguePlayer(gameplayerList);
    }

    public void LeagueAllPlayerDataExtraction(GSData scriptData)
    {
        Debug.LogError(scriptData.JSON);
        List<GSData> playerData = scriptData.GetGSData("LeaguePlayers").GetGSDataList("dataList");
        List<GamePlayerData> gameplayerList = new List<GamePlayerData>();
        for(int i = 0; i < playerData.Count; i++)
        {
            GamePlayerData playerDataTemp = JsonUtility.FromJson<GamePlayerData>(playerData[i].JSON);
            gameplayerList.Add(playerDataTemp);
        }
       
       GameController.Controller().DataManager.LeagueData.SetPlayerDataList(gameplayerList);
    }
}
