/*
 * Map zone that reports the fixed label "Khulna" when clicked.
 */
using UnityEngine;

public class KhulnaZone : ZoneBase
{
    void Start()
    {
        zoneName = "Khulna";
    }
    public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked("Khulna");
    }
}
