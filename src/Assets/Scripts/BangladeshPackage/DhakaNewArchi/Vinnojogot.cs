/*
 * Area button reporting "AMERFORT", which the west area controller turns into a scene change.
 */
using UnityEngine;

public class AmerFort : AreaBase
{
    void Start()
    {
        areaName = "AMERFORT";
    }
    public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked(areaName);
    }
}
