/*
 * World map screen that chooses a country and hands off to that country's selection controller.
 * Start registers with the device and HUD back stacks, wires both country buttons, and selects
 * Bangladesh at once, so its map and paper open without a click. Choosing India instead plays the
 * cloud transition, animates the world panel out over one second, then activates the India map,
 * its paper and its back subscriber. Either back press pops the HUD stack and leaves for the main
 * menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WorldmapController : MonoBehaviour,IButtonClickUser, IHUDBackUser,IBackButtonSubscriber
{
    [Header("Rehash")]
    public GameObject worldPanel;
    public Animator worldPanelAnim;
    public GameObject cloudPanel;
    public Animator cloudFloatAnim;
    public GameObject headerText;

    public CountryButton bangladesh;
    public CountryButton india;
    public CountrySelectionBase indiaMapSelection;
    public CountrySelectionBase bangladeshMapSelection;

   
    #region ANIMTOR TRIGGERS
    /// <summary>
    /// Trigger names are hashed once per instance, so SetTrigger calls pass ints instead of
    /// strings.
    /// </summary>
    private int ANIM_ENTRY = Animator.StringToHash("Entry");
    private int ANIM_SHOW = Animator.StringToHash("show");
    private int ANIM_EXIT = Animator.StringToHash("Exit");
    #endregion

    // Start is called before the first frame update
    
    void Start()
    {
        BackButtonController.backController.AddSubscriber(this);
        HUD.Controller().PushBackSubscriber(this);
        UniversalNotification.Contoller().StartChecking();
        bangladesh.Initiate(this);
        india.Initiate(this);
        ButtonClicked("BANGLADESH");
       
    }
    IEnumerator IndiaMap()
    {
        // The 0.5 s and 0.4 s waits space out the cloud entry and the world map exit; the later
        // 1.5 s wait and frame wait come after the India map is already shown.
        yield return new WaitForSeconds(0.5f);
        ShowCloud();
        yield return new WaitForSeconds(0.4f);
        DeactivateWorldMap();
        indiaMapSelection.ActivateCountryMap();
        indiaMapSelection.ActivatePaperPanel();
        indiaMapSelection.PushBackSubscriber();
        yield return new WaitForSeconds(1.5f);

        yield return new WaitForEndOfFrame();
    }
    IEnumerator BDMap()
    {
        bangladeshMapSelection.ActivateCountryMap();
        bangladeshMapSelection.ActivatePaperPanel();
        yield return new WaitForEndOfFrame();
    }
    public void ShowCloud()
    {
        cloudPanel.SetActive(true);
        cloudFloatAnim.enabled = true;
        cloudFloatAnim.SetTrigger(ANIM_ENTRY);
    }
    public void DeactivateWorldMap()
    {
        StartCoroutine(WorldMapDeactiveRoutine());
    }
    /// <summary>
    /// The world panel is disabled only after the one-second wait, which leaves time for the Exit
    /// animation to play.
    /// </summary>
    IEnumerator WorldMapDeactiveRoutine()
    {
        worldPanelAnim.SetTrigger(ANIM_EXIT);
        headerText.SetActive(false);
        yield return new WaitForSeconds(1.0f);
        worldPanel.SetActive(false);
    }
    public void ActivateWorldMap()
    {
       
        worldPanel.SetActive(true);
        headerText.SetActive(true);
    }
    public void ResetAllButton()
    {
        india.ResetButton();
        bangladesh.ResetButton();
    }
    public void ButtonClicked(string stringValue)
    {

        switch (stringValue)
        {
            case "INDIA":
                Debug.Log("INDIA");
                StartCoroutine(IndiaMap());
                break;
            case "BANGLADESH":
                Debug.Log("BANGLADESH");
                StartCoroutine(BDMap());
                break;
        }


    }
    IEnumerator BackRoutine()
    {
        ShowCloud();
        yield return Waitings.WAIT_ONE;
        ActivateWorldMap();
        ResetAllButton();
    }
    public void ActiveBackRoutine()
    {
        Debug.LogError("its here");
    }

    public void HudBackPressed()
    {
        HUD.Controller().PopBackSubscriber();
       GameController.Controller().GoToMainMenu();
    }

    public void BackPressed()
    {
        HUD.Controller().PopBackSubscriber();
       GameController.Controller().GoToMainMenu();
    }

  
}
