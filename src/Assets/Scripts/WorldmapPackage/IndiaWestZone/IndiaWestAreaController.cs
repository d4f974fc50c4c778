using UnityEngine;

public class SomnathTemple : AreaBase
{
    // Start is called before the first frame update
    void Start()
    {
        // Spelling must match the "SHOMNATHTEMPLE" case in IndiaWestAreaController.
        areaName = "SHOMNATHTEMPLE";
        
    }

     public override void OnClick(IButtonClickUser buttonClickUser)
    {
         buttonClickUser.ButtonClicked(areaName);
    }

}
