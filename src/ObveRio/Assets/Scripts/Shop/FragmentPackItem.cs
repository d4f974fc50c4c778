/*
 * One fragment-pack tile. SetData shows the pack's fragment value with a " Frags" suffix and its
 * price, and a click opens FragBuyPopUp and hands it this pack; the popup handles the purchase
 * itself.
 */
using UnityEngine;
using UnityEngine.UI;

using TMPro;

public class FragmentPackItem : MonoBehaviour, IConfirmUser {

	public Button button;

	public TextMeshProUGUI itemValue;
	public TextMeshProUGUI itemPrice;

	public Image itemImage;

    public FragBuyPopUp fragBuyPopUp;
    FragmentBuyController controller;

	FragmentPackBase shopItemBase;


	// Use this for initialization
	void Start () {
		button.onClick.AddListener (() => {
			Debug.Log ("Button pressed");

            fragBuyPopUp.popUpActive();
            fragBuyPopUp.packItem(shopItemBase);


        });
	}

	public void SetData (FragmentPackBase shopItemBase, FragmentBuyController controller) {
		this.controller = controller;
		this.shopItemBase = shopItemBase;

		itemValue.text = shopItemBase.FragmentItemValue.ToString () + " Frags";
		itemPrice.text = shopItemBase.FragmentItemPrice.ToString ();
	}

	/// <summary>
	/// These confirm callbacks only log and call ActiveAllParticle; this tile never opens the
	/// confirm panel itself.
	/// </summary>
	public void ConfirmPressed () {
		Debug.Log ("Fragment buy done   " + shopItemBase.Name);
		controller.ActiveAllParticle ();
	}

	public void CancelPressed () {
		controller.ActiveAllParticle ();
	}
}
