/*
 * Map zone reporting "Barishal" on click, one of the Bangladesh selection cases.
 */
using UnityEngine;

public class BarishalZone : ZoneBase
{
    void Start()
    {
        zoneName = "Barishal";
    }
    public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked("Barishal");
    }
}
