/*
 * Shows a player summary panel with name, VIP text and trophy count read from GameController, and
 * joins the back-button stack while open. The close button and Escape hide it. The user-info
 * button also hides it, logs an analytics event and then loads the user log scene.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PlayerStateController : MonoBehaviour, IBackButtonSubscriber
{
    public GameObject holder;
    public TextMeshProUGUI playerName;
    public TextMeshProUGUI vipStateText;
    public TextMeshProUGUI trophyText;
    public Button userInfoButton;
    public Button closeButton;

    private void Start()
    {
        closeButton.onClick.AddListener(() =>
        {
            AudioController.GetAudioController().PlayCommonSound(CommonSounds.BackButton);
            DeactivatePlayerState();
        });

        userInfoButton.onClick.AddListener(() =>
        {
            AudioController.GetAudioController().PlayCommonSound(CommonSounds.ButtonTap);
            // Closing first pops this panel off the back-button stack before the scene changes.
            DeactivatePlayerState();
            AnalyticsManager.Controller().UserLog();
            GameController.Controller().GoToUserLogScene();
        });
    }

    public void ActivatePlayerState()
    {
        GameController gameController = GameController.Controller();

        holder.SetActive(true);
        playerName.text = gameController.DataManager.GamePlayer.Name;
        // The VIP line is whatever DataManager.GetUserName returns for the current vipState.
        vipStateText.text = gameController.DataManager.GetUserName(gameController.vipState);
        trophyText.text = gameController.DataManager.GamePlayer.Trophy.TrophyAmount.ToString();
        BackButtonController.backController.AddSubscriber(this);
    }

    private void DeactivatePlayerState()
    {
        holder.SetActive(false);
        BackButtonController.backController.PopBackButtonSubscriber();
    }

    public void BackPressed()
    {
        DeactivatePlayerState();
    }
}
