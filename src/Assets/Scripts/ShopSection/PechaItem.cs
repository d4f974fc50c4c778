/*
 * One buyable point pack in the shop. SetInfo stores the pack and fills its labels. A tap from an
 * ELITE or PRO VIP player builds confirm data and opens the confirm panel with this item as the
 * IConfirmUser; other players get the restricted-access popup. ConfirmPressed charges the pack's
 * charge ID and polls for the result. On success it credits the points to the HUD and inventory,
 * saves the player, and records and uploads the purchase history.
 */
using System;
using System. Collections;
using System. Collections. Generic;
using TMPro;
using UnityEngine. Analytics;
using UnityEngine;
using UnityEngine. UI;

public class PechaItem : MonoBehaviour, IConfirmUser {
    public TextMeshProUGUI itemValue;

    public TextMeshProUGUI playStorePrice;

    public Image itemImage;
    private ShopItemBase shopItemBase;

    private PechaBuyController controller;
    public Button button;

    public Animator animator;

    public GameObject loading;
    private IAudioController audioController;

    private int ANIM_ENTRY = Animator. StringToHash ("Entry");
    private int ANIM_EXIT = Animator. StringToHash ("Exit");

    void Awake () {
        animator = GetComponent<Animator> ();
        audioController = AudioController. GetAudioController ();
    }

    void Start () {
        button. onClick. AddListener (() => {
            Debug. Log ("Button pressed");
            // VIP access: only ELITE and PRO players reach the confirm panel.
            if (GameController. Controller (). GetVipState == VIPState.ELITE || GameController.Controller().vipState == VIPState.PRO) { audioController.PlayCommonSound(CommonSounds.ButtonTap);
                Debug. Log ("Button pressed");
                ConfirmData confirmData = default (ConfirmData);
                // Cost, quantity, image and name all come from the pack stored by SetInfo, so a
                // tap before SetInfo has no pack to read.
                confirmData. itemCost = this.shopItemBase.TakaPrice.ToString ();
                confirmData.itemQuantity = shopItemBase.ItemAmount.ToString ();
                confirmData. itemSprite=this.shopItemBase.ItemImage;
                confirmData.itemName = shopItemBase.ItemName;
                confirmData.itemCurrency = SpriteManager.Controller().takaIcon;
                AnalyticsManager. Controller (). VelrolorPointBuy (shopItemBase. ItemName);
                UniversalPopUp. Controller (). ActivateConfirmPanel (confirmData, this);
            } else {
                audioController.PlayCommonSound(CommonSounds.Notification);
                UniversalPopUp. Controller (). AccessRestrictedSection ();
            }
        });
    }
    public void SetInfo (ShopItemBase shopItemBase, PechaBuyController controller) {
        this.shopItemBase = shopItemBase;
        this.controller = controller;
        this.itemValue.text = shopItemBase.ItemAmount.ToString ();
        this.playStorePrice.text = shopItemBase.TakaPrice.ToString ();
        this.itemImage.sprite = shopItemBase.ItemImage;
    }

    public void ConfirmPressed () {
        Debug. Log ("Pecha buy done   " + shopItemBase. ItemAmount);
        StartCoroutine (ChargeRoutine ());
    }

    /// <summary>
    /// Uses the same half-second polling as the chest unlock and gives up after six waits. After
    /// the loop it always waits another 1.5 seconds before hiding the loading indicator and
    /// checking the charge state again.
    /// </summary>
    private IEnumerator ChargeRoutine () {
        var waitingTime = 0;
        VelrolorAPIController. Contoller (). ChargeUser (shopItemBase. TakaChargeID);
        loading.SetActive(true);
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
                    audioController.PlayCommonSound(CommonSounds.Notification);
                }
                yield return null;
                break;
            }
            yield return Waitings.WAIT_POINT_FIVE;
            Debug.LogError ("Its hrere");
        }
        yield return Waitings.WAIT_ONE_POINT_FIVE;
        loading. SetActive (false);
        // Points are added only when the charge reports done. The purchase history records the
        // pack's full amount and its price.
        if (VelrolorAPIController. Contoller (). IsChargingDone) {
            Debug. Log ("Coin buy done   " + shopItemBase. ItemAmount);
            HUD. Controller (). AddVelrolorPointWithAnimation (shopItemBase. ItemAmount);
            GameController. Controller (). DataManager. GamePlayer. Inventroy. AddPechanium (shopItemBase. ItemAmount);
            controller. ActivateAllParticle ();
            HUD. Controller (). UpdateHUDAfterAddCurrency (TextEffectType.INCREASE);
            GameController. Controller (). DataManager. SaveGamePlayer ();
            ToastMessageScript.Controller().showToastOnUiThread ("Purchase Successful!");
            audioController.PlayCommonSound(CommonSounds.Purchase);
            IAPPurchaseHistory purchasehisotry = default (IAPPurchaseHistory);
            purchasehisotry.eventTime = DateTime.Now.ToString();
			purchasehisotry.purchaseItem = IAPPurchaseItems.VELROLOR_POINT;
			purchasehisotry.purchasePrice = shopItemBase.TakaPrice;
			purchasehisotry.purchaseAmount = shopItemBase.ItemAmount;
			GameController.Controller().DataManager.AddIAPHistory(purchasehisotry);
			GameController.Controller().DataManager.SaveDataReport();
            GamesparksManager.SparkManager().UserDataUpdate(GameController.Controller().DataManager.DataReport);
        }

    }

    /// <summary>
    /// Cancelling only calls the panel's particle hook and charges nothing.
    /// </summary>
    public void CancelPressed () {
        controller. ActivateAllParticle ();
    }

    /// <summary>
    /// The Entry and Exit trigger hashes are computed once in the fields and reused for every
    /// animation call.
    /// </summary>
    public void AnimEntry () {
        animator. SetTrigger (ANIM_ENTRY);
    }

    public void AnimExit () {
        animator. SetTrigger (ANIM_EXIT);
    }
}
