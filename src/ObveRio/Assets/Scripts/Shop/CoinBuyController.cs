/*
 * Shows the shop's coin-pack panel and hides it again. ActivateCoinBuy waits, shows the holder,
 * binds each CoinItem to the coin pack at the same index and staggers their entry animations. It
 * then registers with both the HUD back stack and the BackButtonController. Either back path runs
 * Deactivate, which exits the items last to first, brings the shop home items back through
 * ShopHomeControllerNew and pops both back stacks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CoinBuyController : MonoBehaviour, IHUDBackUser, IBackButtonSubscriber {
	public GameObject coinBuyHolder;
	public List<CoinItem> coinItemList;
	ShopDataFactory shopDataFactory;

	ShopHomeControllerNew shopHomeController;

	int ANIM_ENTRY = Animator.StringToHash ("Entry");

	int ANIM_EXIT = Animator.StringToHash ("Exit");

	

	private void Awake()
	{
		shopDataFactory = GameController.Controller().DataManager.ShopDataFactory;
		shopHomeController = GetComponent<ShopHomeControllerNew>();
	}
	// Use this for initialization
	void Start () {
	}

	public void ActivateCoinBuy () {
		StartCoroutine (Activate ());
	}

	IEnumerator Activate () {
		yield return Waitings.WAIT_POINT_FIVE;
		coinBuyHolder.SetActive (true);
		SetCoinInfo ();
		for (int i = 0; i < coinItemList.Count; i++) {
			coinItemList [i].AnimEntry ();
			yield return Waitings.WAIT_POINT_ONE;
		}
		HUD.Controller ().PushBackSubscriber (this);
		BackButtonController.backController.AddSubscriber(this);
		yield return Waitings.END_OF_FRAME;
	}

	internal void ActivateAllParticle() {
		CoinParticlePlay ();
	}

	void SetCoinInfo() {
		for(int a = 0; a<coinItemList.Count; a++) {
			// Pairs item a with pack a, so the coin pack list needs at least as many entries as
			// coinItemList; a three-item list reads packs 0, 1 and 2.
			coinItemList[a].SetData(shopDataFactory.GetCoinPackList()[a], this);
		}
    }

	public void HudBackPressed () {
		StartCoroutine (Deactivate());
	}

	IEnumerator Deactivate () {
		for (int i = coinItemList.Count -1; i >= 0; i--) {
			coinItemList [i].AnimExit ();
			yield return Waitings.WAIT_POINT_ONE;
		}
		yield return Waitings.WAIT_POINT_THREE;
		shopHomeController.ShopItemEntry ();
		HUD.Controller ().PopBackSubscriber ();
        BackButtonController.backController.PopBackButtonSubscriber();
		yield return Waitings.WAIT_POINT_ONE;
		coinBuyHolder.SetActive (false);

	}
	void CoinParticlePlay () {
	}
	void CoinParticleStop () {
	}

    public void BackPressed()
    {
        StartCoroutine(Deactivate());
    }
}
