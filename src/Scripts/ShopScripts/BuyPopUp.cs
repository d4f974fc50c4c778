/*
 * Runs the purchase of a Velrolor chest. ShowCoinPopUp fills and opens the popup and registers it
 * with both the HUD back stack and BackButtonController; the buy button starts BuyRoutine.
 * BuyRoutine asks VelrolorAPIController to charge the user and polls IsChargingDone while a
 * loading overlay is up. On success it records the purchase, uploads the data report, unregisters
 * and closes the popup, and hands control to ChestOpening with this object as the callback. Every
 * close path pops both back stacks before the closing animation.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BuyPopUp : MonoBehaviour, IHUDBackUser, IChestExploison, IBackButtonSubscriber
{
    [Header("Coin Buy Pop Up")]
    public GameObject popUpGO;

    public GameObject chestExplosion;

    int tapCount;

    public TextMeshProUGUI itemValue, itemPrice;

    public Image itemImage;

    public Button closePopup, buyButton;

    public ChestExplosionModule chestExplosionModule;
    public ChestOpening chestOpening;

    ChestBase chestItemBase;

    public Animator popUpAnimator;
    public Image backgroundImage;

    IAudioController audioController;

    private void Awake()
    {
        // Replaces any animator assigned in the inspector with the one on this object.
        popUpAnimator = GetComponent<Animator>();
        audioController = AudioController.GetAudioController();
    }

    private void Start()
    {
        closePopup.onClick.AddListener(() =>
        {
            audioController.PlayCommonSound(CommonSounds.BackButton);
            HUD.Controller().PopBackSubscriber();
            BackButtonController.backController.PopBackButtonSubscriber();
            Deactive();
        });

        buyButton.onClick.AddListener(() =>
        {
            audioController.PlayCommonSound(CommonSounds.Purchase);
            StartCoroutine(BuyRoutine());
        });
    }

    IEnumerator BuyRoutine()
    {
        // Counts failed polls of the charge result.
        int waitingTime = 0;

        VelrolorAPIController.Contoller().ChargeUser("fivec");

        UniversalPopUp.Controller().ActivateNormalLoading();

        // Polls once per Waitings.WAIT_ONE. Because waitingTime is incremented before the check,
        // the loop gives up on the seventh failed check, after six waits.
        while (!VelrolorAPIController.Contoller().IsChargingDone)
        {
            waitingTime++;
            Debug.LogError(waitingTime);
            if (waitingTime > 6)
            {
                Debug.LogError("Charging not possbile");
                UniversalPopUp.Controller().DeactivateNormalLoading();
                yield return Waitings.WAIT_POINT_FIVE;
                // The failure toast appears only in device builds, not in the editor.
                if (!Application.isEditor)
                {
                    ToastMessageScript.Controller().showToastOnUiThread("Payment Unsuccesfull,Please Check Balance");      
                }
                yield return null;
                break;
            }

            yield return Waitings.WAIT_ONE;
            Debug.LogError("Its hrere");
        }
        // The success and timeout paths both reach this point; IsChargingDone is checked again
        // below to decide the outcome.
        yield return Waitings.WAIT_ONE_POINT_FIVE;
        UniversalPopUp.Controller().DeactivateNormalLoading();
        Debug.LogError("Buy Done");

        if (!Application.isEditor && VelrolorAPIController.Contoller().IsChargingDone)
        {
            ToastMessageScript.Controller().showToastOnUiThread("Payment Succesfull");
        }

        

        if (VelrolorAPIController.Contoller().IsChargingDone)
        {
            // Purchase record for one Velrolor chest at price 5, stamped with the local time.
            IAPPurchaseHistory iapPurchaseData = default(IAPPurchaseHistory);
            iapPurchaseData.eventTime = System.DateTime.Now.ToString();
            iapPurchaseData.purchaseItem = IAPPurchaseItems.VELROLOR_CHEST;
            iapPurchaseData.purchasePrice = 5;
            iapPurchaseData.purchaseAmount = 1;


            // Adds the record to history, saves it, then sends the whole data report to
            // Gamesparks.
            GameController.Controller().DataManager.AddIAPHistory(iapPurchaseData);
            GameController.Controller().DataManager.SaveDataReport();
            GamesparksManager.SparkManager().UserDataUpdate(GameController.Controller().DataManager.DataReport);

            AnalyticsManager.Controller().VelrolorChestBuy();

            // Pops both back stacks before the hand-off, so the chest opening starts with this
            // popup unregistered.
            HUD.Controller().PopBackSubscriber();
            Deactive();
            UniversalPopUp.Controller().DeactivateNormalLoading();
            BackButtonController.backController.PopBackButtonSubscriber();
            chestOpening.ActivatePlatinum(this);
        }
    }

    public void ShowCoinPopUp(ChestBase chestItemBase)
    {
        backgroundImage.enabled = true;
        this.chestItemBase = chestItemBase;
        popUpGO.SetActive(true);
        itemValue.text = "Velrolor Chest";
        // The argument is an assignment: it sets the chest's type to PLATINUM and passes that
        // value to the sprite lookup.
        itemImage.sprite = SpriteManager.Controller().GetChestSpriteFromList(chestItemBase.ChestType = ChestType.PLATINUM);

        HUD.Controller().PushBackSubscriber(this);
        BackButtonController.backController.AddSubscriber(this);
    }

    public void Activate()
    {
        popUpGO.SetActive(true);
    }

    internal void Deactive()
    {
        StartCoroutine(CloseRoutine());
    }

    IEnumerator CloseRoutine()
    {
        // Plays the exit animation first, and hides the popup and background only after
        // Waitings.WAIT_POINT_FIVE so the animation can be seen.
        popUpAnimator.SetTrigger("Exit");
        yield return Waitings.WAIT_POINT_FIVE;
        backgroundImage.enabled = false;
        popUpGO.SetActive(false);
    }

    public void HudBackPressed()
    {
        HUD.Controller().PopBackSubscriber();
        BackButtonController.backController.PopBackButtonSubscriber();
        Deactive();
    }

    /// <summary>
    /// Part of IChestExploison; it returns the player to the home scene.
    /// </summary>
    public void Finish()
    {
        Debug.LogError("Its called");
        GameController.Controller().GoToHomeScene();
    }

    public void BackPressed()
    {
        HUD.Controller().PopBackSubscriber();
        BackButtonController.backController.PopBackButtonSubscriber();
        Deactive();
    }
}
