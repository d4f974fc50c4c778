/*
 * Fills a player profile screen from the saved data report and the game controller's VIP state,
 * and returns to the home scene on leaving. Start registers with the back-button controller,
 * writes the profile texts once and wires the on-screen back button. The UI button and
 * BackPressed, the hardware back path, both play the back sound, pop the subscriber and load the
 * home scene.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FetchUserInfo : MonoBehaviour, IBackButtonSubscriber
{
  public TextMeshProUGUI userNameText;
  public TextMeshProUGUI userNumberText;
  public TextMeshProUGUI userStatusText;
  public TextMeshProUGUI userTotalCoinText;
  public TextMeshProUGUI userTotalVelrolorPointsText;
  public TextMeshProUGUI vipStatusText;
  public Button backButton;
  private IAudioController audioController;
  void Awake()
  {
    audioController = AudioController.GetAudioController();
  }
  // Start is called before the first frame update
  void Start()
  {
    // Registered here so the device back key reaches BackPressed; each exit path pops it again
    // before changing scene.
    BackButtonController.backController.AddSubscriber(this);
    SetUserData();
    backButton.onClick.AddListener(() =>
    {
      audioController.PlayCommonSound(CommonSounds.BackButton);
      BackButtonController.backController.PopBackButtonSubscriber();
      GameController.Controller().GoToHomeScene();
    });
  }

  private void SetUserData()
  {
    userNameText.text =
        GameController.Controller().DataManager.DataReport.playerName;
    userNumberText.text =
        "(" + GameController.Controller()
        .DataManager.DataReport.phoneNumber + ")";
    userTotalCoinText.text =
        GameController.Controller().DataManager.DataReport.totalCoin
            .ToString();
    userTotalVelrolorPointsText.text =
        GameController.Controller().DataManager.DataReport.totalVelrolorPoint
            .ToString();
    vipStatusText.text = "(" + GameController.Controller()
      .vipState.ToString() + ")";
  }

  public void BackPressed()
  {
    audioController.PlayCommonSound(CommonSounds.BackButton);
    BackButtonController.backController.PopBackButtonSubscriber();
    GameController.Controller().GoToHomeScene();
  }
}
