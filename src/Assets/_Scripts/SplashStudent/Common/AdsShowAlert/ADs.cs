/*
 * Shows a promo overlay that, on each Activate, picks one of three image and link pairs at random
 * and registers for back-button handling. Tapping the ad grants 300 coins, raises OnAdCloseEvent,
 * closes the overlay, saves the player and opens the link. Closing or pressing back plays the back
 * sound, raises the same event and closes without a reward.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class ADs : MonoBehaviour, IBackButtonSubscriber
{
    public GameObject holder;
    public Image background;

    public Button closeButton;
    public Button adButton;

    public Image selectedAdImage;

    public Sprite noorImage;
    public Sprite musicImage;
    public Sprite gamingImage;

    string urlNoor = "market://details?id=com.example.appone";
    string urlMusic = "market://details?id=com.example.apptwo";
    string urlGaming = "http://games.example/";

    string selectedUrl;

    public UnityEvent OnAdCloseEvent;

    IAudioController audioController;
    private void Awake()
    {
        audioController = AudioController.GetAudioController();
    }
    void Start()
    {
        adButton.onClick.AddListener(() =>
        {
            GameController.Controller().DataManager.GamePlayer.Inventroy.AddCoin(300);
            OnAdCloseEvent.Invoke();
            Deactivate();

            

            // Saved before OpenURL, since opening the link can hand focus to another app.
            GameController.Controller().DataManager.SaveGamePlayer();
            Application.OpenURL(selectedUrl);
        });

        closeButton.onClick.AddListener(() => {
            audioController.PlayCommonSound(CommonSounds.BackButton);
            OnAdCloseEvent.Invoke();
            Deactivate();
        });
    }

    public void Activate()
    {
        FirebaseAnalytics.Controller().EnergyGainAd();
        AnalyticsManager.Controller().EnergyGainAd();
        holder.SetActive(true);
        background.enabled = true;
        BackButtonController.backController.AddSubscriber(this);
        // Random.Range with int bounds excludes 100, so a is 0–99: 0–32 picks the first pair (33
        // values), 33–64 the second (32) and 65–99 the third (35).
        int a = UnityEngine.Random.Range(0, 100);
        if (a < 33)
        {
            selectedAdImage.sprite = noorImage;
            selectedUrl = urlNoor;
        }
        else if (a >= 33 && a < 65)
        {
            selectedAdImage.sprite = musicImage;
            selectedUrl = urlMusic;
        }
        else
        {
            selectedAdImage.sprite = gamingImage;
            selectedUrl = urlGaming;
        }
    }
    /// <summary>
    /// Keep calls paired with Activate, which adds this as a back-button subscriber that the pop
    /// below removes.
    /// </summary>
    public void Deactivate()
    {
        holder.SetActive(false);
        background.enabled = false;
        BackButtonController.backController.PopBackButtonSubscriber();
    }

    public void BackPressed()
    {
        audioController.PlayCommonSound(CommonSounds.BackButton);
        OnAdCloseEvent.Invoke();
        Deactivate();
    }
}
