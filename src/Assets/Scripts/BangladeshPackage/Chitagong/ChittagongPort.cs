using UnityEngine;

public class Gulshan : AreaBase
{
    // Start is called before the first frame update
    void Start()
    {
        // Must match the "GULSHAN" key in the stage icon table exactly.
        areaName = "GULSHAN";
    }
     public override void OnClick(IButtonClickUser buttonClickUser)
    {
         buttonClickUser.ButtonClicked(areaName);
    }
}
