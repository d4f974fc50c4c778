using UnityEngine;
using UnityEngine.UI;

public class ShopButton : FacilityUI
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public override void OnClick(IHomeButtonUser controller)
    {
        // Needs Initiate to have set a controller, then requests SHOP_STATE.
        controller.ButtonClicked(HomeSceneButtonState.SHOP_STATE);
    }
}
