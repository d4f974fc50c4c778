/*
 * Fills the offline end-of-match summary from an EndPanelInfo and offers two buttons, one back to
 * the home scene and one to quit. Awake caches the game controller before Start wires the button
 * listeners.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EndPanelOffline : MonoBehaviour
{

    public Text title;
    public Image playerImage;
    public Text playerRuns;
    public Text coinsEarned;

    public GameObject miscCanvas;

    GameController gameController;

    [Space]
    public Button mainMenu;
    public Button quitButton;

    private static UnityEngine.Events.UnityAction ael;


    private void Awake()
    {
        gameController = GameController.Controller();
    }


    //some listener
    void Start()
    {
        mainMenu.onClick.AddListener(() =>
        {
            gameController.GoToHomeScene();
        });

        quitButton.onClick.AddListener(() =>
        {
            Application.Quit();
        });
    }

	//show endgame summery
    public void UpdateInfo(EndPanelInfo info)
    {
        miscCanvas.SetActive(false);
        if (info.playerWon)
        {
            title.text = "You Win !";
            coinsEarned.text = "2000";
            playerRuns.text = info.playerRuns.ToString();
        }
        else
        {
            title.text = "You Lost";
            coinsEarned.text = "0";
            // On a loss, the runs field shows the opponent's runs rather than the player's.
            playerRuns.text = info.opponentsRuns.ToString();
        }

        // This replaces the coin text set in either branch, so the shown coins always come from
        // info.coinsEarned.
        coinsEarned.text = info.coinsEarned.ToString();

    }
}
