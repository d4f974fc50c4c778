using UnityEngine;

/// <summary>
/// Area button whose click reports its fixed area name.
/// </summary>
public class BarishalUniversity : AreaBase
{
    // Start is called before the first frame update
    void Start()
    {
        // Must match the icon key and sale name exactly, spaces included.
        areaName = "BARISHAL UNIVERSITY";
    }
     public override void OnClick(IButtonClickUser buttonClickUser)
    {
        buttonClickUser.ButtonClicked(areaName);
    }
}
