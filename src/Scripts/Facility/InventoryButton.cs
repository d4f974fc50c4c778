/*
 * Facility button that goes to the subscribe scene and ignores the controller.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryButton : FacilityUI
{
    public override void OnClick(IHomeButtonUser controller)
    {
        GameController.Controller().GoToSubscribeScene();
    }
}
