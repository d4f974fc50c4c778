/*
 * Area button reporting "VINNOJOGOT", a key in the stage icon table.
 */
using UnityEngine;

public class Vinnojogot : AreaBase
{
    void Start()
    {
        areaName = "VINNOJOGOT";
    }
    public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked(areaName);
    }
}
