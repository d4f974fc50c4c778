/*
 * Map zone whose click reports "Sylhet", the label the Bangladesh selection switch checks.
 */
using UnityEngine;

public class ShyletZone : ZoneBase
{
    void Start()
    {
        zoneName = "Sylhet";
    }
    public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked("Sylhet");
    }
}
