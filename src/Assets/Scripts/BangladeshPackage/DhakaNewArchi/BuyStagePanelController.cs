/*
 * Area button that reports "CHITAGONG PORT", its area name set in Start.
 */
using UnityEngine;

public class ChittagongPort : AreaBase
{
   
    void Start()
    {
        areaName = "CHITAGONG PORT";
    }
    public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked(areaName);
    }
}
