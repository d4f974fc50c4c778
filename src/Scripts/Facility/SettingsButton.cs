/*
 * Facility button that reports the settings state to the controller on click.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsButton : FacilityUI
{
    void Start()
    {
        
    }

    public override void OnClick(IHomeButtonUser controller)
    {
        controller.ButtonClicked(HomeSceneButtonState.SETTINGS_STATE);
    }
}
