/*
 * Shows the end-of-tournament result and, on OK, pays the reward and clears the tournament state.
 * Start computes the reward only when a tournament ID is set, and Activate fills the texts and
 * picks the qualified or not-qualified view. ResetTournament runs behind a loading overlay with
 * waits between phases, then returns to the main menu.
 */
using System.Collections;
using GoliTournament;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TourContragsPanel : MonoBehaviour
{

  public GameObject holder;
  public Image background;
  public Button okButton;
  public TextMeshProUGUI tournamentName;
  public TextMeshProUGUI positionText;
  public TextMeshProUGUI coinReward;
  public TextMeshProUGUI velrolorPointReward;
  public GameObject qualifiedGo;
  public GameObject notQualifiedGo;
  public UnityEvent OnResetTournament;
  private Reward reward;

  // Start is called before the first frame update
  private void Start()
  {
    if (GameController.Controller().DataManager.Tournament._id != null)
    {
      reward = GameController.Controller().DataManager.CalculatePlayerReward();
    }

    okButton.onClick.AddListener(() =>
    {
      StartCoroutine(ResetTournament());
    });
  }

  private IEnumerator ResetTournament()
  {
    UniversalPopUp.Controller().ActivateNormalLoading();
    yield return Waitings.END_OF_FRAME;
    Deactivate();
    // The reward is added to the inventory before the entry flags are cleared and the end timer is
    // removed, and the first save records all of it.
    GameController.Controller().DataManager.GamePlayer.Inventroy.Coin +=
        reward.coinValue;
    GameController.Controller().DataManager.GamePlayer.Inventroy.Pechanium
        += reward.velrolorPoint;
    GameController.Controller().DataManager.GamePlayer.IsPlayerEnterToTournament
        = false;
    GameController.Controller().DataManager.GamePlayer.EnteredTournamentID = string.Empty;
    yield return Waitings.END_OF_FRAME;
    // Same key the tournament home screen polls; removing it stops that screen from reactivating
    // this panel.
    CentralTimer.GetCentralTimer().RemoveSubscriber("TournamentEndTimer");
    GameController.Controller().DataManager.SaveData();
    yield return Waitings.END_OF_FRAME;
    PlayerPrefs.DeleteKey("Tournament_Entry_Show");
    // Listeners on OnResetTournament run after the tournament data is reset to its default, and a
    // second save follows WAIT_ONE later.
    GameController.Controller().DataManager.Tournament = default(Tournament);
    OnResetTournament.Invoke();
    yield return Waitings.WAIT_ONE;
    GameController.Controller().DataManager.SaveData();
    yield return Waitings.WAIT_ONE;
    UniversalPopUp.Controller().DeactivateNormalLoading();
    yield return Waitings.END_OF_FRAME;
    GameController.Controller().GoToMainMenu();
  }

  public void Activate()
  {
    holder.SetActive(true);
    background.enabled = true;
    tournamentName.text =
        GameController.Controller().DataManager.Tournament.tournamentName +
        " has Ended";
    positionText.text = "You are in : " +
        GameController.Controller().DataManager.PlayerPercentagePosition
            .ToString() +
        "%";

    // Qualification is judged by the coin reward alone: a zero coin value shows the not-qualified
    // view even if velrolor points are non-zero.
    if (reward.coinValue != 0)
    {
      qualifiedGo.SetActive(true);
      coinReward.text = reward.coinValue.ToString();
      velrolorPointReward.text = reward.velrolorPoint.ToString();
    }
    else
    {
      notQualifiedGo.SetActive(true);
    }
  }

  public void Deactivate()
  {
    holder.SetActive(false);
    background.enabled = false;
  }
}
