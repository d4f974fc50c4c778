/*
 * Declares the value types passed between the phases of one ball: the initial score state,
 * interaction and shot inputs, appeal and third-phase results, and presentation input. It also
 * holds the per-phase config flags and the catalogue of shot types. The presentation contract
 * shows runs, boundaries, outs and stacked runs. The structs carry no logic and are copied on
 * assignment, while the Minigame batsman, bowler and array fields are shared between copies.
 */
using UnityEngine;

public struct NotifyStruct
{
    public string timerKey;
    public string generatedKey;
}
[System.Serializable]
public struct LeaguePlayerInitialData
{
    public string gamePlayerID;
    public int initTrophy;
    public int initlRun;
    public int initWickets;
    public int initPvP;
    public int initMatchWon;
    public int initWinningStreak;
}

/// <summary>
/// Declared internal, so it is usable only inside this assembly and cannot appear in a public
/// signature.
/// </summary>
internal struct PlayerValue
{
    public string playerId;
    public int playerScore;
    public int ballPlayed;
    public int wicket;
}

[System.Serializable]
public struct MiscData
{
    public bool isOpponentUseSuperStack;
    public int lastScoreData;
    public bool isLastBallWicket;
}

public struct MinigameInput
{
    public Sprite countrySprite;
    public string teamName;
    public Minigame.Batsman striker;
    public Minigame.Batsman nonStriker;
    public Minigame.Bowler bowler;
    public Minigame.InningsInfo inningsInfo;
    public bool isBattingMinigame;
    public bool isMyTurn;
}

/// <summary>
/// The base shots take values 0 to 14 in order, and the later names are aliases. For example,
/// GLANCEBOUNCER equals HOOK (14), SWEEPBOUNCER equals PULL (5) and COVERDRIVEBOUNCER equals
/// COVER_DRIVE_BACKFOOT (11). An alias and its base cannot both label cases in one switch, and
/// ToString on 14 may return either name, so compare by value.
/// </summary>
public enum ShotTypes
{
    LEAVE, COVER_DRIVE, CUT, GLANCE, ON_DRIVE, PULL, STRAIGHT_DRIVE, STRAIGHT_DRIVE2, SWEEP,
    REVERSE_SWEEP, CUT_BACKFOOT, COVER_DRIVE_BACKFOOT, ON_DRIVE_BACKFOOT, STRAIGHT_DRIVE_BACKFOOT, HOOK,
    COVERDRIVE = COVER_DRIVE, STRAIGHTDRIVE = STRAIGHT_DRIVE, ONDRIVE = ON_DRIVE, REVERSESWEEP = REVERSE_SWEEP, COVERDRIVEBOUNCER = COVER_DRIVE_BACKFOOT,
    STRAIGHTDRIVEBOUNCER = STRAIGHT_DRIVE_BACKFOOT, ONDRIVEBOUNCER = ON_DRIVE_BACKFOOT, GLANCEBOUNCER = HOOK, SWEEPBOUNCER = PULL, REVERSEBOUNCER = CUT_BACKFOOT
}

public struct InteractionPhaseInput
{
    public float batsmanMoveRange;
    public float batsmanMoveRangeOriginal;
    public Vector3 arrowMaxScale;
    public Vector3 arrowDefaultScale;
    public float arrowScalingSpeed;

    public float groundShotZone;
}

public struct InitialPhaseInput
{
    public int runOfInnings;                            //RUN PLAYER ****
    public int wicketsGone;                             //WICKET LOST *****

    public int ballsPlayed;                             //BALL PLAYED 

    #region Overall InningsData
    public int bowlerRunGiven;                          //RUNS GIVEN BY BOWLER  (TEAM RUN = Run of player) *

    public int bowlerWicketTaken;                               //BOWLER WICKET TAKEN 

    public int bowlerBallDelivered;                     //BOWLER BALL DELIVERED *
    #endregion
    #region Striker NonStriker
    public int strikerRuns;                             //STIKER RUN

    public int strikerBallPlayed;                       //STIKER BALL PLAYED
    #endregion

    public int target;                                  //TARGET   ****

    public string bowlerName;                           //BOWLER NAME   

    public SpecialBallData specialBallData;

    public string strikerName;
    public string nonstrikerName;
    public int nonstrikerRuns;
    public int nonstrikerBallsPlayed;
    public int timingModifier;
}

/// <summary>
/// Every flag defaults to false and startFrameRate defaults to 0, so a default config, like
/// Phase2Config and Phase3Config, turns every option off.
/// </summary>
public struct Phase1Config
{
    public int startFrameRate;
    public bool loftButtonActive;
    public bool middleStampBall;
}
public struct Phase2Config
{
    public bool clickEnabled;
    public bool forceBoundary;
}
public struct Phase3Config
{
    public bool rbwUIEnabled;
    public bool forceMissField;
}

public struct ShotPhaseInput
{
    public bool isWicketActive;
    public bool leave, slog;
    public float angle, power, powerMeter, altitude;
    public BallTimingState timingState;
}

/// <summary>
/// appealFor defaults to NONE and isOut to false, so an appeal that was never filled in records no
/// dismissal.
/// </summary>
public struct PhaseThreeAppealing
{
    public WicketType appealFor;
    public int runTaken;
    public float distanceFromLine;
    public bool isThirdUmpire;
    public bool isOut;
    public bool isNonstriker;
}
public struct PhaseThreeOutput
{
    public int runTaken;
    public bool isWideBall;
    public WicketType wicketType;
    public bool isNonstriker, noCommentary;
}

/// <summary>
/// A default input has wicketType NONE, ballScore 0, and null batsman, nonstriker and bowler
/// fields.
/// </summary>
public struct PresentationPhaseInput
{
    public bool isWideBall, isNoBall, batsmanPavilionOnly, isNonstriker;
    public WicketType wicketType;
    public int ballScore, matchBallPlayed;
    public Minigame.Batsman batsman, nonstriker;
    public Minigame.Bowler bowler;
    public bool noCommentary, isMyTurn;
}

/// <summary>
/// Run display comes in animated and sprite forms for four and six. Stacked runs have a show method
/// plus two bool queries, and no call order is fixed by the contract.
/// </summary>
public interface IPresentation
{
    void ShowFour();
    void ShowSix();
    void ShowOut(Minigame.Batsman batsman, Minigame.Bowler bowler);
    void ShowCelebration(Minigame.Batsman batsman);
    void Reset();
    void ShowOne();
    void ShowTwo();
    void ShowThree();
    void ShowFourSprite();
    void ShowSixSprite();
    void ShowNoRun();
    void ShowStackableRuns();
    bool WillShowStackableRuns();
    bool StackSuccessful();
}
