/*
 * Runs the fragment section of the shop, which has two tabs: single fragments and fragment packs.
 * Start loads both data lists from FragmentFactory and wires the tab buttons. ActiveFrgamentBuy
 * then shows the holder, binds each FragmentItem to its data and staggers the item animators
 * before registering with the HUD back stack. The packs tab binds the FragmentPackItem tiles and
 * animates the pack animators. The isItemActive flag, kept by the tab handlers, decides which
 * animator list the back-press exit plays before ShopHomeControllerNew brings the shop home items
 * back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

using TMPro;

public class FragmentBuyController : MonoBehaviour, IHUDBackUser {
	public TextMeshProUGUI fragItemText;
	public TextMeshProUGUI fragPackText;
	public Color activeColor;
	public Color inActiveColor;
	public GameObject fragPacks;
	public GameObject fragItems;
	public GameObject divider;
	public Sprite fragTabActiveImage;
	public Sprite fragTabInactiveImage;
	public Button fragmentsButton;
	public Button fragPacksButton;

	/// <summary>
	/// The two flags are set as a pair by the tab handlers; only isItemActive is read, by the exit
	/// routine.
	/// </summary>
	public bool isItemActive;
	public bool isPackActive;

	public GameObject fragmentBuyHolder;
	public List<FragmentItem> fragmentItemList;
	public List<FragmentPackItem> fragmentPackItemList;

	public List<Animator> itemHolder;
	public List<Animator> itemPack;
	ShopHomeControllerNew shopHomeController;
	ShopDataFactory shopDataFactory;


	List<FragmentBase> fragmentDataList;
	List<FragmentPackBase> fragmentPackDataList;

	int ANIM_ENTRY = Animator.StringToHash ("Entry");

	int ANIM_EXIT = Animator.StringToHash ("Exit");
    

    public void ShowCoinPopUp (ShopItemBase shopItemBase) {
		FragmentParticleStop ();
	}

	private void Awake()
	{
		shopDataFactory = GameController.Controller().DataManager.ShopDataFactory;
		shopHomeController = GetComponent<ShopHomeControllerNew>();
		// Empty lists are in place from Awake, so binding before Start sees no entries rather than
		// null; Start replaces them with the factory lists.
		fragmentDataList = new List<FragmentBase>();
		fragmentPackDataList = new List<FragmentPackBase>();
	}
	// Use this for initialization
	void Start () {
		fragmentsButton.gameObject.SetActive (true);
		fragPacksButton.gameObject.SetActive (true);
		divider.SetActive (true);
		isItemActive = true;

		fragmentDataList = FragmentFactory.SetFragmentData();
		fragmentPackDataList = FragmentFactory.GetFragmentPackList();
		
		InItButton ();
	}

	public void ActiveFrgamentBuy () {
		StartCoroutine (FragItemActivate ());
	}

	IEnumerator FragItemActivate () {
		fragmentsButton.gameObject.SetActive (true);
		fragPacksButton.gameObject.SetActive (true);
		divider.SetActive (true);
		yield return Waitings.WAIT_POINT_FIVE;
		fragmentBuyHolder.SetActive (true);
		SetFragmentSingleData ();
		// Entry triggers are spaced by WAIT_POINT_ONE, and the back subscriber is pushed only
		// after all items and a further WAIT_POINT_THREE wait.
		for(int i = 0; i<itemHolder.Count; i++) {
			itemHolder [i].SetTrigger (ANIM_ENTRY);
			yield return Waitings.WAIT_POINT_ONE;
		}
		yield return Waitings.WAIT_POINT_THREE;
		HUD.Controller ().PushBackSubscriber (this);
		yield return Waitings.END_OF_FRAME;
		 
	}

	IEnumerator FragPackActivate () {
		yield return Waitings.WAIT_POINT_FIVE;
		// Both lists are rebound each time the packs tab is opened, and the controller is pushed
		// onto the HUD back stack again.
		SetFragmentSingleData ();
		SetFragmentPackData ();
		for(int i = 0; i<itemPack.Count; i++) {
			itemPack [i].SetTrigger (ANIM_ENTRY);
			yield return Waitings.WAIT_POINT_ONE;
		}
		yield return Waitings.WAIT_POINT_THREE;
		HUD.Controller ().PushBackSubscriber (this);
		yield return Waitings.END_OF_FRAME;
		 
	}

	internal void ActiveAllParticle() {
		FragmentParticlePlay ();
	}

	void SetFragmentSingleData() {
		// Loops over the data list, so fragmentItemList must hold at least as many tiles as there
		// are fragments; the pack binding below has the same rule for fragmentPackItemList.
		for(int a = 0; a<fragmentDataList.Count; a++) {
			fragmentItemList[a].SetData(fragmentDataList[a], this);
		}
	}

	void SetFragmentPackData() {
		for(int a = 0; a<fragmentPackDataList.Count; a++) {
			fragmentPackItemList[a].SetData(fragmentPackDataList[a], this);
		}
	}

	void InItButton () {
		fragmentsButton.onClick.AddListener (() => {
			fragItems.SetActive (true);
			fragPacks.SetActive (false);
			fragmentsButton.image.sprite = fragTabActiveImage;
			fragPacksButton.image.sprite = fragTabInactiveImage;
			fragItemText.color = activeColor;
			fragPackText.color = inActiveColor;
			isItemActive = true;
			isPackActive = false;
		});
		fragPacksButton.onClick.AddListener (() => {
			fragItems.SetActive (false);
			fragPacks.SetActive (true);
			fragmentsButton.image.sprite = fragTabInactiveImage;
			fragPacksButton.image.sprite = fragTabActiveImage;
			fragItemText.color = inActiveColor;
			fragPackText.color = activeColor;
			isItemActive = false;
			isPackActive = true;
			// Only the packs tab starts an entry routine; the fragments tab just swaps visibility,
			// sprites and text colours.
			StartCoroutine (FragPackActivate ());
		});
	}

	public void HudBackPressed () {
		 
		StartCoroutine (FragItemkDeactivate ());

	}

	IEnumerator FragItemkDeactivate () {
		fragmentsButton.gameObject.SetActive (false);
		fragPacksButton.gameObject.SetActive (false);
		divider.SetActive (false);
		// The exit animators follow the active tab: item tiles when isItemActive is true, pack
		// tiles otherwise. Exit triggers fire one per frame rather than on the timed stagger used
		// on entry.
		if (isItemActive) {
			for (int i = 0; i < itemHolder.Count; i++) {
				itemHolder [i].SetTrigger (ANIM_EXIT);
				yield return Waitings.END_OF_FRAME;
			}
			yield return Waitings.WAIT_POINT_ONE;
			// The shop home items start entering and the HUD back subscriber is popped before this
			// holder is hidden, which happens only after the WAIT_ONE wait.
			shopHomeController.ShopItemEntry ();
			HUD.Controller ().PopBackSubscriber ();
			yield return Waitings.WAIT_POINT_ONE;
			FragmentParticleStop ();
			yield return Waitings.WAIT_ONE;
			fragmentBuyHolder.SetActive (false);
		} else {
			for (int i = 0; i < itemPack.Count; i++) {
				itemPack [i].SetTrigger (ANIM_EXIT);
				yield return Waitings.END_OF_FRAME;
			}
			yield return Waitings.WAIT_POINT_ONE;
			shopHomeController.ShopItemEntry ();
			HUD.Controller ().PopBackSubscriber ();
			yield return Waitings.WAIT_POINT_ONE;
			FragmentParticleStop ();
			yield return Waitings.WAIT_ONE;
			fragmentBuyHolder.SetActive (false);
		}

	}

	/// <summary>
	/// Same sequence as the pack branch of FragItemkDeactivate.
	/// </summary>
	IEnumerator FragPackDeactivate () {
		for (int i = 0; i < itemPack.Count; i++) {
			itemPack [i].SetTrigger (ANIM_EXIT);
			yield return Waitings.END_OF_FRAME;
		}
		yield return Waitings.WAIT_POINT_ONE;
		shopHomeController.ShopItemEntry ();
		HUD.Controller ().PopBackSubscriber ();
		yield return Waitings.WAIT_POINT_ONE;
		FragmentParticleStop ();
		yield return Waitings.WAIT_ONE;
		fragmentBuyHolder.SetActive (false);
	}

	void FragmentParticlePlay () {
	}
	void FragmentParticleStop () {
	}
}
