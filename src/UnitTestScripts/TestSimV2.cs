/*
 * Implements MatchSim for testing and builds the same kind of minigame input as the single-player
 * controller, with striker and bowler stats taken from the inspector. The input is built in Start
 * and built again by the coroutine, which then only waits one second without starting a minigame.
 * A completion reported with a BallResult rebuilds the input, while the integer overload does
 * nothing. The other members return fixed answers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Minigame;

public class TestSimV2 : MonoBehaviour, MatchSim {

    public BattingMinigameController battingMinigame;
    MinigameInput minigameInput;

    public bool isBattingMinigame;

    public int playerPower = 10;
    public int playerContact = 10;
    public int bowlerAccuracy = 10;
    public int bowlerStamina = 10;

    // Use this for initialization
    void Start()
    {

        SetMinigameInput();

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

        // Random.Range with integers returns 0 to 99, so 51 to 99 give a pacer, 49 times in 100,
        // and the rest give a spinner.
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
        inningsInfo.totalBall = 10;
        inningsInfo.wicketGone = 0;

        minigameInput.inningsInfo = inningsInfo;

        minigameInput.isBattingMinigame = isBattingMinigame;
    }
    IEnumerator StartBattingMinigame()
    {
        // Rebuilding here replaces the input made in Start, including a fresh random bowler type.
        SetMinigameInput();
        yield return new WaitForSeconds(1.0f);
    }

    public void BattingMinigameCompleted(int ballScore){

    }
    public void PlayingWithNextPlayer(){
        
    }
    public int NextPlayerEnergyCostToPlay(){
        return 0;
    }

    public bool willPlayNextBall(int ballScore)
    {
        return true;
    }

    public void BattingMinigameCompleted(BallResult ballResult)
    {
        // Each result resets the input, so counters return to zero and the bowler type is drawn
        // again.
        SetMinigameInput();
    }
}
