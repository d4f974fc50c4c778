/*
 * Drives one avatar slot through three display states: SearchingState hides the picture,
 * InitialState shows it and fills in the local player's picture and name, and LoadCompleteState
 * fills in either the local player or the opponent, taking pictures from FacebookManager and the
 * opponent's name from GamesparksManager.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class AvatarInfo : MonoBehaviour
{
    public Image avatarImage;
    public TextMeshProUGUI trophiesText;
    public TextMeshProUGUI playerName;

    GameController gameController;

    /// <summary>
    /// Cached here because InitialState and LoadCompleteState read the player through it, so Awake
    /// must have run before either is called.
    /// </summary>
    private void Awake()
    {
        gameController = GameController.Controller();
    }
    void Start()
    {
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

            // For the opponent, the image is only reshown and keeps whatever sprite it last had.
            avatarImage.gameObject.SetActive(true);
        }
    }

    public void LoadCompleteState(bool isPlayer)
    {
        avatarImage.gameObject.SetActive(true);
        if (isPlayer)
        {
            SetAvatarImage(FacebookManager.Controller().GetGamePlayerFBProfilePicture());
            playerName.text = gameController.DataManager.GamePlayer.Name;
        }
        else
        {
            
            SetAvatarImage(FacebookManager.Controller().GetOtherPlayerFBProfilePicture());
            playerName.text = GamesparksManager.SparkManager().GetOpponentData().playerName;
        }
    }
}
