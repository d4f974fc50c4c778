/*
 * Runs the home-screen feedback panel. The feedback button opens it and pushes it onto the shared
 * back-button stack; the close button, the send button or Escape closes it and pops that stack.
 * Sending needs non-empty input, records an analytics event and clears the field before closing.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FeedbackController : MonoBehaviour, IBackButtonSubscriber
{
    public Button feedbackButton;
    public GameObject feedbackPanel;
    public TMP_InputField feedbackInput;
    public Button sendButton;
    public Button closeButton;

    private void Start()
    {
        feedbackButton.onClick.AddListener(() =>
        {
            AudioController.GetAudioController().PlayCommonSound(CommonSounds.ButtonTap);
            feedbackPanel.SetActive(true);
            // AddSubscriber skips an entry already in the stack, so repeated taps do not push this
            // panel twice.
            BackButtonController.backController.AddSubscriber(this);
        });

        sendButton.onClick.AddListener(() =>
        {
            // Whitespace-only text passes this check; empty text does nothing, not even the tap
            // sound.
            if (feedbackInput.text != string.Empty)
            {
                AudioController.GetAudioController().PlayCommonSound(CommonSounds.ButtonTap);
                AnalyticsManager.Controller().FeedBackSend();
                feedbackInput.text = string.Empty;
                ClosePanel();
            }
        });

        closeButton.onClick.AddListener(() =>
        {
            AudioController.GetAudioController().PlayCommonSound(CommonSounds.BackButton);
            ClosePanel();
        });
    }

    public void FeedbackButtonActive()
    {
        feedbackButton.gameObject.SetActive(true);
    }

    public void FeedbackButtonDactive()
    {
        feedbackButton.gameObject.SetActive(false);
    }

    private void ClosePanel()
    {
        feedbackPanel.SetActive(false);
        // Pops whatever is on top of the stack, so this assumes the panel is the latest
        // subscriber.
        BackButtonController.backController.PopBackButtonSubscriber();
    }

    public void BackPressed()
    {
        ClosePanel();
    }
}
