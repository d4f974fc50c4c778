/*
 * Area button whose reported name is "TRAINING INSTITUTE", matching that stage icon key.
 */
using UnityEngine;

public class MymensingTTC : AreaBase
{
    void Start()
    {
        areaName = "TRAINING INSTITUTE";
    }
    public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked(areaName);
    }
}
