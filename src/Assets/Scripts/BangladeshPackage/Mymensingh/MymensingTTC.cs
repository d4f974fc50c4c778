/*
 * Area button reporting "OLDDHAKA", written without a space to match the icon key.
 */
using UnityEngine;

public class OldDhaka : AreaBase
{
    void Start()
    {
        areaName = "OLDDHAKA";
    }
    public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked(areaName);
    }
}
