/*
 * Runs a quick-play single-player batting session. Awake spawns the player's chosen avatar as
 * striker. Start logs analytics events and launches a coroutine that builds the minigame input
 * and, after short delays, starts the batting minigame with this object as the MatchSim callback.
 * Each result reported through BattingMinigameCompleted adds to the played-ball count, and the
 * minigame is started again one second later with the same input object. The remaining MatchSim
 * members return fixed answers: always play the next ball, and a zero energy cost.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Minigame;


public class SimControllerSinglePlayer : MonoBehaviour, MatchSim {

    public BattingMiniGameSinglePlayer battingMinigame;
    MinigameInput minigameInput;

    public bool isBattingMinigame;

    public InstantiateStriker striker;
    public GameObject playerOneGo;
    public GameObject playerTwoGo;
    public GameObject scorePositionGo;
    public GameObject turn;
    public GameObject EndGamePanel;

    BallResult ballResult;

    /// <summary>
    /// Running total of balls played, summed from each BallResult's totalPlayedBall.
    /// </summary>
    int ballPlayed = 0;
    Vector3 zeros = new Vector3(0f, 0f, 0f);
    public int playerPower = 10;
    public int playerContact = 10;
    public int bowlerAccuracy = 10;
    public int bowlerStamina = 10;



    void Awake()
    {
        // The avatar index comes from the data manager, and the spawned striker is marked as the
        // customized player.
        playerOneGo = striker.CreateStriker(GameController.Controller().DataManager.GamePlayer.AvatarIndex);
        playerOneGo.GetComponent<Striker>().SetCustomizedPlayer(true);

    }

    void GamePlayerOn()
    {

        // The player object's local position is reset to the origin of its parent, then moved to
        // sibling index 0 with its animation reset.
        playerOneGo.SetActive(true);
        playerOneGo.transform.localPosition = zeros;
        striker.SetParent(playerOneGo);
    }

    void GamePlayerOff()
    {
        playerOneGo.SetActive(false);
    }

    void OpponentPlayerOn()
    {
        playerTwoGo.SetActive(true);
        striker.SetParent(playerTwoGo);

    }

    void OpponentPlayerOff()
    {
        playerTwoGo.SetActive(false);
    }



    // Use this for initialization
    void Start()
    {
		FacebookManager.Controller().QuickPlayEvent();
        AnalyticsManager.Controller().QuickPlayStart();
        FirebaseAnalytics.Controller().QuickPlayStart();
        AnalyticsManager.Controller().QuickPlayMatches(GameController.Controller().DataManager.GameLocation.CurrentSelectedLocation);
        AnalyticsManager.Controller().StageWiseMatchType("Quick_Match", GameController.Controller().DataManager.GameLocation.CurrentSelectedLocation);
        StartCoroutine(StartBattingMinigame());
    }

    void SetMinigameInput()
    {
        minigameInput = new MinigameInput();


        Minigame.Batsman striker = new Minigame.Batsman();
        striker.name = "Alex";
        // Power and contact come from the inspector values, while the non-striker below always
        // uses fixed values of 80.
        striker.power = playerPower;
        striker.contact = playerContact;
        striker.runTaken = 0;
        striker.ballFaced = 0;
        striker.four = 0;
        striker.six = 0;
        striker.batsmanType = BatsmanType.RIGHTHANDED;
        striker.rbwSpeed = 5.0f;


        minigameInput.striker = striker;


        Minigame.Batsman nonStriker = new Minigame.Batsman();
        nonStriker.name = "Sam";
        nonStriker.power = 80;
        nonStriker.contact = 80;
        nonStriker.runTaken = 0;
        nonStriker.ballFaced = 0;
        nonStriker.four = 0;
        nonStriker.six = 0;
        nonStriker.batsmanType = BatsmanType.RIGHTHANDED;
        nonStriker.rbwSpeed = 5.0f;


        minigameInput.nonStriker = nonStriker;

        Minigame.Bowler bowler = new Minigame.Bowler();
        bowler.name = "Chris";
        bowler.accuracy = bowlerAccuracy;
        bowler.stamina = bowlerStamina;
        bowler.ballDone = 0;
        bowler.runGiven = 0;
        bowler.wicketTakens = 0;

		// Random.Range with integers excludes the upper bound, so it returns 0 to 99; only 51 to
		// 99 exceed 50, giving a pacer 49 times in 100 and a spinner 51 times.
		if (UnityEngine.Random.Range(0, 100) > 50)
        {
            bowler.bowlerType = BowlerType.PACER;
        }
        else 
        {
            bowler.bowlerType = BowlerType.SPINNER;
        }

        minigameInput.bowler = bowler;

        InningsInfo inningsInfo = new InningsInfo();
        inningsInfo.ballPlayed = 0;
        inningsInfo.runCompleted = 0;
        inningsInfo.target = 0;
        // The innings is set to ten balls, starting with no runs, no wickets and a target of zero.
        inningsInfo.totalBall = 10;
        inningsInfo.wicketGone = 0;

        minigameInput.inningsInfo = inningsInfo;

        minigameInput.isBattingMinigame = isBattingMinigame;
    }
    IEnumerator StartBattingMinigame()
    {
        SetMinigameInput();
      
        // Waits 1.5 seconds, hides the score position object, then waits 0.5 seconds more, so the
        // minigame starts about two seconds after Start.
        yield return Waitings.WAIT_ONE_POINT_FIVE;
        scorePositionGo.SetActive(false);
        yield return Waitings.WAIT_POINT_FIVE;
        battingMinigame.StartMinigame(this, minigameInput);
    }

    public void BattingMinigameCompleted(BallResult ballResult)
    {
        // The result is kept in a field because the EndTurn coroutine reads it after this call
        // returns.
        this.ballResult = ballResult;
        StartCoroutine(EndTurn());
    }

    IEnumerator EndTurn()
    {
        ballPlayed += ballResult.totalPlayedBall;
        // The restart is delayed to the end of the current frame before the next minigame is
        // scheduled.
        yield return (Waitings.END_OF_FRAME);
       
        StartCoroutine(StartMatchSim());
    }

    void EndGame()
    {
        EndGamePanel.SetActive(true);
    }

    IEnumerator StartMatchSim()
    {
        yield return Waitings.WAIT_ONE;
        // Reuses the input built once in StartBattingMinigame; nothing here updates its innings
        // counters between runs.
        battingMinigame.StartMinigame(this, minigameInput);
    }

    public bool willPlayNextBall(int ballScore)
    {
        return true;
    }

    public void PlayingWithNextPlayer()
    {
    }

    public int NextPlayerEnergyCostToPlay()
    {
        return 0;
    }
}
