/*
 * Shows the league panel, filled from the league player list held by GameController's DataManager,
 * and joins the back-button stack while open. Closing by button or by Escape hides it, pops the
 * stack and tells the home controller to return to the home state.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LeagueController : MonoBehaviour, IBackButtonSubscriber
{
    public GameObject holder;
    public Button closeButton;
    public List<GameplayerLeagueInfo> leaguePlayerInfoList;

    private HomeSceneControllerTemp controller;

    private void Start()
    {
        closeButton.onClick.AddListener(() =>
        {
            AudioController.GetAudioController().PlayCommonSound(CommonSounds.BackButton);
            DeactivateLeagueHome();
        });
    }

    public void SetController(HomeSceneControllerTemp controller)
    {
        this.controller = controller;
    }

    public void ActivateLeagueHome()
    {
        List<GamePlayerData> leaguePlayers = GameController.Controller().DataManager.LeagueData.LeaguePlayerDataList;

        holder.SetActive(true);
        // Stops at the shorter list: with 3 players and 5 rows, rows 3 and 4 keep whatever they
        // showed before.
        for (int i = 0; i < leaguePlayers.Count && i < leaguePlayerInfoList.Count; i++)
        {
            leaguePlayerInfoList[i].SetInfo(leaguePlayers[i]);
        }
        // SetController must have been called first, or this throws NullReferenceException.
        controller.DeactivateBarrier();
        BackButtonController.backController.AddSubscriber(this);
    }

    private void DeactivateLeagueHome()
    {
        holder.SetActive(false);
        BackButtonController.backController.PopBackButtonSubscriber();
        controller.ButtonClicked(HomeSceneButtonState.HOME_STATE);
    }

    public void BackPressed()
    {
        DeactivateLeagueHome();
    }
}
