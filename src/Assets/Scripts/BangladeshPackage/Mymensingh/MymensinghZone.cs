/*
 * Map zone reporting "Rajshahi" on click, one of the Bangladesh selection cases.
 */
using UnityEngine;

public class RajshahiZone : ZoneBase
{
    void Start()
    {
        zoneName = "Rajshahi";
    }
    public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked("Rajshahi");
    }
}
