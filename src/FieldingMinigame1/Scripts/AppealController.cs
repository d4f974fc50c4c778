/*
 * Decides the outcome of a fielders' appeal in the batting minigame and hands the result back to
 * the parent BattingMinigame. StartAppealing builds a fresh PhaseThreeOutput and branches on the
 * appeal type. LBW and run-out appeals run coroutines that stage umpire, camera and fielder
 * animations, then call SendBatsmanToPavilion on an out or PhaseThreeCompleted otherwise; any
 * other appeal is reported as not out at once. Awake caches the fielders, UI references and static
 * trigger tables, and Start then builds the fielder animator array from that cached list. A
 * third-umpire run-out adds a timed camera sequence, a blinking decision panel and moved batsmen
 * and leg umpire, which ResetUmpire partly undoes two seconds later.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using static Waitings;

public class AppealController : MonoBehaviour
{
    //FIELDER RELATED
    private FielderManager fielderManager;

    //AUDIO RELATED
    private IAudioController audioController;

    /// <summary>
    /// Parent component that receives every outcome, either through PhaseThreeCompleted or
    /// SendBatsmanToPavilion.
    /// </summary>
    private BattingMinigame invoker;
    private MinigameUIController uiController;
    private Fielder[] fielders;
    private Animator[] fieldersAnimator;
    private int totalFielder;
    /// <summary>
    /// Replaced on each StartAppealing call; the coroutines and notify methods read this field when
    /// they report, not a copy taken when they started.
    /// </summary>
    private PhaseThreeOutput output;
    private CameraAnimationManager cameraManager;
    private Animator outcomeAnim;

    public Animator umpireAnim;
    public Animator legUmpireAnim;
    public NewBatsman striker;
    public NewBatsman nonStriker;

    #region FIELDER ANIMATION TRIGGERS
    private static readonly int runOutSad2 = Animator.StringToHash("runOutSad2");
    private static readonly int sadFieldersA = Animator.StringToHash("notOutA");
    private static readonly int sadFieldersB = Animator.StringToHash("notOutB");
    private static readonly int sadFieldersC = Animator.StringToHash("notOutC");
    private static readonly int sadFieldersD = Animator.StringToHash("notOutD");
    private static readonly int sadFieldersE = Animator.StringToHash("notOutE");
    private static readonly int happyFieldersA = Animator.StringToHash("outA");
    private static readonly int happyFieldersB = Animator.StringToHash("outB");
    private static readonly int happyFieldersC = Animator.StringToHash("outC");
    private static readonly int umpireOut = Animator.StringToHash("out");
    private static readonly int umpireNotOut = Animator.StringToHash("notout");
    private static readonly int outComeShow = Animator.StringToHash("show");
    private static readonly int thirdUmpire = Animator.StringToHash("third_umpire");

    /// <summary>
    /// Nine trigger hashes per table, indexed by fielder position; the fielder loops index these by
    /// i up to totalFielder, so more than nine fielders would run past the end.
    /// </summary>
    private static readonly int[] sadFielders = new int[9];
    private static readonly int[] happyFielders = new int[9];

    #endregion FIELDER ANIMATION TRIGGERS

    #region RUN OUT DECISION PANEL

    [Header("Decision Panel")]
    public GameObject dicisionPanel;  //  hold-outcome

    public Text outcomeText; //   hold outcome

    public Sprite redLight;   //   hold-red
    public Sprite greenLight;  //  hold-green
    public Sprite greyLight;   //  hold-grey

    private Image decisionRed;
    private Image decisionGreen;
    private Text decisionText;

    #endregion RUN OUT DECISION PANEL

    /// <summary>
    /// Main is the leg umpire's normal spot, restored by ResetUmpire; Sec is where he stands while
    /// the run-out board is shown.
    /// </summary>
    private Vector3 legUmpireMain = new Vector3(4.07f, 0f, -15.47f);
    private Vector3 legUmpireSec = new Vector3(-7.26f, 0f, -1f);
    /// <summary>
    /// Spots the batsmen are moved to during a third-umpire review.
    /// </summary>
    private Vector3 strikerPos = new Vector3(-0.97f, 0f, 1.3f);
    private Vector3 nonStrikerPos = new Vector3(-1.6f, 0f, 1.3f);
    private Animator strikerAnimator;
    private Animator animator;

    private void Awake()
    {
        audioController = AudioController.GetAudioController();
        invoker = transform.parent.GetComponent<BattingMinigame>();
        fielderManager = transform.parent.GetComponent<FielderManager>();
        outcomeAnim = outcomeText.GetComponent<Animator>();
        // Relies on the panel's first child holding the text at index 0, the red image at 1 and
        // the green image at 2; reordering those children breaks these lookups.
        decisionRed = dicisionPanel.transform.GetChild(0).GetChild(1).GetComponent<Image>();
        decisionGreen = dicisionPanel.transform.GetChild(0).GetChild(2).GetComponent<Image>();
        decisionText = dicisionPanel.transform.GetChild(0).GetChild(0).GetComponent<Text>();
        uiController = MinigameUIController.uiController;
        fielders = fielderManager.getAllFielders();
        totalFielder = fielders.Length;
        // Fills the static trigger tables that the happy and sad fielder animations read.
        InitFielderAnimTriggers();
        strikerAnimator = striker.transform.GetComponent<Animator>();
    }

    private void Start()
    {
        // Animators are looked up here, after Awake has cached the fielder array and its length.
        GetFieldersAnimator();
    }

    private void GetFieldersAnimator()
    {
        fieldersAnimator = new Animator[totalFielder];
        for (int i = 0; i < totalFielder; i++)
        {
            fieldersAnimator[i] = fielders[i].GetComponent<Animator>();
        }
    }

    //HIT APPEAL ENTRY POINT
    public void StartAppealing(PhaseThreeAppealing input)
    {
        // Camera manager is fetched from RunTimeData on the first appeal only and kept afterwards.
        InitiateData();
        uiController.disableMinigameUI();
        // Every appeal starts from a new output with no wicket; only the non-striker flag is
        // copied from the input.
        output = new PhaseThreeOutput();
        output.wicketType = WicketType.NONE;
        output.isNonstriker = input.isNonstriker;
        fielderManager.ApealForWicket();

        if (input.appealFor == WicketType.LBW)
        {
            StartCoroutine(LbwDecision(input.isOut));
        }
        else if (input.appealFor == WicketType.RUN_OUT)
        {
            StartCoroutine(RunoutDecision(input.isOut, input.isThirdUmpire));
        }
        else
        {
            // Any appeal that is neither LBW nor run out is treated as not out immediately,
            // keeping the runs the input reports.
            output.runTaken = input.runTaken;
            output.isWideBall = false;
            output.wicketType = WicketType.NONE;
            NotifyInvokerForNotOut();
        }
    }

    private void InitiateData()
    {
        if (cameraManager == null)
        {
            cameraManager = RunTimeData.instance.cameraAnimManager;
        }
    }

    #region RUNOUT--------------------------------------------------------------------

    private IEnumerator RunoutDecision(bool isRunout, bool isThirdUmpire)
    {
        // Writes the result only after the shared WAIT_ONE pause, so the appeal animation plays
        // first.
        yield return WAIT_ONE;
        SetOutputForRunout(isRunout);
        // The third-umpire review orbits the umpire for 3 seconds, then starts
        // PresentationMovingCamera without waiting for it while awaiting the board routine. The
        // camera routine lasts WAIT_ONE_POINT_FIVE plus 2.5 s, and the board lasts five
        // WAIT_POINT_FIVE waits plus 3 s, so the camera sequence and board overlap and the camera
        // is stopped again once the board finishes.
        if (isThirdUmpire)
        {
            umpireAnim.SetTrigger(thirdUmpire);
            cameraManager.RotateAroundPlayer(BuildUmpireConfig());
            yield return new WaitForSeconds(3f);
            cameraManager.StopRotateAroundPlayer();
            yield return END_OF_FRAME;
            StartCoroutine(PresentationMovingCamera());
            yield return StartCoroutine(RunOutBoardRoutine(isRunout));
            yield return END_OF_FRAME;
            cameraManager.StopRotateAroundPlayer();
            // Deferred by 2 seconds so the leg umpire returns to his main spot after the board has
            // closed.
            Invoke(nameof(ResetUmpire), 2f);
        }
        // On the review path the umpire's out trigger here fires a second time, after the board
        // already set it; the out sound plays only when there was no review.
        if (isRunout)
        {
            if (!isThirdUmpire)
            {
                audioController.PlayBallHitDog();
            }
            umpireAnim.SetTrigger(umpireOut);
            invoker.SendBatsmanToPavilion(output);
        }
        else
        {
            NotifyInvokerForNotOut();
        }
    }

    /// <summary>
    /// Always writes zero runs and no wide; the wicket type is RUN_OUT when isRunout, else NONE.
    /// </summary>
    private void SetOutputForRunout(bool isRunout)
    {
        output.runTaken = 0;
        output.isWideBall = false;
        output.wicketType = isRunout ? WicketType.RUN_OUT : WicketType.NONE;

        if (output.wicketType != WicketType.NONE && output.runTaken > 0)
            output.runTaken -= 1;
    }

    #endregion RUNOUT--------------------------------------------------------------------

    #region LBW---------------------------------------------------------------------------

    /// <summary>
    /// A broken stump takes precedence over the LBW call, so the result is BOWLED even when isLbw
    /// is false, and that case skips all presentation.
    /// </summary>
    private IEnumerator LbwDecision(bool isLbw)
    {
        yield return WAIT_TWO;
        if (RunTimeData.instance.StampController.StampBroken)
        {
            output.wicketType = WicketType.BOWLED;
        }
        else if (isLbw)
        {
            output.wicketType = WicketType.LBW;
        }
        else
        {
            output.wicketType = WicketType.NONE;
        }
        output.runTaken = 0;
        output.isWideBall = false;

        if (output.wicketType == WicketType.BOWLED)
        {
            NotifyInvokerForBowledOut();
            yield break;
        }
        else if (isLbw)
        {
            audioController.PlayBallHitChicken();
            yield return StartCoroutine(PresentationRoutineApealAccepted());
            invoker.SendBatsmanToPavilion(output);
        }
        else
        {
            // Clears the fielder manager's appeal flag, but only on this rejected-LBW path.
            fielderManager.AppealingOut = false;
            yield return StartCoroutine(PresentationRoutineApealReject());
            NotifyInvokerForNotOut();
        }
    }

    /// <summary>
    /// Orbits the umpire while he signals not out, shows the outcome text after a short wait with
    /// the RUNS sound, then clears the text and stops the camera 1.85 s later.
    /// </summary>
    private IEnumerator PresentationRoutineApealReject()
    {
        outcomeText.text = "Not Out";
        cameraManager.RotateAroundPlayer(BuildUmpireConfig());
        umpireAnim.SetTrigger(umpireNotOut);
        yield return WAIT_POINT_FIVE;
        outcomeAnim.SetTrigger(outComeShow);
        audioController.PlayMinigameSounds(MinigameSounds.RUNS);
        yield return new WaitForSeconds(1.85f);
        outcomeText.text = string.Empty;
        cameraManager.StopRotateAroundPlayer();
    }

    /// <summary>
    /// Same sequence as the rejection without the sound, ending one frame after the camera stops so
    /// the caller resumes on a fresh frame.
    /// </summary>
    private IEnumerator PresentationRoutineApealAccepted()
    {
        outcomeText.text = "Out";
        cameraManager.RotateAroundPlayer(BuildUmpireConfig());
        umpireAnim.SetTrigger(umpireOut);
        yield return WAIT_POINT_FIVE;
        outcomeAnim.SetTrigger(outComeShow);
        yield return new WaitForSeconds(1.85f);
        outcomeText.text = string.Empty;
        cameraManager.StopRotateAroundPlayer();
        yield return END_OF_FRAME;
    }

    /// <summary>
    /// Two camera shots: a close orbit around the umpire turning the other way (negative angular
    /// speed), then a wide, slow orbit around the striker.
    /// </summary>
    private IEnumerator PresentationMovingCamera()
    {
        cameraManager.RotateAroundPlayer(BuildThirdUmpireConfigSecondRun());
        yield return WAIT_ONE_POINT_FIVE;
        cameraManager.StopRotateAroundPlayer();
        yield return END_OF_FRAME;
        cameraManager.RotateAroundPlayer(BuildThirdUmpireConfigThirdRun());
        yield return new WaitForSeconds(2.5f);
        cameraManager.StopRotateAroundPlayer();
    }

    #endregion LBW---------------------------------------------------------------------------

    #region INVOKER NOTIFICATIONS

    /// <summary>
    /// Forces NONE and turns off commentary whatever the caller set; used for a rejected LBW, a
    /// not-out run out and every other appeal type.
    /// </summary>
    private void NotifyInvokerForNotOut()
    {
        output.wicketType = WicketType.NONE;
        output.noCommentary = true;
        invoker.PhaseThreeCompleted(output);
    }

    /// <summary>
    /// Passes the output unchanged, so a bowled result keeps the commentary flag at its default.
    /// </summary>
    private void NotifyInvokerForBowledOut()
    {
        invoker.PhaseThreeCompleted(output);
    }

    #endregion INVOKER NOTIFICATIONS

    #region CAMERA CONFIG

    /// <summary>
    /// Tight 2-unit orbit around the umpire starting at 45 degrees, used for the on-field signals.
    /// </summary>
    private RotateAroundConfig BuildUmpireConfig()
    {
        return new RotateAroundConfig
        {
            playerTransform = umpireAnim.transform,
            radius = 2f,
            initialAngle = 45f,
            angularSpeed = 18f,
            offset = Vector3.up,
            positionOffset = Vector3.up,
            moveSpeed = 10f
        };
    }

    private RotateAroundConfig BuildThirdUmpireConfig()
    {
        return new RotateAroundConfig
        {
            playerTransform = umpireAnim.transform,
            radius = 20f,
            initialAngle = 40f,
            angularSpeed = 20f,
            offset = Vector3.up,
            positionOffset = new Vector3(0, 8, 0),
            moveSpeed = 10f
        };
    }

    private RotateAroundConfig BuildThirdUmpireConfigSecondRun()
    {
        return new RotateAroundConfig
        {
            playerTransform = umpireAnim.transform,
            radius = 4f,
            initialAngle = 160f,
            angularSpeed = -50f,
            offset = Vector3.up,
            positionOffset = new Vector3(0, 3, 0),
            moveSpeed = 20f
        };
    }

    private RotateAroundConfig BuildThirdUmpireConfigThirdRun()
    {
        return new RotateAroundConfig
        {
            playerTransform = striker.transform,
            radius = 17f,
            initialAngle = 170f,
            angularSpeed = 10f,
            offset = new Vector3(0, 2, 0),
            positionOffset = new Vector3(0, 4, 0),
            moveSpeed = 20f
        };
    }

    #endregion CAMERA CONFIG

    #region THIRD UMPIRE
    /// <summary>
    /// Places both batsmen at fixed spots and passes the same spots to AppealPhaseDestination.
    /// </summary>
    private void BatsMenInTheMiddle()
    {
        striker.transform.position = strikerPos;
        nonStriker.transform.position = nonStrikerPos;
        striker.AppealPhaseDestination(strikerPos);
        nonStriker.AppealPhaseDestination(nonStrikerPos);
    }

    private IEnumerator RunOutBoardRoutine(bool isOut)
    {
        // Sends every fielder to the appeal celebration at (-4, 0, -5) before the board appears.
        RunOutDecisionMakingDelay();
        legUmpireAnim.transform.position = legUmpireSec;
        BatsMenInTheMiddle();
        dicisionPanel.SetActive(true);
        decisionGreen.overrideSprite = greyLight;
        decisionRed.overrideSprite = greyLight;

        // Counts 0 and 2 show the text and 1 and 3 blank it, so "Decision Pending" blinks twice
        // before one more pause.
        for (var count = 0; count < 4; count++)
        {
            decisionText.text = count % 2 == 0 ? "Decision Pending" : string.Empty;
            yield return WAIT_POINT_FIVE;
        }
        yield return WAIT_POINT_FIVE;

        // Out lights red and not out lights green; the other light stays grey.
        if (isOut)
        {
            AllFieldersHappyAnimation();
            decisionGreen.overrideSprite = greyLight;
            decisionRed.overrideSprite = redLight;
            decisionText.text = "Out";
            umpireAnim.SetTrigger(umpireOut);
        }
        else
        {
            AllFieldersSadAnimation();
            decisionGreen.overrideSprite = greenLight;
            decisionRed.overrideSprite = greyLight;
            decisionText.text = "Not Out";
            umpireAnim.SetTrigger(umpireNotOut);
        }

        // Holds the verdict on screen for 3 seconds before hiding the panel.
        yield return new WaitForSeconds(3);
        dicisionPanel.SetActive(false);
        yield return END_OF_FRAME;
    }

    private void RunOutDecisionMakingDelay()
    {
        Vector3 fielderPosDuringAppeal = new Vector3(-4, 0, -5);
        for (int i = 0; i < totalFielder; i++)
        {
            fielders[i].GoAppealCelebration(fielderPosDuringAppeal, false);
        }
    }

    #endregion THIRD UMPIRE

    private void ResetUmpire()
    {
        legUmpireAnim.transform.position = legUmpireMain;
    }

    /// <summary>
    /// Sad triggers cycle through the five notOut variants and then the first four again; happy
    /// triggers repeat the three out variants. For example, fielder 6 gets notOutB and outA.
    /// </summary>
    private void InitFielderAnimTriggers()
    {
        sadFielders[0] = sadFieldersA;
        sadFielders[1] = sadFieldersB;
        sadFielders[2] = sadFieldersC;
        sadFielders[3] = sadFieldersD;
        sadFielders[4] = sadFieldersE;
        sadFielders[5] = sadFieldersA;
        sadFielders[6] = sadFieldersB;
        sadFielders[7] = sadFieldersC;
        sadFielders[8] = sadFieldersD;

        happyFielders[0] = happyFieldersA;
        happyFielders[1] = happyFieldersB;
        happyFielders[2] = happyFieldersC;
        happyFielders[3] = happyFieldersA;
        happyFielders[4] = happyFieldersB;
        happyFielders[5] = happyFieldersC;
        happyFielders[6] = happyFieldersA;
        happyFielders[7] = happyFieldersB;
        happyFielders[8] = happyFieldersC;
    }

    /// <summary>
    /// Each fielder's celebration is stopped before its trigger fires, so the new animation is not
    /// overridden.
    /// </summary>
    private void AllFieldersSadAnimation()
    {
        for (int i = 0; i < totalFielder; i++)
        {
            fielders[i].StopCelebration();
            fieldersAnimator[i].SetTrigger(sadFielders[i]);
        }
    }

    private void AllFieldersHappyAnimation()
    {
        for (int i = 0; i < totalFielder; i++)
        {
            fielders[i].StopCelebration();
            fieldersAnimator[i].SetTrigger(happyFielders[i]);
        }
        // The striker's dejected animation plays only on a run-out given by the board.
        StrikerRunOutSadAnimation();
    }

    private void StrikerRunOutSadAnimation()
    {
        strikerAnimator.SetTrigger(runOutSad2);
    }
}
