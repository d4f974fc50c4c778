/*
 * Drives one matchmaking avatar slot through searching, initial and load-complete states, and
 * writes the local player's trophy count in Start. On load complete, the local player gets only a
 * picture. An opponent gets picture, name and league badge from DataManager.GetRandomBot() when
 * IsBotMatch is set, and otherwise a picture from FacebookManager and a name from
 * GamesparksManager.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MatchmakingAvaterInfo : MonoBehaviour
{
    public Image avatarImage;
    public TextMeshProUGUI trophiesText;
    public TextMeshProUGUI playerName;

    GameController gameController;
    public TextMeshProUGUI winningStreak;
    public Image badgeImage;

    private void Awake()
    {
        gameController = GameController.Controller();
    }
    void Start()
    {
        // Runs once, so the trophy text shows the local player's count from the first frame and is
        // not refreshed later.
        trophiesText.text = gameController.DataManager.GamePlayer.Trophy.TrophyAmount.ToString();
    }

    public void SetAvatarImage(Sprite playerAvatar)
    {
        avatarImage.sprite = playerAvatar;
    }

    public void SearchingState()
    {
        avatarImage.gameObject.SetActive(false);
    }
    public void InitialState(bool isPlayer)
    {
        if (isPlayer)
        {
            SetAvatarImage(FacebookManager.Controller().GetGamePlayerFBProfilePicture());
            playerName.text = gameController.DataManager.GamePlayer.Name;
            avatarImage.gameObject.SetActive(true);
        }
        else
        {

            avatarImage.gameObject.SetActive(true);
        }
    }

    public void LoadCompleteState(bool isPlayer)
    {
        avatarImage.gameObject.SetActive(true);
        if (isPlayer)
        {
            SetAvatarImage(FacebookManager.Controller().GetGamePlayerFBProfilePicture());
        }
        else
        {
            // Bot and live opponents come from different sources, and only the bot branch sets
            // badgeImage, looked up through SpriteManager by the bot's current league.
            if (GameController.Controller().IsBotMatch)
            {

                SetAvatarImage(GameController.Controller().DataManager.GetRandomBot().profilePicture);

                playerName.text = GameController.Controller().DataManager.GetRandomBot().botPlayerData.playerName;
                badgeImage.sprite = SpriteManager.Controller().GetLeagueBadge(GameController.Controller().DataManager.GetRandomBot().botPlayerData.league.CurrentLeague);
            }
            else
            {
                SetAvatarImage(FacebookManager.Controller().GetOtherPlayerFBProfilePicture());
                playerName.text = GamesparksManager.SparkManager().GetOpponentData().playerName;
            }


        }
    }
}
