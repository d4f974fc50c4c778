/*
 * Drives the tutorial batting minigame as its MatchSim with a fixed side of two batsmen and a
 * pacer, six balls per innings. StartBattingMinigame builds the input, waits on Waitings.WAIT_ONE,
 * holds until InputAvailable is true and then starts the minigame. Each completed ball runs it
 * again, so play loops with no end. Because the input is rebuilt for each ball, ChangeToBowling
 * and SetPlayerContactHigh take effect from the next input built.
 */
using System.Collections;
using UnityEngine;
using Minigame;

public class TestSim_Tutorial : MonoBehaviour, MatchSim {
    /// <summary>
    /// Replaces playerContact for the striker while SetPlayerContactHigh(true) holds.
    /// </summary>
    private const int HIGH_CONTACT = 100;

    public BattingMinigameTutorial battingMinigame;
    MinigameInput minigameInput;

    public bool isBattingMinigame = true;

    public int playerPower = 10;
    public int playerContact = 10;
    public int bowlerAccuracy = 10;
    public int bowlerStamina = 10;

    private bool inputAvailable = true;
    private bool playerContactHigh;

    public bool InputAvailable { get => inputAvailable; set => inputAvailable = value; }

    // the player is batting (his own turn); false once the tutorial moves on to bowling
    public bool SetTurnMine {
        get { return isBattingMinigame; }
    }

    void Start() {
        StartCoroutine(StartBattingMinigame());
    }

    public void ChangeToBowling() {
        isBattingMinigame = false;
    }

    public void SetPlayerContactHigh(bool isHigh) {
        playerContactHigh = isHigh;
    }

    void SetMinigameInput() {
        minigameInput = new MinigameInput();

        Minigame.Batsman striker = new Minigame.Batsman();
        striker.name = "Alex";
        striker.power = playerPower;
        // With playerContact 10, the striker gets 10, or 100 once contact is set high.
        striker.contact = playerContactHigh ? HIGH_CONTACT : playerContact;
        striker.batsmanType = BatsmanType.RIGHTHANDED;
        striker.rbwSpeed = 5.0f;
        minigameInput.striker = striker;

        Minigame.Batsman nonStriker = new Minigame.Batsman();
        nonStriker.name = "Sam";
        nonStriker.power = 80;
        nonStriker.contact = 80;
        nonStriker.batsmanType = BatsmanType.RIGHTHANDED;
        nonStriker.rbwSpeed = 5.0f;
        minigameInput.nonStriker = nonStriker;

        Minigame.Bowler bowler = new Minigame.Bowler();
        bowler.name = "Chris";
        bowler.accuracy = bowlerAccuracy;
        bowler.stamina = bowlerStamina;
        bowler.bowlerType = BowlerType.PACER;
        minigameInput.bowler = bowler;

        InningsInfo inningsInfo = new InningsInfo();
        inningsInfo.totalBall = 6;
        minigameInput.inningsInfo = inningsInfo;

        minigameInput.isBattingMinigame = isBattingMinigame;
        // The tutorial always plays as the user's own turn.
        minigameInput.isMyTurn = true;
    }

    IEnumerator StartBattingMinigame() {
        // Input is built before the wait and the hold, so a change made during them only shows a
        // ball later.
        SetMinigameInput();
        yield return Waitings.WAIT_ONE;
        while (!inputAvailable) {
            yield return null;
        }
        battingMinigame.StartMinigame(this, minigameInput, new BallData());
    }

    public void BattingMinigameCompleted(BallResult ballResult) {
        StartCoroutine(StartBattingMinigame());
    }

    public void PlayingWithNextPlayer() {
    }

    public int NextPlayerEnergyCostToPlay() {
        return 0;
    }

    /// <summary>
    /// Always true, whatever the score.
    /// </summary>
    public bool willPlayNextBall(int ballScore) {
        return true;
    }
}
