/*
 * Runs the first phase of a single-player delivery, in which the next ball is decided.
 * StartPhaseOne stores the phase input, gathers the shared actors from RunTimeData, resets the
 * ball, bowler, umpire and buttons, and starts a countdown coroutine. That coroutine then takes
 * one of three paths: the AI bowls to the player, the AI bowls while the player spectates, or the
 * bowling interaction is enabled for the player. The player's bowling continues only when
 * NotifiedToStartBowling is called. Every path ends by handing a BallDecisionPhaseOutput to the
 * parent BattingMiniGameSinglePlayer.
 */
using Minigame;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PhaseOneSinglePlayer : MonoBehaviour
{
    /// <summary>
    /// Filled from RunTimeData by GetActors; the null check there means this and the other scene
    /// actors are read only on the first ball.
    /// </summary>
    private Bowler bowler;
    private Striker batsman;
    private CameraAnimationManager cameraController;
    private Animator umpire;
    private FielderManager fielderManager;
    private BattingMiniGameSinglePlayer invoker;
    private Ball ball;
    private ZoneController zoneController;
    private IAudioController audioController;

    [Header("Buttons")]
    public Button startBatting;
    public Button loftedBtn;
    public Button changeFieldSetUp;

    [Header("Bowling Interaction")]
    public RectTransform dropZone;
    public RectTransform pitchAngleArrow;
    public BowlingQualityMeter bowlingQualityMeter;
    public GameObject bowlingInteractionObj;

    public bool isFirstBall = true;
    public bool isMyTurn = true;
    public GameObject ballCollisionPlane;

    //SMVR inputs
    BallDecisionPhaseInput jataInput;
    BallData ballData;

    //Animator references
    Animator bowlerAnim;
    Animator strikerAnim;

    readonly int isLoftedHash = Animator.StringToHash("isLofted");
    readonly int resetHash = Animator.StringToHash("reset");
    readonly int playBallHash = Animator.StringToHash("playBall");

    Image editFieldSetup;
    Text editFieldSetupText;
    Animator loftBtnAnimator;

    [Header("Misc")]
    public MinigameUIController minigameUi;
    public TestSim_GM testSimV2;

    /// <summary>
    /// Count of AI deliveries already handed on by NotifyInvoker, passed to BowlingAI so it can
    /// choose each delivery by position in the innings.
    /// </summary>
    private int numOfBallsBatted = 0;

    private IBowlingInteraction bowlingInteraction;
    private BowlingAI bowlingAi;
    private AIBowlingData aiBallData;
    AdjustBowlingTiming adjustBowlingTimingMeter;
    /// <summary>
    /// Ball decided in this phase. It is recreated each ball and filled either by SetAIBallData or
    /// from the bowling interaction result.
    /// </summary>
    BallData nextBallData;

    bool nextBallNoBall;


    Phase1Config phaseConfig;
    Phase1Config defaultPhase1Config;

    public Image countImage;
    public Sprite[] countDownSprite;

    public NPCBehaviourController NpcHolder;

    private int tempBallCount = 0;

    void Awake()
    {
        audioController = AudioController.GetAudioController();
        // The child indexes 0 and 4 depend on the hierarchy under the field setup button;
        // reordering its children breaks these lookups.
        editFieldSetup = changeFieldSetUp.gameObject.transform.GetChild(0).GetComponent<Image>();
        editFieldSetupText = changeFieldSetUp.gameObject.transform.GetChild(4).GetComponent<Text>();

        startBatting.onClick.AddListener(() => { });

        loftBtnAnimator = loftedBtn.GetComponent<Animator>();

        loftedBtn.onClick.AddListener(() => LoftedButtonClicked());
        invoker = transform.parent.GetComponent<BattingMiniGameSinglePlayer>();

        numOfBallsBatted = 0;

        bowlingInteraction = bowlingInteractionObj.GetComponent<IBowlingInteraction>();
        bowlingAi = new BowlingAI();
        adjustBowlingTimingMeter = new AdjustBowlingTiming();


        // Defaults are built before the object deactivates itself, so phaseConfig is never null
        // when a phase begins without SetPhaseConfig.
        defaultPhase1Config = new Phase1Config();
        defaultPhase1Config.startFrameRate = 60;
        defaultPhase1Config.loftButtonActive = true;
        defaultPhase1Config.middleStampBall = false;
        SetDefaultPhaseConfig();
        // The phase object starts hidden and is only shown by its owner.
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Applies the frame rate at once; SetDefaultPhaseConfig does not, so the default rate takes
    /// effect only in PhaseOneBegin.
    /// </summary>
    public void SetPhaseConfig(Phase1Config phaseConfig)
    {
        this.phaseConfig = phaseConfig;
        Application.targetFrameRate = phaseConfig.startFrameRate;
    }

    public void SetDefaultPhaseConfig()
    {
        phaseConfig = defaultPhase1Config;
    }

    void LoftedButtonClicked()
    {
        // The loft state is kept only as the Animator bool, so each click flips it: false becomes
        // true, and a second click sets it back to false.
        bool value = loftBtnAnimator.GetBool(isLoftedHash);
        //When loft button clicked ball is set to be lofted (To make it fall a bit after pitching) 
        loftBtnAnimator.SetBool(isLoftedHash, !value);
    }

    public void StartPhaseOne(BallDecisionPhaseInput phase1Input)
    {
        tempBallCount++;
        jataInput = phase1Input;
        // The coroutine runs only until its first wait here, so the actors it uses later are
        // already filled by GetActors below.
        StartBattingClicked();
        nextBallData = new BallData();
        GetActors();

        isMyTurn = jataInput.isMyturn;
        RunTimeData.instance.ViewFloatingScore = true;

        PhaseOneBegin();
    }

    /// <summary>
    /// Both meter settings come from the current bowler in jataInput, so this is only valid after
    /// StartPhaseOne.
    /// </summary>
    public MeterConfig GetBowlingQualityMeterConfig()
    {
        BowlingMeterSpeed speedConfig = adjustBowlingTimingMeter.GetBowlingMeterSpeedConfig(jataInput.bowler);
        BowlingMeterGreenZone greenZones = adjustBowlingTimingMeter.GetBowlingMeterGreenZones(jataInput.bowler);
        return new MeterConfig
        {
            greenZones = greenZones,
            meterSpeeds = speedConfig
        };
    }

    void GetActors()
    {
        // The striker and its animator are read again every ball, after RunTimeData reinitialises
        // striker and bowler.
        RunTimeData.instance.InitStrikerAndBowler();
        batsman = RunTimeData.instance.Batsman;
        
        if(bowler == null)
        {
            bowler = RunTimeData.instance.Bowler;
            ball = RunTimeData.instance.Ball;
            fielderManager = RunTimeData.instance.FielderManager;
            cameraController = RunTimeData.instance.cameraAnimManager;
            umpire = RunTimeData.instance.Umpire;
            zoneController = RunTimeData.instance.ZoneController;
            bowlerAnim = bowler.GetAnimator();
        }
        
        strikerAnim = batsman.GetAnimator();
    }

    void PhaseOneBegin()
    {
        //Dust particle
        int value = UnityEngine.Random.Range(0, 100);

        if (value < 10)
        {
            RunTimeData.instance.DustParticle.Play();
        }  

        NpcHolder.StartNPCBahaviorRoutine();
        cameraController.ActivatePhaseOne(true);

        Application.targetFrameRate = phaseConfig.startFrameRate;

        ball.ResetBall();
        bowler.Initiate(BowlerType.PACER);
        batsman.ActivatePadCollider();

        ballCollisionPlane.gameObject.SetActive(false);
        dropZone.gameObject.SetActive(false);
        // The ball is handed to the bowler after ResetBall, so the bowler holds a freshly reset
        // ball.
        bowler.grabThisBall(ball);
        bowler.ResetBowler();

        zoneController.EnableCollider();

        umpire.SetTrigger(resetHash);
        bowlingQualityMeter.gameObject.SetActive(false);

        StartCoroutine(enableStartBattingButton());

        //True to Batting
        if (jataInput.isAI)
        {
            SetButtonStatusForBatting();
        }
        else
        {
            SetButtonStatusForBowling();
        }
    }

    void SetButtonStatusForBatting()
    {
        // The loft button is both shown and made usable only when the phase config allows it.
        loftedBtn.gameObject.SetActive(phaseConfig.loftButtonActive);
        loftedBtn.interactable = phaseConfig.loftButtonActive;
        changeFieldSetUp.interactable = false;
        editFieldSetup.enabled = false;
        editFieldSetupText.enabled = false;
    }

    void SetButtonStatusForBowling()
    {
        loftedBtn.gameObject.SetActive(false);
        changeFieldSetUp.interactable = true;
        editFieldSetup.enabled = true;
        editFieldSetupText.enabled = true;
    }


    IEnumerator enableStartBattingButton()
    {
        yield return Waitings.WAIT_ONE;
        startBatting.gameObject.SetActive(true);
    }

    public void StartBattingClicked()
    {
        StartCoroutine(StartBattingCoroutine());
    }

    IEnumerator StartBattingCoroutine()
    {
        Application.targetFrameRate = 30;
        //if not batting add delay
        if (jataInput.isMyturn == false)
        {
            // Steps through the first three countdown sprites, one WAIT_ONE each; countDownSprite
            // needs at least three entries.
            countImage.sprite = countDownSprite[0];
            yield return Waitings.WAIT_ONE;
            countImage.sprite = countDownSprite[1];
            yield return Waitings.WAIT_ONE;
            countImage.sprite = countDownSprite[2];
            yield return Waitings.WAIT_ONE;
        }
        else
        {
            yield return Waitings.WAIT_TWO;
        }

        countImage.transform.parent.gameObject.SetActive(false);

        bowler.Initiate(BowlerType.PACER);

        // AI bowling is either watched (not my turn) or faced by the player; otherwise the player
        // bowls and only the interaction is enabled here.
        if (jataInput.isAI)
        {
            if (isMyTurn == false)
            {
                StartCoroutine(SpectatorMatch());
            }
            else
            {
                StartCoroutine(PlayBall());
            }
        }
        else
        {
            InitInteraction();
        }

        cameraController.PlayBall();
    }

    public void MyTurn(bool turn)
    {
        isMyTurn = turn;
    }



    /// <summary>
    /// Fixed result of a bowled wicket with no runs and no wide.
    /// </summary>
    PhaseThreeOutput GetSuperBallOutput()
    {
        return new PhaseThreeOutput
        {
            isWideBall = false,
            wicketType = WicketType.BOWLED,
            runTaken = 0,
        };
    }

    ChangeFOVConfig GetFOVanimConfig()
    {
        return new ChangeFOVConfig
        {
            targetTransform = bowler.transform,
            desiredFOV = 160,
            changeSpeed = 90,
            focusOffset = new Vector3(0f, 1.5f, 0f),
            posDirection = new Vector3(1, 1, 0)
        };
    }


    RotateAroundConfig GetCameraConfigSuperBall()
    {
        return new RotateAroundConfig
        {
            playerTransform = bowler.transform,
            radius = 4,
            moveSpeed = 5,
            initialAngle = 90,
            angularSpeed = -30,
            offset = new Vector3(0f, 1.5f, 0f),
            positionOffset = new Vector3(0, 2f, 0f)

        };
    }

    RotateAroundConfig GetCameraConfigFollowBall()
    {
        return new RotateAroundConfig
        {
            playerTransform = ball.transform,
            radius = 4,
            moveSpeed = 400,
            initialAngle = 0,
            angularSpeed = 90,
            offset = new Vector3(0f, 0, 0f),
            positionOffset = new Vector3(0, 0.5f, 0f)

        };
    }

    /// <summary>
    /// Entry point for the player's bowling path; InitInteraction only enables the collision plane,
    /// and nothing bowls until this is called.
    /// </summary>
    public void NotifiedToStartBowling()
    {
        StartCoroutine(StartBowling());
    }

    void InitInteraction()
    {
        startBatting.gameObject.SetActive(false);
        ballCollisionPlane.SetActive(true);
    }

    /// <summary>
    /// Same sequence as PlayBall, but it reports through BallDecisionDoneSpectate and does not
    /// advance numOfBallsBatted.
    /// </summary>
    IEnumerator SpectatorMatch()
    {
        //Initialize all necessary methods here
        SetAIBallData();
        ball.IsCritical = false;
        startBatting.gameObject.SetActive(false);
        pitchAngleArrow.gameObject.SetActive(false);
        fielderManager.ReadyFielders();
        umpire.SetTrigger(playBallHash);
        yield return new WaitForSeconds(0.1f);
        bowler.BowlingAnimation();

        audioController.PlayMinigameSounds(MinigameSounds.FOOTSTEP);
        MinigameUIController.uiController.WaitToDeactivateMinimap();

        yield return StartCoroutine(bowler.lookForInteractionStart());

        NotifyInvokerSpectator();
    }

    IEnumerator StartBowling()
    {
        // The camera mode passed is true only when the input bowler is a spinner.
        cameraController.ActivatePhaseOne(jataInput.bowler.bowlerType == BowlerType.SPINNER);
        fielderManager.ReadyFielders();
        cameraController.PlayBall();
        umpire.SetTrigger(playBallHash);
        minigameUi.DeactivateMinimap();

        yield return Waitings.WAIT_ONE;
        bowler.BowlingAnimation();

        //Wait for the player to start the interaction by swiping 
        //the screen ons
        yield return StartCoroutine(bowler.lookForBowlingSwipeStart());

        bowlingInteraction.FinalizeInteraction();
        //Wait is swipe is performed on bowler and to see the result 
        //on the accuracy mini game
        yield return StartCoroutine(bowler.lookForBowlingInteractionStart());

        nextBallData = bowlingInteraction.GetInteractionResult();
        nextBallNoBall = bowlingInteraction.isNoBall();

        Debug.LogError("Phase one done");
        NotifyInvoker();
    }

    IEnumerator PlayBall()
    {
        //Initialize all necessary methods here
        SetAIBallData();
        ball.IsCritical = false;
        startBatting.gameObject.SetActive(false);
        pitchAngleArrow.gameObject.SetActive(false);
        fielderManager.ReadyFielders();
        umpire.SetTrigger(playBallHash);
        yield return Waitings.WAIT_POINT_ONE;
        bowler.BowlingAnimation();

        audioController.PlayMinigameSounds(MinigameSounds.FOOTSTEP);
        MinigameUIController.uiController.WaitToDeactivateMinimap();

        // Hands control back only once the bowler's own coroutine reports that the interaction
        // point is reached.
        yield return StartCoroutine(bowler.lookForInteractionStart());

        NotifyInvoker();
    }

    void SetAIBallData()
    {
        // The middle-stump variant replaces the normal AI choice when the phase config asks for
        // it.
        aiBallData = bowlingAi.GetAiBowlingData(jataInput.bowler, numOfBallsBatted);

        if(phaseConfig.middleStampBall)
        {
            aiBallData = bowlingAi.GetAiBallDataMiddleStamp(jataInput.bowler, numOfBallsBatted);
        }

        if (isMyTurn)
        {
            nextBallData.ballSpeed = aiBallData.ballSpeed;
            nextBallData.ballSwing = aiBallData.ballSwing;
            nextBallData.dropPoint = aiBallData.dropZone;
            nextBallData.bowlerType = BowlerType.PACER;
        }
        else
        {
            // Rounds the retrieved speed to two decimals, for example 23.4567 becomes 2345.67,
            // rounds to 2346, and divides back to 23.46.
            nextBallData.ballSpeed = Mathf.Round(FirebaseManager.Controller().RetriveData.ballData.ballSpeed * 100f) / 100f;
            nextBallData.ballSwing = FirebaseManager.Controller().RetriveData.ballData.ballSwing;
            nextBallData.dropPoint = FirebaseManager.Controller().RetriveData.ballData.dropPoint;
            nextBallData.bowlerType = FirebaseManager.Controller().RetriveData.ballData.bowlerType;
        }


        //Test Cases
        nextBallData.ballSpeed = aiBallData.ballSpeed;
        nextBallData.ballSwing = aiBallData.ballSwing;
        nextBallData.dropPoint = aiBallData.dropZone;
        nextBallData.bowlerType = BowlerType.PACER;
        //End Test Cases
        
        
        nextBallNoBall = aiBallData.isNoBall;

    }

    public void NotifyInvoker()
    {
        BallDecisionPhaseOutput output = new BallDecisionPhaseOutput();
        output.ballData = nextBallData;
        output.isNoBall = nextBallNoBall;
        // Only AI deliveries advance the count that BowlingAI uses to pick the next ball.
        if (jataInput.isAI)
        {
            numOfBallsBatted++;
        }
        invoker.BallDecisionDone(output);
    }

    public void NotifyInvokerSpectator()
    {
        BallDecisionPhaseOutput output = new BallDecisionPhaseOutput();
        output.ballData = nextBallData;
        output.isNoBall = nextBallNoBall;
        invoker.BallDecisionDoneSpectate(output);
    }

    /// <summary>
    /// The collision plane is switched on by InitInteraction and off again by PhaseOneBegin, so
    /// this reports whether the player's bowling interaction is open.
    /// </summary>
    public bool IsInteractionStarted()
    {
        return ballCollisionPlane.activeInHierarchy;
    }
}
