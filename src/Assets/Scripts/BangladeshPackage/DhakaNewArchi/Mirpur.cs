/*
 * Area button reporting "MOTIJHEEL", the first key in the stage icon table.
 */
using UnityEngine;

public class Motijheel : AreaBase
{
    void Start()
    {
        areaName = "MOTIJHEEL";
    }
    public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked(areaName);
    }
}
