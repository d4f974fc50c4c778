using UnityEngine;

public class Bonsundhora : AreaBase
{
    // Start is called before the first frame update
    void Start()
    {
        // Must match the "BASHUNDHARA" key in the stage icon table exactly.
        areaName = "BASHUNDHARA";
    }
    public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked(areaName);
    }
}
