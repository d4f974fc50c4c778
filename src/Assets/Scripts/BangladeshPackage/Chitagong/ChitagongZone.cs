/*
 * Map zone that reports "DHAKA", the upper-case key the Bangladesh selection matches.
 */
using UnityEngine;

public class DhakaZone : ZoneBase
{
    void Start()
    {
        zoneName = "DHAKA";
    }
     public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked("DHAKA");
    }
}
