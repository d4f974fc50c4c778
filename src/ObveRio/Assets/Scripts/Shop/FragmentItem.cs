/*
 * One single-fragment tile. SetData stores the fragment and controller and shows the value, the
 * price and the sprite looked up by fragment type, and a click opens the shared confirm panel with
 * this tile as the callback target.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class FragmentItem : MonoBehaviour, IConfirmUser {

	public Button button;

	public TextMeshProUGUI itemValue;
	public TextMeshProUGUI itemPrice;

	public Image itemImage;

	FragmentBuyController controller;

	FragmentBase shopItemBase;


	// Use this for initialization
	void Start () {
		// SetData must have run first, since the handler reads the stored fragment.
		button.onClick.AddListener (() => {
			Debug.Log ("Button pressed");
			ConfirmData data = new ConfirmData ();
			data.itemCost = shopItemBase.FragmentItemPrice.ToString ();
			data.itemQuantity = shopItemBase.FragmentItemValue.ToString ();
			data.itemSprite = SpriteManager.Controller ().GetFragmentFromList (shopItemBase.FragmentType);
			data.itemName = shopItemBase.Name;
			UniversalPopUp.Controller ().ActivateConfirmPanel (data, this);

		});
	}

	public void SetData (FragmentBase shopItemBase, FragmentBuyController controller) {
		this.controller = controller;
		this.shopItemBase = shopItemBase;

		itemValue.text = shopItemBase.FragmentItemValue.ToString ();
		itemPrice.text = shopItemBase.FragmentItemPrice.ToString ();
		itemImage.sprite = SpriteManager.Controller ().GetFragmentFromList (shopItemBase.FragmentType);
	}

	/// <summary>
	/// Neither callback changes a balance: confirming logs the fragment name, and both call
	/// ActiveAllParticle on the controller.
	/// </summary>
	public void ConfirmPressed () {
		Debug.Log ("Fragment buy done   " + shopItemBase.Name);
		controller.ActiveAllParticle ();
	}

	public void CancelPressed () {
		controller.ActiveAllParticle ();
	}
}
