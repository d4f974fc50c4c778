/*
 * Area button reporting "KHULNA MUSEUM", the same key the stage icon table uses.
 */
using UnityEngine;

public class KhulnaMuseum : AreaBase
{
    void Start()
    {
        areaName = "KHULNA MUSEUM";
    }
    public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked(areaName);
    }
}
