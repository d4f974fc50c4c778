/*
 * Coordinates the area items of one division map. Start hands this controller to each
 * DivisionAreaItem as its IDivisionManager, the items report taps back through SetAnim and
 * SetArea, and back navigation returns control to MapSelectionController.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class DhakaDivisionController : MonoBehaviour, IDivisionManager, IHUDBackUser
{
    public MapSelectionController controller;
    private GameController gameController;
    public Button backButton;
    public Button enterButton;

    public List<DivisionAreaItem> divisionAreaList;

    private IAudioController audioController;
    private MapSelectionController mapSelectionController;
    private void Awake()
    {
        gameController = GameController.Controller();
    }

    /// <summary>
    /// Must be called before HudBackPressed, which uses this reference;
    /// MapSelectionController.DhakaCityEnter sets it when the division opens.
    /// </summary>
    public void SetMapSelectionController(MapSelectionController controller) {

	this.mapSelectionController = controller;
    }

    private void Start()
    {
        audioController = AudioController.GetAudioController();
        SetController();
    }

    void SetController()
    {
        for (int i = 0; i < divisionAreaList.Count; i++)
        {
            divisionAreaList[i].SetController(this);
        }
    }

    public void ResetDhakaMap()
    {
        for (int i = 0; i < divisionAreaList.Count; i++)
        {
            divisionAreaList[i].SetNormalSprite();
            
        }
    }

    public void BackButtonActive()
    {
        backButton.gameObject.SetActive(true);
    }

    public void BackButtonDeactive()
    {
        backButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Unlike ResetDhakaMap, this also clears each item's selected flag.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < divisionAreaList.Count; i++)
        {
            divisionAreaList[i].SetNormalSprite();
            divisionAreaList[i].ResetBool();
        }
    }

    /// <summary>
    /// Stores the chosen area code; the scene changes to matchmaking only in PvP mode, and nothing
    /// else happens here otherwise.
    /// </summary>
    public void SetArea(string areaCode)
    {
        GameController.Controller().DataManager.GameLocation.CurrentSelectedLocation = areaCode;

        if (gameController.IsPVP)
        {
            gameController.GoToMatchMakingScene();

        }

    }

    public void SetAnim(string areaCode)
    {
        controller.SpotLightOpen(areaCode);
    }

    public void SetAreaText(string areaCode)
    {
    }

    /// <summary>
    /// Clears every listener on enterButton and lets MapSelectionController add its own enter
    /// listener back before the division animates away.
    /// </summary>
    public void HudBackPressed() {

	HUD.Controller().PopBackSubscriber();

	enterButton.onClick.RemoveAllListeners();
	mapSelectionController.SetEnterListener();

	StartCoroutine(controller.DhakaCityDismissed());
    }

    /// <summary>
    /// Pushes this onto the HUD back stack so the HUD back button reaches HudBackPressed, which
    /// pops it again.
    /// </summary>
    internal void SetBackButton()
    {
       
	HUD.Controller().PushBackSubscriber(this);

    }

}
