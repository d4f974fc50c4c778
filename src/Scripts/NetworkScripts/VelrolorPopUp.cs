/*
 * Popup shown when access needs a higher membership: the upgrade button goes to the subscribe
 * scene, and cancel just closes the popup. The opening code calls AddBackbuttonSubscriber. Every
 * close path, including both back buttons, hides the popup and pops both the HUD stack and
 * BackButtonController.
 */
using UnityEngine;
using UnityEngine.UI;

public class AccessRestrictedPopUp : MonoBehaviour, IHUDBackUser, IBackButtonSubscriber
{
    public Button UpgradeButton;
    public Button CancelButton;

    public VelrolorRegistrationPanel registrationPanel;

    IAudioController audioController;
    // Start is called before the first frame update
    void Start()
    {
        audioController = AudioController.GetAudioController();

        UpgradeButton.onClick.AddListener(() =>
        {
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            // Unregisters from both back stacks before the scene change.
            TurnOffThisPanel();
            GameController.Controller().GoToSubscribeScene();
        });


        CancelButton.onClick.AddListener(() =>
        {
            audioController.PlayCommonSound(CommonSounds.BackButton);
            TurnOffThisPanel();
        });
    }

    /// <summary>
    /// Pops the top entry of each stack, so this popup should be the most recent subscriber on
    /// both.
    /// </summary>
    void TurnOffThisPanel()
    {
        gameObject.SetActive(false);
        BackButtonController.backController.PopBackButtonSubscriber();
        HUD.Controller().PopBackSubscriber();
    }

    public void AddBackbuttonSubscriber()
    {
        BackButtonController.backController.AddSubscriber(this);
        HUD.Controller().PushBackSubscriber(this);
    }

    public void BackPressed()
    {
        TurnOffThisPanel();
    }

    public void HudBackPressed()
    {
        TurnOffThisPanel();
    }
}
