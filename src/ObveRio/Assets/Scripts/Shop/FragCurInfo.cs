/*
 * Shows this panel and registers it with the HUD back stack; a HUD back press pops it and hides
 * the panel again.
 */
using UnityEngine;

public class FragCurInfo : MonoBehaviour, IHUDBackUser {
	ShopHomeControllerNew controller;

	public void ActivateFragInfo (ShopHomeControllerNew controller) {
		this.controller = controller;
		HUD.Controller ().PushBackSubscriber (this);
		gameObject.SetActive (true);
	}

	public void HudBackPressed () {
		HUD.Controller ().PopBackSubscriber ();
		gameObject.SetActive (false);
	}
}
