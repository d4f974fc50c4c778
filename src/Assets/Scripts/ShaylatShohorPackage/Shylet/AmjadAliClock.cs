/*
 * Country button whose click always reports "BANGLADESH" to its user.
 */
using UnityEngine;

public class Bangladesh : CountryButton
{
    public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked("BANGLADESH");
    }
}
