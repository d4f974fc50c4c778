/*
 * Chooses which end-of-match panel to show, based on the global controller's PvP flag.
 */
using AnyCart;
using UnityEngine;
using CoreData;
using MapAnimation;

public class EndSceneController : MonoBehaviour
{
    public MatchEndPvP matchEndPvP;
    public EndPanelSinglePlayer endPanelSinglePlayer;
    
    private void Awake()
    {

    }

    // Start is called before the first frame update
    void Start()
    {
        // In PvP, a completed PLAY_PVP_MATCH event with a count of 1 is recorded before the PvP
        // panel is shown. Otherwise only the single-player panel is shown, and no event is
        // recorded.
        if (GameController.Controller().IsPVP)
        {
            GameController.Controller().DataManager.EventManager.EventCompleted(Event.PLAY_PVP_MATCH, 1);
            matchEndPvP.gameObject.SetActive(true);
        }
        else
        {
            endPanelSinglePlayer.gameObject.SetActive(true);
        }
    }
}
