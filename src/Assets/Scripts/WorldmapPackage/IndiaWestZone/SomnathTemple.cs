/*
 * Map zone that reports the fixed label "WESTZONE" when clicked.
 */
using UnityEngine;

public class WestZone : ZoneBase
{
    void Start() 
    {
        zoneName = "WESTZONE";
    }

    public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked("WESTZONE");
    }

}
