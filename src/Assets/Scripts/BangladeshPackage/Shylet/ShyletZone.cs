using UnityEngine;

public class AmjadAliClock : AreaBase
{
    // Start is called before the first frame update
    void Start()
    {
        // Must match both the ShyletController case and the icon key.
        areaName = "AMJAD CLOCK";
    }
     public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked(areaName);
    }
}
