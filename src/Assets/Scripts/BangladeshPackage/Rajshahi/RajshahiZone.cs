/*
 * Map zone reporting upper-case "RANGPUR", which matches its Bangladesh selection case exactly.
 */
using UnityEngine;

public class RangpurZone : ZoneBase
{
   
    
    void Start()
    {
        zoneName = "RANGPUR";
    }
     public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked("RANGPUR");
    }
}
