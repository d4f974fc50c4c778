/*
 * Opens the RP purchase panel and registers with the HUD back stack. A back press pops that entry,
 * hides the panel and the shop background, resets the HUD and hides its back button.
 */
using UnityEngine;

public class UniversalPechaController : MonoBehaviour, IHUDBackUser
{
    public GameObject pechaBuyHolder;

    public void ActivatePechaBuy()
    {
        pechaBuyHolder.SetActive(true);
        HUD.Controller().PushBackSubscriber(this);
    }

    public void PechaParticlePlay()
    {
    }

    public void HudBackPressed()
    {
        HUD.Controller().PopBackSubscriber();
        pechaBuyHolder.SetActive(false);
        UniversalPopUp.Controller().DeactivateShopBackground();
        HUD.Controller().ResetHudState();
        HUD.Controller().DeActivateBackButton();
    }
}
