/*
 * Map zone whose click reports the fixed label "Chittagong", matching the exact case the
 * Bangladesh selection switch checks.
 */
using UnityEngine;

public class ChittagongZone : ZoneBase
{
    void Start()
    {
        zoneName = "Chittagong";
    }
    public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked("Chittagong");
    }
}
