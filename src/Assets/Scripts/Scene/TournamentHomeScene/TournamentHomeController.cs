/*
 * Shows the tournament home: the player's percentage position, the tournament name, podium and
 * nearby leaderboard rows, and a countdown to the tournament end. Start registers with both the
 * HUD and back-button stacks, fills the rows once and picks up the end timer only if it is already
 * registered. Update then polls that timer every frame. Both back paths pop the two stacks and
 * return to the main menu.
 */
using System.Collections.Generic;
using CoreData;
using GoliTournament;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TournamentHomeController : MonoBehaviour, IHUDBackUser, IBackButtonSubscriber
{

  public Button playTournamentButton;
  public TextMeshProUGUI timerText;
  public TextMeshProUGUI positionText;
  public TextMeshProUGUI roundText;

  public List<TournamentPlayerInfo> topRankedInfoList;
  public List<TournamentPlayerInfo> ownRankList;

  public TourContragsPanel contragsController;

  private ITimerSubscriber timerSubscriber;
  /// <summary>
  /// Same key that the congratulations panel's reset removes, which stops the polling in Update.
  /// </summary>
  private static readonly string TOURNAMENT_END_TIMER = "TournamentEndTimer";

  private ICentralTimer centralTimer;
  private Tournament tournament;
  private List<LeaderboardItem> topRankedPlayerList;
  private List<LeaderboardItem> aroundMePlayerList;

  private void Awake()
  {
    tournament = GameController.Controller().DataManager.Tournament;
    centralTimer = CentralTimer.GetCentralTimer();
    topRankedPlayerList = new List<LeaderboardItem>();
    aroundMePlayerList = new List<LeaderboardItem>();
  }

  private void Start()
  {
    HUD.Controller().PushBackSubscriber(this);
    BackButtonController.backController.AddSubscriber(this);
    positionText.text = "You are in : " +
        GameController.Controller().DataManager.PlayerPercentagePosition
            .ToString();
    roundText.text =
        GameController.Controller().DataManager.Tournament.tournamentName;
    topRankedPlayerList =
        GameController.Controller().DataManager.LeaderBoard
            .GetTopRankedLeaderboard();
    aroundMePlayerList =
        GameController.Controller().DataManager.LeaderBoard
            .GetAroundPlayerList();

    // With no registered timer at Start, timerSubscriber stays null and Update never shows a
    // countdown or the panel.
    if (centralTimer.HasExistingSubscriber(TOURNAMENT_END_TIMER))
    {
      Debug.Log(centralTimer.HasExistingSubscriber(TOURNAMENT_END_TIMER));
      timerSubscriber = centralTimer.GetSubscriber(TOURNAMENT_END_TIMER);
    }

    playTournamentButton.onClick.AddListener(() =>
    {
      GameController.Controller().IsTournamentMatch = true;
      GameController.Controller().DataManager.GameLocation
          .CurrentSelectedLocation =
          GameController.Controller().DataManager.GetRandomAreaName();
      GameController.Controller().IsPVP = true;
      GameController.Controller().GoToMatchMakingScene();
    });

    SetTopRankedPlayer();
  }

  private void SetTopRankedPlayer()
  {
    Debug.LogError(topRankedPlayerList.Count + " TOP RANKED ");
    // With more than three top entries, indices 0 to 2 go to the podium and the rest fill
    // ownRankList from slot 0. For example, five entries put entries 3 and 4 in slots 0 and 1, so
    // ownRankList needs Count minus 3 slots.
    if (topRankedPlayerList.Count > 3)
    {
      Debug.LogError(topRankedPlayerList.Count + " TOP RANKED if");
      for (var i = 0; i < 3; i++)
      {
        topRankedInfoList[i].gameObject.SetActive(true);
        topRankedInfoList[i].SetInfo(topRankedPlayerList[i]);
      }

      for (var i = 3; i < topRankedPlayerList.Count; i++)
      {
        ownRankList[Mathf.Abs(i - 3)].gameObject.SetActive(true);
        ownRankList[Mathf.Abs(i - 3)].SetInfo(
            topRankedPlayerList[i]);
      }
    }
    else
    {
      Debug.LogError(topRankedPlayerList.Count + " TOP RANKED else");
      // With three or fewer top entries, all of them go to the podium, and up to three around-me
      // entries fill the lower rows.
      for (var i = 0; i < topRankedPlayerList.Count; i++)
      {
        topRankedInfoList[i].gameObject.SetActive(true);
        topRankedInfoList[i].SetInfo(topRankedPlayerList[i]);
      }

      if (aroundMePlayerList.Count > 0)
      {
        for (var j = 0; j < 3 && j < aroundMePlayerList.Count; j++)
        {
          Debug.LogError(aroundMePlayerList.Count);
          Debug.LogError(j + " BAL BAL");
          ownRankList[j].gameObject.SetActive(true);
          ownRankList[j].SetInfo(aroundMePlayerList[j]);
        }
      }
    }
  }

  private void Update()
  {
    if (timerSubscriber != null &&
        centralTimer.HasExistingSubscriber(timerSubscriber.GetName()))
    {
      // The subscriber is re-read each frame; once it is done, the panel's Activate runs on every
      // frame until the timer is removed.
      timerSubscriber = centralTimer.GetSubscriber(TOURNAMENT_END_TIMER);

      if (timerSubscriber.IsDone())
      {
        contragsController.Activate();
      }
      else
      {
        timerText.text =
            CentralTimer.GetCentralTimer()
                .GetHourMinuteFormat(TOURNAMENT_END_TIMER);
      }
    }
  }

  public void HudBackPressed()
  {
    HUD.Controller().PopBackSubscriber();
    BackButtonController.backController.PopBackButtonSubscriber();
    GameController.Controller().GoToMainMenu();
  }

  /// <summary>
  /// Removes the shared end timer, which stops the per-frame checks in Update.
  /// </summary>
  public void ResetData()
  {
    centralTimer.RemoveSubscriber(TOURNAMENT_END_TIMER);
  }

  public void BackPressed()
  {
    HUD.Controller().PopBackSubscriber();
    BackButtonController.backController.PopBackButtonSubscriber();
    GameController.Controller().GoToMainMenu();
  }
}
