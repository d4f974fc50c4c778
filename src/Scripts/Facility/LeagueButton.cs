/*
 * Facility button that reports the league state to the controller on click.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeagueButton : FacilityUI
{
    public override void OnClick(IHomeButtonUser controller)
    {
        controller.ButtonClicked(HomeSceneButtonState.LEAGUE_STATE);
    }
}
