using UnityEngine;

public class RajshahiUniversity : AreaBase
{
    // Start is called before the first frame update
    void Start()
    {
        // Must match the "RAJSHAHI UNIVERSITY" key in the stage icon table.
        areaName = "RAJSHAHI UNIVERSITY";
    }
     public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked(areaName);
    }
}
