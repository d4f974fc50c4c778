/*
 * Popup for one chest slot, with two modes. StartTimerState shows a locked chest and its unlock
 * time. InstantState shows the running countdown, refreshed each frame from the central timer
 * under the slot key, plus an instant-unlock button and video button. Instant unlock is limited to
 * ELITE and PRO VIP; it charges the user and polls for the result, and on success records the
 * purchase and calls the slot's InstantProcessReady. Closing clears the timer subscriber, which
 * stops the refresh.
 */
using System;
using System. Collections;
using TMPro;
using UnityEngine;
using UnityEngine. UI;

public class ChestPopUpController : MonoBehaviour, IVideoUser, IBackButtonSubscriber {
    public GameObject popupWindow;
    public Button closeButton;
    public GameObject timeGo;
    public GameObject falseTimeGo;
    public Button unlockButton;
    public GameObject instantGo;
    public GameObject instantAmount;
    public Button instantButton;

    [Header ("UI Part")]
    public TextMeshProUGUI chestNameText;
    public TextMeshProUGUI descriptionText;
    public TextMeshProUGUI timerText;
    public TextMeshProUGUI pechaValueText;

    public Image backgroundImage;
    public Image chestImage;
    private bool isStartTimer = false;
    private CoreData.ITimerSubscriber timerSubscriber;
    private CoreData.ICentralTimer centralTimer;
    private ChestSlotItem controller;
    private ChestBase chestType;

    public Button vedioButton;

    public GameObject loading;

    private bool isChargingDone=false;

    private string CHEST_SLOT_KEY = string.Empty;

    void Awake () {
        centralTimer = CentralTimer. GetCentralTimer ();
    }

    void Start () {
        closeButton. onClick. AddListener (() => {
            BackButtonController.backController.PopBackButtonSubscriber();
            ClosePopUp ();
            timerSubscriber = null;
            isStartTimer = false;
        });

        unlockButton. onClick. AddListener (() => {
            StartTimerPressed ();
        });

        instantButton. onClick. AddListener (() => {
            InstantProcess ();
        });

        vedioButton. onClick. AddListener (() => {
            AdController. GetAdController (). ShowAd (this, "rewardedVideo");
        });
    }

    void Update () {
        // Refreshes only while a subscriber is set and still registered with the central timer.
        // Once the timer drops that name, the text stops changing.
        if (isStartTimer && timerSubscriber != null && centralTimer. HasExistingSubscriber (timerSubscriber.GetName ())) {
            timerText. text = centralTimer. GetHourMinuteFormat (CHEST_SLOT_KEY);
        }

    }

    /// <summary>
    /// Hides every mode panel so each mode method can switch on only what it needs.
    /// </summary>
    private void Reset () {
        timeGo. SetActive (false);
        instantGo. SetActive (false);

        instantAmount. SetActive (false);

        falseTimeGo. SetActive (false);

    }
    public void StartTimerState (ChestSlotItem controller, ChestBase chestType) {
        this.chestType = chestType;
        this.controller = controller;
        popupWindow. SetActive (true);
        Reset ();
        falseTimeGo. SetActive (true);
        instantButton.gameObject.SetActive(false);
        instantAmount.SetActive(false);
        vedioButton.gameObject.SetActive(false);
        SetChestData (chestType);
    }

    private void SetChestData (ChestBase chestType) {
        this.chestNameText.text = chestType.Name;
        // The unlock time is shown as seconds divided by 3600 with an h suffix, for example 10800
        // gives "3h". In InstantState, Update then overwrites this with the live countdown.
        this.timerText.text = (chestType.UnlockTime / 3600) + "h";
        this.pechaValueText.text = chestType.InstantPechaValue.ToString ();

        this.chestImage.sprite = SpriteManager.Controller().GetChestSpriteFromList(chestType.ChestType);
    }
    /// <summary>
    /// Only this mode sets the subscriber and slot key that Update and VideoCompleted need, and
    /// registers for the back button.
    /// </summary>
    public void InstantState (ChestSlotItem controller, ChestBase chestType, CoreData.ITimerSubscriber timerSubscriber, string slotKey) {
        this.chestType = chestType;
        this.controller = controller;
        this.timerSubscriber = timerSubscriber;
        this.CHEST_SLOT_KEY = slotKey;
        isStartTimer = true;
        BackButtonController.backController.AddSubscriber(this);
        popupWindow. SetActive (true);
        Reset ();
        this.backgroundImage.enabled = true;
        instantGo. SetActive (true);
        instantButton.gameObject.SetActive(true);
        instantAmount.SetActive(true);
        instantButton.interactable=true;
        timeGo. SetActive (true); unlockButton.gameObject.SetActive(false);
        SetChestData (chestType);
    }

    private void InstantProcess () {
        if(GameController.Controller().GetVipState==VIPState.ELITE||GameController.Controller().GetVipState==VIPState.PRO){
            StartCoroutine (InstantRoutine ());
        }else{
            UniversalPopUp.Controller().AccessRestrictedSection();
        }
    }

    /// <summary>
    /// Polls every half second. waitingTime rises by one per pass, and the check at 7 gives up
    /// after six waits, about three seconds, plus one more half second. The failure toast is
    /// skipped in the editor.
    /// </summary>
    private IEnumerator InstantRoutine () {
        loading.SetActive(true);
        var waitingTime = 0;
        VelrolorAPIController. Contoller (). ChargeUser (chestType.ChargeUserID);
        while (!VelrolorAPIController.Contoller().IsChargingDone) {
            waitingTime++;
            Debug.LogError (waitingTime);
            if (waitingTime > 6) {
                Debug.LogError ("Charging not possbile");
                yield return Waitings.WAIT_POINT_FIVE;
                loading.SetActive(false);
                if (!Application.isEditor)
                {
                    ToastMessageScript.Controller ().showToastOnUiThread ("Transaction Failed!");
                }
                yield return null;
                break;
            }
            yield return Waitings.WAIT_POINT_FIVE;
            Debug.LogError ("Its hrere");
        }
        // The charge state is checked again after the loop, so a charge that completed during the
        // last wait still counts as a success.
        if (VelrolorAPIController. Contoller (). IsChargingDone) {
            IAPPurchaseHistory purchasehisotry = default (IAPPurchaseHistory);
            purchasehisotry.eventTime = DateTime.Now.ToString();
			purchasehisotry.purchaseItem = IAPPurchaseItems.CHEST_UNLOCK;
			purchasehisotry.purchasePrice = chestType.InstantPechaValue;
			purchasehisotry.purchaseAmount = 1;
			GameController.Controller().DataManager.AddIAPHistory(purchasehisotry);
			GameController.Controller().DataManager.SaveDataReport();
            GamesparksManager.SparkManager().UserDataUpdate(GameController.Controller().DataManager.DataReport);
            loading.SetActive(false);
            popupWindow. SetActive (false);
            backgroundImage. enabled = false;
            controller. InstantProcessReady ();
        } else {
            loading.SetActive(false);
            yield return Waitings.WAIT_POINT_FIVE;
            ToastMessageScript.Controller ().showToastOnUiThread ("Transaction Failed!");
        }

    }

    /// <summary>
    /// Hides the popup and the unlock button.
    /// </summary>
    private void StartTimerPressed () {
        popupWindow. SetActive (false);
        unlockButton. gameObject. SetActive (false);
    }

    private void ClosePopUp () {
        popupWindow. SetActive (false);
        backgroundImage. enabled = false;
    }
    /// <summary>
    /// 10 * 60 takes 600 seconds, ten minutes, off the countdown, but only when InstantState has
    /// set a subscriber.
    /// </summary>
    public void VideoCompleted () {
        Debug. Log ("Vediod Finished");
        if (timerSubscriber != null) {
            timerSubscriber. ReduceTime (10 * 60);
        }

    }
    /// <summary>
    /// Same teardown as the close button: leaves the back stack, hides the popup and stops timer
    /// refresh.
    /// </summary>
    public void BackPressed()
    {
        BackButtonController.backController.PopBackButtonSubscriber();
        ClosePopUp ();
        timerSubscriber = null;
        isStartTimer = false;
    }
}
