/*
 * Plays batting minigames as a MatchSim over two innings of six balls. Start reads from
 * GamesparksManager whether it is the user's turn. For each ball it rebuilds fresh zeroed input,
 * asks BowlingAI for the bot's delivery from the bowler and the balls played so far, and starts
 * the minigame after a wait. BattingMinigameCompleted adds up the balls each result counts.
 * Reaching six ends the innings: after the second innings play stops, and otherwise the turn
 * switches and play carries on.
 */
using System.Collections;
using UnityEngine;
using Minigame;

public class TestSim_GM : MonoBehaviour, MatchSim
{
    private const int BALLS_PER_INNINGS = 6;

    public BattingMinigameController battingMinigame;
    MinigameInput minigameInput;

    public bool isBattingMinigame = true;

    public int playerPower = 10;
    public int playerContact = 10;
    public int bowlerAccuracy = 10;
    public int bowlerStamina = 10;

    private BowlingAI bowlingAI = new BowlingAI();
    private bool isMyTurn;
    /// <summary>
    /// Counts finished innings; the loop stops when this reaches 2.
    /// </summary>
    private int inningsPlayed;
    private int ballPlayed;

    void Start()
    {
        isMyTurn = GamesparksManager.SparkManager().IsMyTurn();
        StartCoroutine(StartBattingMinigame());
    }

    void SetMinigameInput()
    {
        minigameInput = new MinigameInput();

        Minigame.Batsman striker = new Minigame.Batsman();
        striker.name = "Alex";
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
        bowler.bowlerType = BowlerType.PACER;

        minigameInput.bowler = bowler;

        InningsInfo inningsInfo = new InningsInfo();
        inningsInfo.ballPlayed = 0;
        inningsInfo.runCompleted = 0;
        inningsInfo.target = 0;
        inningsInfo.totalBall = BALLS_PER_INNINGS;
        inningsInfo.wicketGone = 0;

        minigameInput.inningsInfo = inningsInfo;

        minigameInput.isBattingMinigame = isBattingMinigame;
        minigameInput.isMyTurn = isMyTurn;
    }

    BallData GetBallDataForBot()
    {
        // ballPlayed is the count within the current innings, since ChangeTurn resets it to 0.
        AIBowlingData aiBowlingData = bowlingAI.GetAiBowlingData(minigameInput.bowler, ballPlayed);
        BallData ballData = new BallData();
        ballData.ballSpeed = aiBowlingData.ballSpeed;
        ballData.ballSwing = aiBowlingData.ballSwing;
        ballData.dropPoint = aiBowlingData.dropZone;
        ballData.bowlerType = minigameInput.bowler.bowlerType;
        return ballData;
    }

    IEnumerator StartBattingMinigame()
    {
        SetMinigameInput();
        yield return Waitings.WAIT_ONE;
        battingMinigame.StartMinigame(this, minigameInput, GetBallDataForBot());
    }

    public void BattingMinigameCompleted(BallResult ballResult)
    {
        // A result can count more than one ball: at 5, a result of 2 gives 7, and because the
        // check is >= 6 that still ends the innings.
        ballPlayed += ballResult.totalPlayedBall;
        if (ballPlayed >= BALLS_PER_INNINGS)
        {
            inningsPlayed++;
            if (inningsPlayed == 2)
            {
                // After the second innings no minigame starts again and the turn is left as it is.
                return;
            }
            ChangeTurn();
        }
        StartCoroutine(StartBattingMinigame());
    }

    void ChangeTurn()
    {
        ballPlayed = 0;
        if (isMyTurn)
        {
            // This happens only when leaving the user's turn. A bot match points NextPlayerId at
            // the opponent, and any other match completes the turn through GamesparksManager.
            if (GameController.Controller().IsBotMatch)
            {
                GamesparksManager.SparkManager().NextPlayerId = GamesparksManager.SparkManager().GetOpponentId();
            }
            else
            {
                GamesparksManager.SparkManager().CompleteTurn();
            }
        }
        // Flipped before the next SetMinigameInput, which copies isMyTurn into the input.
        isMyTurn = !isMyTurn;
    }

    public void PlayingWithNextPlayer()
    {
    }

    public int NextPlayerEnergyCostToPlay()
    {
        return 0;
    }

    public bool willPlayNextBall(int ballScore)
    {
        // True all through the first innings. In the second, ballPlayed 4 gives 5 < 6, so true,
        // and ballPlayed 5 gives false.
        return inningsPlayed == 0 || ballPlayed + 1 < BALLS_PER_INNINGS;
    }
}
