/*
 * Map zone reporting "Mymenshing", the exact case-sensitive label the Bangladesh selection
 * expects.
 */
using UnityEngine;

public class MymenshingZone : ZoneBase
{
     void Start()
    {
        zoneName = "Mymenshing";
    }
    public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked("Mymenshing");
    }
}
