/*
 * Runs the shop home menu. Opening it plays staggered entry animations, hides the HUD coin and
 * pecha buttons and registers this object for back handling; leaving it reverses all of that. The
 * buttons lead to the coin or pecha buy flows, the customization scene or a platinum chest popup,
 * and two of them depend on VIP state. Entry waits until the home scene controller's
 * isDefaultState is true, and Exit sets that flag back to true. SetController must be called
 * before ActivateShopHome, because entry and exit both use homeSceneController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class ShopHomeControllerNew : MonoBehaviour, IHUDBackUser, IBackButtonSubscriber {
	public GameObject shopHomeGO;
	public GameObject shopHolder;

	public Image background;

	public Button coinButton;
	public Button velrolorPointButton;
	public Button customizeButton;
	public Button platinumChestButton;

	HomeSceneControllerTemp homeSceneController;

	CoinBuyController coinBuyController;
	PechaBuyController pechaBuyController;
	FragmentBuyController fragmentBuyController;
	public VelrolorShopController velrolorShopController;

	[Header ("Animators")]
	public Animator backgroundAnim;
	public Animator commonHolderAnim;
	public List<Animator> itemListAnim;

	[Space (2)]
	public BuyPopUp platinumChestBuyPopUp;

	GameController gameController;

	IAudioController audioController;

	/// <summary>
	/// The trigger names are hashed once here, so each SetTrigger call reuses the integer ids.
	/// </summary>
	int ANIM_ENTRY = Animator.StringToHash ("Entry");

	int ANIM_EXIT = Animator.StringToHash ("Exit");

	public void SetController(HomeSceneControllerTemp controller) {
		this.homeSceneController = controller;
	}

	private void Awake()
	{
		// The three buy controllers are looked up on this same GameObject, so they have to be
		// attached alongside this component.
		coinBuyController = GetComponent<CoinBuyController>();
		pechaBuyController = GetComponent<PechaBuyController>();
		fragmentBuyController = GetComponent<FragmentBuyController>();
	}

	void Start () {
		gameController = GameController.Controller ();
		audioController = AudioController.GetAudioController();

		// The coin handler plays its tap sound inside CoinItemActive, unlike the other handlers.
		coinButton.onClick.AddListener (() => CoinItemActive ());
		velrolorPointButton.onClick.AddListener (() => {
            // The Velrolor shop opens for ELITE or PRO. Any other VIP state gets the notification
            // sound and the restricted-access popup.
            if(gameController.GetVipState==VIPState.ELITE || gameController.GetVipState==VIPState.PRO)
            {
                audioController.PlayCommonSound(CommonSounds.ButtonTap);
                VelrolorShopActive();
            }
            else
            {
                audioController.PlayCommonSound(CommonSounds.Notification);
                UniversalPopUp.Controller().AccessRestrictedSection();
            }
		});
		customizeButton.onClick.AddListener (() => {
			audioController.PlayCommonSound(CommonSounds.ButtonTap);
			CustomizeItemActive ();
		});
		platinumChestButton.onClick.AddListener (() => {
			// The platinum chest is stricter and needs ELITE only.
			if(gameController.GetVipState==VIPState.ELITE)
            {
                audioController.PlayCommonSound(CommonSounds.ButtonTap);
                PlatinumItemActive();
            }
			 
			else
            {
                audioController.PlayCommonSound(CommonSounds.Notification);
                UniversalPopUp.Controller().AccessRestrictedSection();
            }
		});
	}

	public void ActivateShopHome () {
		shopHolder.SetActive (true);
		AnalyticsManager.Controller().ShopScene();
		background.enabled = true;
		shopHomeGO.SetActive (true);
		ShopHomeEntry ();
		HUD.Controller ().DeactiveCoinButton ();
		HUD.Controller ().DeactivePechaButton ();
		// This registers with both the HUD back stack and BackButtonController. HudBackPressed
		// pops both, so each activation is balanced by one back press.
		HUD.Controller ().PushBackSubscriber (this);
		BackButtonController.backController.AddSubscriber(this);
	}

	void ShopHomeEntry () {
		StartCoroutine (Entry ());
		homeSceneController.LowerItemExit ();
	}

	void PlatinumItemActive () {
		platinumChestBuyPopUp.ShowCoinPopUp (GameController.Controller ().DataManager.ChestFactory.GetPlatinumChest ());
	}

	void CustomizeItemActive () {
		AnalyticsManager.Controller().CustomizeButton();
		GameController.Controller ().DataManager.IsCustomizationScene = true;
		GameController.Controller ().GoToGameShop ();
	}

	void VelrolorShopActive () {
		// The item exit and the pecha buy activation start together. The coroutine hides
		// shopHomeGO only after its staggered exits and a final WAIT_ONE.
		StartCoroutine (ShopHomeItemExit ());
		pechaBuyController.ActivatePechaBuy ();
	}

	void CoinItemActive () {
		audioController.PlayCommonSound(CommonSounds.ButtonTap);
		StartCoroutine (ShopHomeItemExit ());
		coinBuyController.ActivateCoinBuy ();
	}

	/// <summary>
	/// This replays only the item entries and reactivates shopHomeGO. The common holder and
	/// background are not animated again.
	/// </summary>
	public void ShopItemEntry () {
		StartCoroutine (ShopHomeItemEntry ());
	}

	IEnumerator ShopHomeItemEntry ()
	{
        shopHomeGO.SetActive(true);
        for (int i = 0; i < itemListAnim.Count; i++)
        {
            itemListAnim[i].SetTrigger(ANIM_ENTRY);
            yield return Waitings.WAIT_POINT_ONE;
        }
    }

	IEnumerator ShopHomeItemExit ()
	{
		// Items exit in reverse list order, waiting WAIT_POINT_ONE after each one.
		for (int i = itemListAnim.Count-1; i >= 0; i--) {
			itemListAnim [i].SetTrigger (ANIM_EXIT);
            yield return Waitings.WAIT_POINT_ONE;
        }
        yield return Waitings.WAIT_ONE;
		shopHomeGO.SetActive (false);
	}

	/// <summary>
	/// Order of steps: start the exit animation, restore the HUD buttons, pop both subscriber
	/// stacks, then return the home scene to HOME_STATE.
	/// </summary>
	public void HudBackPressed () {
		StartCoroutine (Exit ());
		HUD.Controller ().ActiveCoinButton ();
		HUD.Controller ().ActivatePechaButton ();
		HUD.Controller ().PopBackSubscriber ();
		HUD.Controller ().DeActivateBackButton ();
		BackButtonController.backController.PopBackButtonSubscriber();
		homeSceneController.ButtonClicked (HomeSceneButtonState.HOME_STATE);
	}

	IEnumerator Entry ()
	{
		// The loop polls every frame until the home scene is back in its default state, so a
		// pending Exit finishes before entry begins.
		while (!homeSceneController.isDefaultState) {
			yield return Waitings.END_OF_FRAME;
		}
		StartCoroutine (BackgroundVisible ());

		commonHolderAnim.SetTrigger (ANIM_ENTRY);
		yield return Waitings.WAIT_POINT_THREE;
		for (int i = 0; i < itemListAnim.Count; i++) {
			itemListAnim [i].SetTrigger (ANIM_ENTRY);
			yield return Waitings.WAIT_POINT_ONE;
		}
		// The holder image starts catching clicks only after every item has been triggered. Exit
		// turns this off again.
		shopHolder.GetComponent<Image> ().raycastTarget = true;

		yield return Waitings.WAIT_POINT_FIVE;
		HUD.Controller ().ActivateBackButton ();
		yield return Waitings.END_OF_FRAME;
		homeSceneController.DeactivateBarrier ();
		homeSceneController.DeactivateChestSlot ();
	}

	IEnumerator Exit () {
		StartCoroutine (BackgroundExit ());
		// Unlike ShopHomeItemExit, this triggers items in forward order, one per frame.
		for (int i = 0; i < itemListAnim.Count; i++) {
			itemListAnim [i].SetTrigger (ANIM_EXIT);
			yield return Waitings.END_OF_FRAME;
		}
		 
		yield return Waitings.WAIT_POINT_TWO;
		yield return Waitings.WAIT_POINT_TWO;
        commonHolderAnim.SetTrigger (ANIM_EXIT);
		yield return Waitings.WAIT_POINT_THREE;

		// Setting this flag releases any Entry coroutine still waiting in its loop.
		homeSceneController.isDefaultState = true;
		shopHolder.GetComponent<Image> ().raycastTarget = false;
		homeSceneController.DeactivateBarrier ();
		homeSceneController.LowerItemEntry ();
		yield return Waitings.WAIT_ONE;
		// The objects are deactivated last, after WAIT_ONE, so the exit animations have time to
		// play.
		shopHolder.SetActive (false);
		shopHomeGO.SetActive (false);
	}

	public void ShopHomeExit () {
		StartCoroutine (Exit ());
	}

	/// <summary>
	/// This runs as its own coroutine, so the background animates alongside the holder and the
	/// items.
	/// </summary>
	IEnumerator BackgroundVisible () {
		backgroundAnim.SetTrigger (ANIM_ENTRY);
		yield return Waitings.END_OF_FRAME;
	}
	IEnumerator BackgroundExit () {
		backgroundAnim.SetTrigger (ANIM_EXIT);
		yield return Waitings.END_OF_FRAME;
	}

    /// <summary>
    /// The device back button takes the same path as the HUD back button.
    /// </summary>
    public void BackPressed()
    {
        HudBackPressed();
    }
}
