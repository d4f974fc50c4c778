/*
 * Toggles music and sound through the audio controller and keeps each button's label in step with
 * the current state. The home controller must be set through SetController before the panel is
 * opened, since opening clears its barrier. Hiding the panel touches nothing else.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SettingPanelCnroller : MonoBehaviour
{
    public GameObject settingsPanel;
    public Button musicButton;
    public Button soundButton;
    public TextMeshProUGUI musicText;
    public TextMeshProUGUI soundText;

    private HomeSceneControllerTemp controller;
    private IAudioController audioController;

    private void Start()
    {
        // Cached here and read by UpdateButtonText, so labels can only be refreshed after Start
        // has run.
        audioController = AudioController.GetAudioController();

        musicButton.onClick.AddListener(() =>
        {
            // The tap sound plays before the music toggle, under the sound setting as it already
            // stands.
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            if (audioController.IsMusicOn())
            {
                audioController.TurnOffMusic();
            }
            else
            {
                audioController.TurnOnMusic();
            }
            UpdateButtonText();
        });

        soundButton.onClick.AddListener(() =>
        {
            if (audioController.IsSoundOn())
            {
                audioController.TurnOffSound();
            }
            else
            {
                audioController.TurnOnSound();
            }
            // Played after the toggle, so the tap is requested with the new sound setting already
            // in effect.
            audioController.PlayCommonSound(CommonSounds.ButtonTap);
            UpdateButtonText();
        });
    }

    public void SetController(HomeSceneControllerTemp controller)
    {
        this.controller = controller;
    }

    public void ActivateSettingsPanel()
    {
        settingsPanel.SetActive(true);
        UpdateButtonText();
        controller.DeactivateBarrier();
    }

    public void DeactiveSettigsPanel()
    {
        settingsPanel.SetActive(false);
    }

    private void UpdateButtonText()
    {
        musicText.text = audioController.IsMusicOn() ? "Music On" : "Music Off";
        soundText.text = audioController.IsSoundOn() ? "Sound On" : "Sound Off";
    }
}
