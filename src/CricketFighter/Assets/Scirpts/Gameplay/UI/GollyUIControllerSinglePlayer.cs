/*
 * Keeps the six-ball single-player scoreboard. Each update compares the innings totals with the
 * last ones seen to work out what the latest ball produced, and fills that ball's cell. When the
 * sixth ball arrives it waits two seconds, then passes runs, wickets and the per-ball array to
 * GameController as a win and loads the match-end scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class GollyUIControllerSinglePlayer : MonoBehaviour
{
    public static GollyUIControllerSinglePlayer gollyUIControllerSinglePlayer;
    private const int TOTAL_BALL = 6;

    public TextMeshProUGUI runText;
    public Text[] ballText;
    public TextMeshProUGUI playerName;
    public Image playerAvater;
    public int[] runPerBall = new int[TOTAL_BALL];
    private int run;
    private int wicket;
    private int ball;
    private GameController gameController;

    void Awake()
    {
        gollyUIControllerSinglePlayer = this;
        gameController = GameController.Controller();
    }

    void Start()
    {
        playerName.text = gameController.DataManager.GamePlayer.Name;
        playerAvater.sprite = FacebookManager.Controller().GetGamePlayerFBProfilePicture();
    }

    public void UpdateGollyUI(MinigameUiInput uiData)
    {
        // Example: with stored run 10 and ball 3, an input of runCompleted 14 and ballPlayed 4
        // with no new wicket gives ballRun 4, so cell index 3 shows 4. A new wicket writes -1 and
        // W instead.
        int ballRun = uiData.inningsInfo.runCompleted - run;
        bool isWicket = uiData.inningsInfo.wicketGone > wicket;
        bool isNewBall = uiData.inningsInfo.ballPlayed > ball;

        run = uiData.inningsInfo.runCompleted;
        wicket = uiData.inningsInfo.wicketGone;
        ball = uiData.inningsInfo.ballPlayed;

        AnalyticsManager.Controller().SetBallNumber(ball.ToString());
        runText.text = run.ToString();

        // Guards the arrays, since a ball count above 6 would index past their ends. If ballPlayed
        // jumps by two, the skipped cell keeps its old value.
        if (isNewBall && ball <= TOTAL_BALL)
        {
            runPerBall[ball - 1] = isWicket ? -1 : ballRun;
            ballText[ball - 1].text = isWicket ? "W" : ballRun.ToString();
        }

        // Requiring a new ball stops a repeated update at ball 6 from starting EndGame twice.
        if (isNewBall && ball == TOTAL_BALL)
        {
            StartCoroutine(EndGame());
        }
    }

    IEnumerator EndGame()
    {
        yield return Waitings.WAIT_TWO;

        // playerWon is set to true whatever the score, and the runPerBall array is handed over by
        // reference.
        EndPanelInfo info = new EndPanelInfo
        {
            playerWon = true,
            playerRuns = run,
            playerWickets = wicket,
            runPerBall = runPerBall,
        };

        yield return new WaitForEndOfFrame();

        gameController.SetEndPanelInfo(info);
        gameController.GoToMatchEndScene();
    }
}
