using UnityEngine;

public class GateOfIndia : AreaBase
{
    // Start is called before the first frame update
    void Start()
    {
        // Must equal the "GATEOFINDIA" case in IndiaWestAreaController exactly.
        areaName = "GATEOFINDIA";
    }
    public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked(areaName);
    }

}
