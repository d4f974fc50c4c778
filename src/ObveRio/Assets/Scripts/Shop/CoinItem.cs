/*
 * One coin pack tile that shows a pack's amount, image and two prices, and buys the pack for
 * either Velrolor points or taka. SetData from CoinBuyController must run before either button is
 * pressed, since the handlers and ConfirmPressed read the stored pack. A button press checks the
 * player's VIP tier, fills the shared confirm panel and records the chosen currency in spendState;
 * the panel then calls ConfirmPressed or CancelPressed. Point purchases settle at once on the
 * device, while taka purchases go through an external charge that ChargeRoutine polls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class CoinItem : MonoBehaviour, IConfirmUser {

	public Button rpButton;
	public Button takaButton;

	public TextMeshProUGUI itemValue;

	public TextMeshProUGUI velrolorPriceText;
	public TextMeshProUGUI takaPriceText;

	public Image itemImage;

	CoinBuyController controller;

	ShopItemBase shopItemBase;
	public Animator animator;


	GameController gameController;

	/// <summary>
	/// Set by whichever button opened the confirm panel and read by ConfirmPressed; it keeps the
	/// last choice until another button press overwrites it.
	/// </summary>
	CurrencySpendState spendState;

	int ANIM_ENTRY = Animator.StringToHash ("Entry");

	int ANIM_EXIT = Animator.StringToHash ("Exit");

	public GameObject loading;

    IAudioController audioController;

	private void Awake()
	{
		animator = GetComponent<Animator>();
        audioController = AudioController.GetAudioController();
	}

	// Use this for initialization
	void Start () {
		gameController = GameController.Controller ();
		rpButton.onClick.AddListener (() => {
			// Point purchases need the ELITE tier; any other tier gets the notification sound and
			// the restricted-access popup.
			if(gameController.GetVipState==VIPState.ELITE)
            {
                // Only the point balance is checked here, and an equal balance passes, so a price
                // of 50 with exactly 50 points opens the confirm panel.
                if (gameController.DataManager.GamePlayer.Inventroy.Pechanium < shopItemBase.VelrolorPointPrice)
                {
                    audioController.PlayCommonSound(CommonSounds.Notification);
                    ToastMessageScript.Controller().showToastOnUiThread("Not Enough Velrolor Point");
                }
                else
                {
                    Debug.Log("Button pressed");
                    ConfirmData data = new ConfirmData();
                    data.itemCost = shopItemBase.VelrolorPointPrice.ToString();
                    data.itemQuantity = shopItemBase.ItemAmount.ToString();
                    data.itemSprite = shopItemBase.ItemImage;
                    data.itemName = shopItemBase.ItemName;
                    data.shortName = shopItemBase.ShortName;
                    data.itemCurrency = SpriteManager.Controller().pechanium;
                    spendState = CurrencySpendState.VELROLOR_POINTS;
                    UniversalPopUp.Controller().ActivateConfirmPanel(data, this);
                    audioController.PlayCommonSound(CommonSounds.ButtonTap);
                }
            }
			else
            {
                audioController.PlayCommonSound(CommonSounds.Notification);
                UniversalPopUp.Controller().AccessRestrictedSection();
            }
				
		});
		takaButton.onClick.AddListener (() => {
			// Taka purchases open for ELITE or PRO players; other players get the
			// restricted-access popup.
			if(gameController.GetVipState==VIPState.ELITE || gameController.vipState==VIPState.PRO) { 
				Debug.Log ("Button pressed");
				ConfirmData data = new ConfirmData ();
				data.itemCost = shopItemBase.TakaPrice.ToString ();
				data.itemQuantity = shopItemBase.ItemAmount.ToString ();
				data.itemSprite = shopItemBase.ItemImage;
				data.itemName = shopItemBase.ItemName;
				data.shortName = shopItemBase.ShortName;
				data.itemCurrency = SpriteManager.Controller ().takaIcon;
				spendState = CurrencySpendState.TAKA;
				UniversalPopUp.Controller ().ActivateConfirmPanel (data, this);
                audioController.PlayCommonSound(CommonSounds.ButtonTap);
            }
			else
            {
                audioController.PlayCommonSound(CommonSounds.Notification);
                UniversalPopUp.Controller().AccessRestrictedSection();
            }
				
		});
	}

    public void SetData (ShopItemBase shopItemBase, CoinBuyController controller) {
		this.controller = controller;
		this.shopItemBase = shopItemBase;
		itemValue.text = shopItemBase.ItemAmount.ToString ();
		velrolorPriceText.text = shopItemBase.VelrolorPointPrice.ToString ();
		itemImage.sprite = shopItemBase.ItemImage;
		takaPriceText.text = shopItemBase.TakaPrice.ToString ();
	}

	/// <summary>
	/// Runs after the player accepts the confirm panel; the branch follows the currency recorded in
	/// spendState.
	/// </summary>
	public void ConfirmPressed () {
		if (spendState == CurrencySpendState.VELROLOR_POINTS) {
            audioController.PlayCommonSound(CommonSounds.Purchase);
			Debug.Log ("Coin buy done   " + shopItemBase.ItemAmount);
			// The HUD animations and the inventory changes are separate calls, so both the
			// displayed totals and the stored balances are updated before the player data is
			// saved.
			HUD.Controller ().AddCoinWithAnimation (shopItemBase.ItemAmount);
			HUD.Controller ().DeductPechaWithAnimation (shopItemBase.VelrolorPointPrice);
			GameController.Controller ().DataManager.GamePlayer.Inventroy.DeductPecha (shopItemBase.VelrolorPointPrice);
			GameController.Controller ().DataManager.GamePlayer.Inventroy.AddCoin (shopItemBase.ItemAmount);
			controller.ActivateAllParticle ();
			HUD.Controller ().UpdateHUDAfterAddCurrency (TextEffectType.INCREASE);
			AnalyticsManager.Controller().CoinBuy(shopItemBase.ItemName, "VELROLOR_POINTS");
			GameController.Controller().DataManager.SaveGamePlayer();

		} else if (spendState == CurrencySpendState.TAKA) {
			StartCoroutine (ChargeRoutine ());
		}
	}

	/// <summary>
	/// Starts the external charge with the pack's TakaChargeID, then polls IsChargingDone once per
	/// WAIT_POINT_FIVE wait while the loading overlay is shown. waitingTime counts the polls: polls
	/// 1 to 6 each wait and retry, and poll 7 exceeds the limit of 6, hides the overlay and,
	/// outside the editor, shows the failure toast before breaking out.
	/// </summary>
	IEnumerator ChargeRoutine () {
		int waitingTime = 0;
		VelrolorAPIController.Contoller ().ChargeUser (shopItemBase.TakaChargeID);
		loading.SetActive (true);
		while (!VelrolorAPIController.Contoller ().IsChargingDone) {
			waitingTime++;
			Debug.LogError (waitingTime);
			 
			if (waitingTime > 6) {
				Debug.LogError ("Charging not possbile");
				yield return Waitings.WAIT_POINT_FIVE;
				loading.SetActive (false);
				 		
				if(!Application.isEditor)
                {
                    ToastMessageScript.Controller().showToastOnUiThread("Transaction Failed!");
                    audioController.PlayCommonSound(CommonSounds.Notification);
                }
					

				yield return null;
				break;
				 
			}
			yield return Waitings.WAIT_POINT_FIVE;
			Debug.LogError ("Its hrere");
			 
		}
		// Reached both on success and after the limit; IsChargingDone is read once more after this
		// wait, so a charge that completes during it still grants the coins.
		yield return Waitings.WAIT_ONE_POINT_FIVE;
		loading.SetActive (false);
		Debug.Log ("Coin buy done   " + shopItemBase.ItemAmount);
		if (VelrolorAPIController.Contoller ().IsChargingDone) {

			HUD.Controller ().AddCoinWithAnimation (shopItemBase.ItemAmount);
			GameController.Controller ().DataManager.GamePlayer.Inventroy.AddCoin (shopItemBase.ItemAmount);
			controller.ActivateAllParticle ();
			HUD.Controller ().UpdateHUDAfterAddCurrency (TextEffectType.INCREASE);
			GameController.Controller ().DataManager.SaveGamePlayer ();

            audioController.PlayCommonSound(CommonSounds.Purchase);
            ToastMessageScript.Controller().showToastOnUiThread("Purchase Successful!");

            // Only taka purchases get a purchase-history entry stamped with local time, plus a
            // data-report save and upload; point purchases skip these.
            IAPPurchaseHistory item = new IAPPurchaseHistory();
            item.eventTime = System.DateTime.Now.ToString();
            item.purchaseItem = IAPPurchaseItems.COIN;
            item.purchasePrice = shopItemBase.TakaPrice;
            item.purchaseAmount = shopItemBase.ItemAmount;

            GameController.Controller().DataManager.AddIAPHistory(item);

            AnalyticsManager.Controller().CoinBuy(shopItemBase.ItemName, "TAKA");
            GameController.Controller().DataManager.SaveDataReport();
            GamesparksManager.SparkManager().UserDataUpdate(GameController.Controller().DataManager.DataReport);
        }
			 
	}

	/// <summary>
	/// Cancelling changes no balance; it only calls back into the controller.
	/// </summary>
	public void CancelPressed () {
		controller.ActivateAllParticle ();
	}

	/// <summary>
	/// Both animation methods only set a trigger on the Animator fetched in Awake;
	/// CoinBuyController calls them in sequence to stagger the tiles.
	/// </summary>
	public void AnimEntry () {
		animator.SetTrigger (ANIM_ENTRY);
	}
	public void AnimExit () {
		animator.SetTrigger (ANIM_EXIT);
	}
}
