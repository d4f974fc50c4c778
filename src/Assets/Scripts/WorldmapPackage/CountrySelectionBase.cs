/*
 * Drives a country-selection screen: it shows the country holder, plays the paper panel's entry,
 * show and exit animator triggers, and registers itself with the HUD back stack. When the HUD back
 * button reaches it, it pops itself and hides its object. It then returns control to the world map
 * with all country buttons re-enabled.
 */
using UnityEngine;

public abstract class CountrySelectionBase : MonoBehaviour, IHUDBackUser
{
    public GameObject countryHolder;
    public GameObject paperPanel;
    public Animator paperPanelAnim;
    public WorldmapController worldmapController;

    /// <summary>
    /// Trigger names are hashed once per instance, so SetTrigger takes ints instead of hashing
    /// strings on each call.
    /// </summary>
    private int ANIM_ENTRY = Animator.StringToHash("entry");
    private int ANIM_SHOW = Animator.StringToHash("show");
    private int ANIM_EXIT = Animator.StringToHash("exit");

    public void ActivateCountryMap()
    {
        this.gameObject.SetActive(true);
        countryHolder.SetActive(true);
    }

    public void ActivatePaperPanel()
    {
        paperPanel.SetActive(true);
        paperPanelAnim.SetTrigger(ANIM_ENTRY);
    }

    public void PushBackSubscriber()
    {
        HUD.Controller().PushBackSubscriber(this);
    }

    public void DeactivateCountryHolder()
    {
        countryHolder.SetActive(false);
    }

    public void DeactivatePaperPanel()
    {
        // Only the exit trigger is set; the paper panel GameObject is not deactivated here.
        paperPanelAnim.SetTrigger(ANIM_EXIT);
    }

    public void BackFromArea()
    {
        countryHolder.SetActive(true);
        paperPanelAnim.SetTrigger(ANIM_SHOW);
    }

    public void HudBackPressed()
    {
        // Pops the top HUD subscriber, which is this screen when it is the one being asked to go
        // back.
        HUD.Controller().PopBackSubscriber();
        this.gameObject.SetActive(false);
        worldmapController.ActivateWorldMap();
        worldmapController.ResetAllButton();
    }
}
