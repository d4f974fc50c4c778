/*
 * Facility button that reports the leaderboard state to the controller on click.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoardButtom : FacilityUI
{
    void Start()
    {

    }

    public override void OnClick(IHomeButtonUser controller)
    {
        controller.ButtonClicked(HomeSceneButtonState.LEADERBOARD_STATE);
    }
}
