/*
 * Popup for buying one super shot for 500 coins. Activate shows the popup, waits WAIT_FIVE, hides
 * it and tells the matchmaking controller to change scene, whether or not a purchase was made.
 * ActivateFromMap only shows the popup. A purchase deducts the coins, sets
 * GameController.IsSpecialShotAvailable, refreshes the HUD, saves the player and disables the
 * button.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class SuperShotBuy : MonoBehaviour
{
    public GameObject holder;
    public Button buyButton;
    public TextMeshProUGUI priceText;

    readonly int SUPER_SHOT_PRICE = 500;
    private IAudioController audioController;

    void Start()
    {
        // Set in Start; BuySuperShot depends on it for both of its sounds.
        audioController = AudioController.GetAudioController();
        buyButton.onClick.AddListener(() =>
        {
            BuySuperShot();
        });
    }

    public void Activate(NewMatchMakingController controller)
    {
        StartCoroutine(ActivateRoutine(controller));
    }

    IEnumerator ActivateRoutine(NewMatchMakingController controller)
    {
        ActivateFromMap();
        yield return Waitings.WAIT_FIVE;
        // Runs after the wait whether or not the player bought anything.
        Deactivate();
        controller.ChangeScene();
    }

    public void ActivateFromMap()
    {
        priceText.text = SUPER_SHOT_PRICE.ToString();
        // Stops a second purchase while a special shot is already held.
        buyButton.interactable = !GameController.Controller().IsSpecialShotAvailable;
        holder.SetActive(true);
    }

    public void Deactivate()
    {
        holder.SetActive(false);
    }

    private void BuySuperShot()
    {
        GameController gameController = GameController.Controller();
        // Uses >=, so a balance of exactly 500 is enough.
        if (gameController.DataManager.GamePlayer.Inventroy.Coin >= SUPER_SHOT_PRICE)
        {
            audioController.PlayCommonSound(CommonSounds.Purchase);
            gameController.DataManager.GamePlayer.Inventroy.DeductCoin(SUPER_SHOT_PRICE);
            gameController.IsSpecialShotAvailable = true;
            HUD.Controller().UpdateHUDAfterAddCurrency(TextEffectType.DECREASE);
            gameController.DataManager.SaveGamePlayer();
            AnalyticsManager.Controller().SuperStackPurchase();
            // Keeps the popup from being used to buy twice in one showing.
            buyButton.interactable = false;
        }
        else
        {
            audioController.PlayCommonSound(CommonSounds.Notification);
            ToastMessageScript.Controller().showToastOnUiThread("Not enough Resources");
        }
    }
}
