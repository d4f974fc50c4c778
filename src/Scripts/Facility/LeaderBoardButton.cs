/*
 * Tells the home controller to switch to the leaderboard state when this facility element is
 * clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class LeaderBoardButton : FacilityUI
{
    void Start()
    {

    }

    public override void OnClick(IHomeButtonUser controller)
    {
        controller.ButtonClicked(HomeSceneButtonState.LEADERBOARD_STATE);
    }
}
