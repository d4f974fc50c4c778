/*
 * Keeps the running score display for a six-ball innings and ends the match. Each delivery goes
 * through UpdateGollyUI, which adds to run, wickets and balls, records per-ball results and, in
 * PVP, syncs or reads scores through Firebase. When ball reaches 6, EndGameCheck starts one of two
 * end coroutines. EndGame waits for Firebase and GameSparks in online matches. EndGameOffline
 * scores bot and offline matches locally. Both fill an EndPanelInfo for GameController and switch
 * to the match-end scene. Bot progress arrives separately through BallCountBOT and WicketCountBOT.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.Collections;
using GameSparks.RT;
using GameDataEditor;

public class GollyUIController : MonoBehaviour
{
    public static GollyUIController gollyUIController;
    public TextMeshProUGUI runText;
    public Text[] ballText;
    public TextMeshProUGUI playerName;
    public TextMeshProUGUI opponentName;
    public Text coinsEarned;
    public GameObject waitingPanel;
    private int run;
    private int opponentRun;
    private int wicket;
    private int ball;
    private int ballBOT;
    private int wicketBOT;
    public TextMeshProUGUI opponentRunText;
    public Image playerAvater;
    public Image OpponentAvater;
    private GameController gameController;
    [Space]
    public GameObject endPanelOffline;
    EndPanelOffline endOfflineResult;
    /// <summary>
    /// One slot per delivery, indexed by ball minus one; a wicket ball stores -1 in runPerBall.
    /// </summary>
    public int[] runPerBall = new int[6];
    /// <summary>
    /// Holds the opponent's target as it stood at each delivery.
    /// </summary>
    public int[] opponentRunPerBall = new int[6];


    public int Ball 
    {
        get
            { return ball; }
        set
            { ball = value; }
    }
    public int BallBot
    {
        get
        { return ballBOT; }
        set
        { ballBOT = value; }
    }

    void Awake()
    {
        gollyUIController = this;
        gameController = GameController.Controller();
        endOfflineResult = endPanelOffline.GetComponent<EndPanelOffline>();
    }
    void Start()
    {
        StartCoroutine(SetData());
    }
    IEnumerator SetData()
    {
        yield return Waitings.WAIT_POINT_FIVE;
        SetAvater();
    }
    public IEnumerator EndGame()
    {
        yield return Waitings.WAIT_ONE;
        // Online matches take scores from Firebase and the winner from GameSparks. The bot branch
        // sends an empty EndPanelInfo.
        if (!GameController.Controller().IsBotMatch)
        {
            waitingPanel.transform.parent.gameObject.SetActive(true);
            waitingPanel.SetActive(true);
            // Polls until Firebase reports the game finished, then sends the result and polls
            // again until GameSparks has one, before reading the outcome.
            yield return StartCoroutine(WaitForGameFinished());
            waitingPanel.SetActive(false);

            GamesparksManager
                .SparkManager()
                .SendGameResult(FirebaseManager.Controller().RetriveData);
            yield return StartCoroutine(Wait());

            EndPanelInfo info = new EndPanelInfo
            {
                playerWon               = GamesparksManager.SparkManager().IsWonTheGame(),
                playerRuns              = FirebaseManager.Controller().RetriveData.playerData.playerScore,
                opponentsRuns           = FirebaseManager.Controller().RetriveData.opponentData.playerScore,
                isDrawnMatch            = GamesparksManager.SparkManager().IsChallengeDrawn(),
                playerWickets           = FirebaseManager.Controller().RetriveData.playerData.wicket,
                runPerBall              = new int[6],
                opponentRunPerBall      = new int[6],
            };

            // These replace the fresh arrays from the initializer, so the end panel gets this
            // controller's arrays themselves.
            info.runPerBall = runPerBall;
            info.opponentRunPerBall = opponentRunPerBall;

            yield return new WaitForEndOfFrame();

            gameController.SetEndPanelInfo(info);
            gameController.GoToMatchEndScene();
        }
        else
        {
            waitingPanel.transform.parent.gameObject.SetActive(true);
            waitingPanel.SetActive(true);
            waitingPanel.SetActive(false);
            
            EndPanelInfo info = new EndPanelInfo();

            yield return new WaitForEndOfFrame();
           
            gameController.SetEndPanelInfo(info);
            gameController.GoToMatchEndScene();
        }
    }
    public IEnumerator EndGameOffline()
    {
        yield return Waitings.WAIT_ONE;
        if (!gameController.IsBotMatch)
        {
            // Non-bot offline play always reports a win; runs below zero are shown as 0.
            yield return Waitings.WAIT_TWO;

            EndPanelInfo info = new EndPanelInfo
            {
                playerWon = true,
            };
            if (run > 0)
            {
                info.playerRuns = run;
            }
            else
            {
                info.playerRuns = 0;
            }
            if (opponentRun > 0)
            {
                info.opponentsRuns = opponentRun;
            }
            else
            {
                info.opponentsRuns = 0;
            }
            info.playerWickets = wicket;

            yield return new WaitForEndOfFrame();

            gameController.SetEndPanelInfo(info);
            gameController.GoToMatchEndScene();
        }
        else
        {
            // Waits for the bot to finish its six balls before scoring.
            yield return StartCoroutine(WaitForGameFinishedBOT());

            EndPanelInfo info = new EndPanelInfo();

            // Each wicket costs one run. Player 14 runs with 2 wickets gives 12; bot 10 with 1
            // wicket gives 9, so the player wins.
            run -= wicket;
            opponentRun -= wicketBOT;

            if (run > 0)
            {
                info.playerRuns = run;
            }
            else
            {
                info.playerRuns = 0;
            }
            if (opponentRun > 0)
            {
                info.opponentsRuns = opponentRun;
            }
            else
            {
                info.opponentsRuns = 0;
            }
            info.playerWickets = wicket;
            info.runPerBall = new int[6];
            info.opponentRunPerBall = new int[6];
            info.runPerBall = runPerBall;
            info.opponentRunPerBall = opponentRunPerBall;
            info.wicketBot = wicketBOT;

            // The comparison uses the adjusted totals. On a tie, isDrawnMatch is set and playerWon
            // keeps its default.
            if (run > opponentRun)
            {
                info.playerWon = true;
            }
            else if (run == opponentRun)
            {
                info.isDrawnMatch = true;
            }
            else
            {
                info.playerWon = false;
            }
            yield return new WaitForEndOfFrame();

            gameController.SetEndPanelInfo(info);
            gameController.GoToMatchEndScene();
        }

    }
    IEnumerator WaitForGameFinished()
    {
        while (!FirebaseManager.Controller().IsGameFinished())
        {
            yield return Waitings.WAIT_FOUR;
        }
    }
    IEnumerator WaitForGameFinishedBOT()
    {
        // Ends once BallCountBOT has been called six times, checking every WAIT_FOUR.
        while (ballBOT <= 5)
        {
            yield return Waitings.WAIT_FOUR;
        }
    }
    IEnumerator Wait()
    {
        while (!GamesparksManager.SparkManager().IsGetResult())
        {
            // Checks every half second, with no timeout.
            yield return new WaitForSeconds(0.5f);
        }
    }
    public void BallCountBOT()
    {
        ballBOT++;
    }
    public void WicketCountBOT()
    {
        wicketBOT++;
    }
  
    /// <summary>
    /// run, wicket and ball add up over calls, while opponentRun is replaced by each input's
    /// target.
    /// </summary>
    public void UpdateGollyUI(MinigameUiInput uiData, bool isTutorial = false)
    {
        run         += uiData.inningsInfo.runCompleted;
        opponentRun  = uiData.inningsInfo.target;
        wicket      += uiData.inningsInfo.wicketGone;
        ball        += uiData.inningsInfo.ballPlayed;

        AnalyticsManager.Controller().SetBallNumber(ball.ToString());

        runText.text = run.ToString();

        if (!isTutorial)
        {
            // ball has already been incremented, so the third delivery writes slot 2; ball must be
            // 1 to 6 here.
            if (uiData.inningsInfo.wicketGone > 0)
            {
                ballText[ball - 1].text = "W";
                runPerBall[ball-1] = -1;
                opponentRunPerBall[ball-1] = uiData.inningsInfo.target;
            }
            else
            {
                ballText[ball - 1].text = uiData.inningsInfo.runCompleted.ToString();
                runPerBall[ball-1] = uiData.inningsInfo.runCompleted;
                opponentRunPerBall[ball-1] = uiData.inningsInfo.target;
            }
        }
        
        coinsEarned.text = "Coins Earned";

        if (gameController.IsPVP) 
        {
            AnalyticsManager.Controller().SetStageName(gameController.DataManager.GameLocation.CurrentSelectedLocation);
            // Only the local player's own turn in a human match pushes the running totals to
            // Firebase.
            if (uiData.isMyTurn && !gameController.IsBotMatch) 
            {
                FirebaseManager.Controller().UpdateDataBallByBall(run, ball, wicket);
            }

            if (!gameController.IsBotMatch)
            {
                FirebaseManager.Controller().GetChangedValue();
            }

            // When IsCreateFirebaseDatabase is true, the Firebase player side is this player.
            // Otherwise the local run is shown and the Firebase player side is treated as the
            // opponent.
            if (GamesparksManager.SparkManager().IsCreateFirebaseDatabase())
            {
                if (!gameController.IsBotMatch)
                {
                    runText.text = FirebaseManager.Controller().RetriveData.playerData.playerScore.ToString();
                    opponentRunText.text = FirebaseManager.Controller().RetriveData.opponentData.playerScore.ToString();
                    AnalyticsManager.Controller().SetRun(FirebaseManager.Controller().RetriveData.opponentData.playerScore.ToString());
                }
                else
                {
                    opponentRunText.text = opponentRun.ToString();
                }
            }
            else
            {
                if (!gameController.IsBotMatch)
                {
                    runText.text = run.ToString();
                    opponentRunText.text = FirebaseManager.Controller().RetriveData.playerData.playerScore.ToString();
                }
                else
                {
                    opponentRunText.text = opponentRun.ToString();
                }
            }
        }
        // Human matches can end here once Firebase says the game is over; bot matches end through
        // BotEndGame.
        if (!gameController.IsBotMatch && FirebaseManager.Controller().IsGameFinished())
        {
            EndGameCheck();
        }
    }
    /// <summary>
    /// Does nothing until exactly six balls are counted. Bot PVP and non-PVP matches end through
    /// EndGameOffline.
    /// </summary>
    public void EndGameCheck()
    {
        if (ball == 6)
        {
            if (gameController.IsPVP)
            {
                if (gameController.IsBotMatch)
                {
                    StartCoroutine(EndGameOffline());
                }
                else
                {
                    StartCoroutine(EndGame());
                }
            }
            else
            {
                StartCoroutine(EndGameOffline());
            }
        }
    }
    /// <summary>
    /// Takes the bot's final target before checking for the end of the game.
    /// </summary>
    public void BotEndGame(MinigameUiInput uiData)
    {
        opponentRun = uiData.inningsInfo.target;
        coinsEarned.text = "Coins Earned";

        EndGameCheck();
    }
    private void SetAvater()
    {
        playerAvater.sprite = FacebookManager.Controller().GetGamePlayerFBProfilePicture();
        playerName.text = GameController.Controller().DataManager.GamePlayer.Name;

        if (GameController.Controller().IsBotMatch)
        {
            OpponentAvater.sprite = GameController.Controller().DataManager.GetRandomBot().profilePicture;
            opponentName.text = GameController.Controller().DataManager.GetRandomBot().botPlayerData.playerName;
        }
        else
        {
            OpponentAvater.sprite = FacebookManager.Controller().GetOtherPlayerFBProfilePicture();
            opponentName.text = GamesparksManager.SparkManager().GetOpponentData().playerName;
        }
    }
    /// <summary>
    /// Shows the same Firebase scores as UpdateGollyUI, choosing which side is the player with the
    /// same flag.
    /// </summary>
    public void UpdateUI()
    {
        if (GamesparksManager.SparkManager().IsCreateFirebaseDatabase()) 
        {
            runText.text = FirebaseManager.Controller().RetriveData.playerData.playerScore.ToString();
            opponentRunText.text = FirebaseManager.Controller().RetriveData.opponentData.playerScore.ToString();
        }
        else
        {
            runText.text = FirebaseManager.Controller().RetriveData.opponentData.playerScore.ToString();
            opponentRunText.text = FirebaseManager.Controller().RetriveData.playerData.playerScore.ToString();
        }
    }
    public void BallObjectiveNotComplete()
    {
        // Takes back the last ball count, so the next delivery reuses its per-ball slot; the count
        // never drops below 0.
        ball--;
        if (ball < 0)
        {
            ball = 0;
        }
    }
}
