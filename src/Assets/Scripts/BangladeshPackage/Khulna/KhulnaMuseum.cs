using UnityEngine;

public class Mirpur : AreaBase
{
    // Start is called before the first frame update
    void Start()
    {
        // Must match the "MIRPUR" key in the stage icon table exactly.
        areaName = "MIRPUR";
    }
     public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked(areaName);
    }
}
