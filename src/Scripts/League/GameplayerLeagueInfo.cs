/*
 * Fills the league card for the local player from GamePlayerData: the profile picture, the name,
 * the league name looked up by DataManager, trophies, total PvP runs, matches played and winning
 * streak.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GameplayerLeagueInfo : MonoBehaviour
{
    public Image playerImage;
    public TextMeshProUGUI playerName;
    public TextMeshProUGUI leagueName;
    public TextMeshProUGUI rankText;
    public TextMeshProUGUI trophies;
    public TextMeshProUGUI runs;
    public TextMeshProUGUI wickets;
    public TextMeshProUGUI pvpPlayed;
    public TextMeshProUGUI winRatio;
    public TextMeshProUGUI winningStreak;

    public void SetInfo(GamePlayerData gamePlayerData)
    {
        // The picture comes from the signed-in player's Facebook profile, not from gamePlayerData.
        playerImage.sprite = FacebookManager.Controller().GetGamePlayerFBProfilePicture();
        playerName.text = gamePlayerData.playerName;
        leagueName.text = GameController.Controller().DataManager.LeageName(gamePlayerData.league.CurrentLeague);
        trophies.text = gamePlayerData.trophy.TrophyAmount.ToString();
        runs.text = gamePlayerData.playerStats.TotalPvpRun.ToString();
        pvpPlayed.text = gamePlayerData.playerStats.TotalMatchPlayed.ToString();
        winningStreak.text = gamePlayerData.winningStreak.WinningStreakValue.ToString();
    }
}
