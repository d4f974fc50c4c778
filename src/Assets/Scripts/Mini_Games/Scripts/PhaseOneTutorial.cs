/*
 * Runs the tutorial's ball-decision phase. StartPhaseOne stores the phase input, starts the
 * countdown coroutine, resolves actors from RunTimeData and resets the bowler, ball, umpire and
 * buttons in PhaseOneBegin. After the countdown, an AI side plays a bowler run-up: PlayBall
 * reports through NotifyInvoker when it is the player's turn, and SpectatorMatch reports through
 * NotifyInvokerSpectator otherwise. A non-AI side instead enables the collision plane so the
 * player can bowl. SetAIBallData fills nextBallData from the bowling AI, from Firebase ball data
 * in online matches, or from the bot's data, and both notify methods pass it to the parent
 * BattingMinigame.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Firebase.Analytics;
using Minigame;
using static FirebaseConstants;
using static DataConstants;
using Random = UnityEngine.Random;

public class PhaseOneTutorial : MonoBehaviour
{
    private Bowler bowler;
    [Header("Buttons")]
    public Button startBatting;
    public Button loftedBtn;
    public Button changeFieldSetUp;

    private Striker batsman;

    /// <summary>
    /// Copied from the phase input on every ball and settable through MyTurn. It chooses between
    /// PlayBall and SpectatorMatch, and between the Firebase write and read paths in SetAIBallData.
    /// </summary>
    public bool isMyTurn = true;
    /// Animator
    private CameraAnimationManager cameraController;
    private Animator umpire;
    private FielderManager fielderManager;

    /// <summary>
    /// Respnsible for reporting data to jata
    /// </summary>
    private BattingMinigame invoker;

    /// For zone detection

    private Ball ball;
    private ZoneController zoneController;
    private IAudioController audioController;
    private Minigame.BallDecisionPhaseInput jataInput;

    /// For animation parameters
    private readonly int isLoftedHash = Animator.StringToHash("isLofted");
    private readonly int resetHash = Animator.StringToHash("reset");

    private readonly int playBallHash = Animator.StringToHash("playBall");

    private Minigame.BallData ballData;

    [Header("Bowling Interaction")]
    public RectTransform dropZone;

    public RectTransform pitchAngleArrow;

    public BowlingQualityMeter bowlingQualityMeter;

    public GameObject ballCollisionPlane;

    private Animator bowlerAnim;
    private Animator strikerAnim;

    private Image editFieldSetup;
    private Text editFieldSetupText;
    private Animator loftBtnAnimator;

    #region BOWLER_INTERACTION
    /// <summary>
    /// Passed to the bowling AI as the count of balls faced.
    /// </summary>
    private int numOfBallsBatted;
    #endregion
    private BowlingAI bowlingAi;
    private AIBowlingData aiBallData;

    private AdjustBowlingTiming adjustBowlingTimingMeter;

    [Header("Misc")] 
    public MinigameUIController minigameUi;
    private Phase1Config phaseConfig;

    private Phase1Config defaultPhase1Config;

    /// <summary>
    /// Rebuilt in each StartPhaseOne and filled by SetAIBallData; both notify methods send it.
    /// </summary>
    private Minigame.BallData nextBallData;
    private bool nextBallNoBall = false;

    public Image countImage;

    /// <summary>
    /// The countdown reads indexes 0 to 2, so at least three sprites are required.
    /// </summary>
    public Sprite[] countDownSprite;

    private int tempBallCount = 0;

    public NPCBehaviourController npc;

    /// <summary>
    /// Ball data supplied by the caller, used as the delivery when it is not the player's turn in a
    /// bot match.
    /// </summary>
    private Minigame.BallData ballDataForBot;

    public MinigameTutorialController tutorial;

    private static UnityAction ur;
    
    /// <summary>
    /// Depends on the field-setup button's children at indexes 0 (Image) and 4 (Text). The object
    /// is deactivated at the end and needs re-enabling before StartPhaseOne.
    /// </summary>
    void Awake()
    {
        audioController = AudioController.GetAudioController();

        editFieldSetup = changeFieldSetUp.gameObject.transform.GetChild(0).GetComponent<Image>();
        editFieldSetupText = changeFieldSetUp.gameObject.transform.GetChild(4).GetComponent<Text>();

        /// When user starts batting
        startBatting.onClick.AddListener(() => { });

        loftBtnAnimator = loftedBtn.GetComponent<Animator>();

        loftedBtn.onClick.AddListener(() => { LoftedButtonClicked();  });

        invoker = transform.parent.GetComponent<BattingMinigame>();

        // init bowling interactions
        numOfBallsBatted = 0;
        bowlingAi = new BowlingAI();
        adjustBowlingTimingMeter = new AdjustBowlingTiming();

        defaultPhase1Config = new Phase1Config();
        defaultPhase1Config.startFrameRate = 60;
        defaultPhase1Config.loftButtonActive = true;
        defaultPhase1Config.middleStampBall = false;
        SetDefaultPhaseConfig();

        ballDataForBot = new BallData();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Unlike SetDefaultPhaseConfig, this applies the config's frame rate immediately.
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

    /// <summary>
    /// Toggles the lofted flag held in the button's own Animator.
    /// </summary>
    private void LoftedButtonClicked()
    {
        bool isLofted = loftBtnAnimator.GetBool(isLoftedHash);

        loftBtnAnimator.SetBool(isLoftedHash, !isLofted);
    }

    public void StartPhaseOne(Minigame.BallDecisionPhaseInput phase1Input, Minigame.BallData ballData)
    {
        jataInput = phase1Input;
        this.ballDataForBot = ballData;
        // The coroutine runs synchronously only up to its first wait. GetActors and PhaseOneBegin
        // below therefore finish before it touches bowler or cameraController.
        StartBattingClicked();
        tempBallCount++;

        nextBallData = new BallData();
        GetActors();

        int turnRoll = UnityEngine.Random.Range(0, 2);
        isMyTurn = jataInput.isMyturn;
        RunTimeData.instance.ViewFloatingScore = true;
        audioController.PlayMinigameAmbience();

        PhaseOneBegin();
    }

    /// <summary>
    /// Reads the bowler from jataInput, so StartPhaseOne must have run first.
    /// </summary>
    public MeterConfig GetBowlingQualityMeterConfig()
    {
        BowlingMeterSpeed meterSpeeds 
            = adjustBowlingTimingMeter.GetBowlingMeterSpeedConfig(jataInput.bowler);

        BowlingMeterGreenZone greenZones 
            = adjustBowlingTimingMeter.GetBowlingMeterGreenZones(jataInput.bowler);

        return new MeterConfig() { greenZones = greenZones, meterSpeeds = meterSpeeds };
    }

    /// <summary>
    /// Scene references are cached once, guarded by bowler being null. The striker and its Animator
    /// are refreshed on every ball after InitStrikerAndBowler.
    /// </summary>
    private void GetActors()
    {
        RunTimeData.instance.InitStrikerAndBowler();

        batsman = RunTimeData.instance.Batsman;

        if (bowler == null)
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
        // Rolls 0 to 99, so values 0 to 49 give a 50% chance of dust.
        int dust = UnityEngine.Random.Range(0, 100);
        if (dust < 50)
        {
            RunTimeData.instance.DustParticle.Play();
        }
        npc.StartNPCBahaviorRoutine();

        cameraController.ActivatePhaseOne(true);

        // for non perfect mobile devices
        Application.targetFrameRate = phaseConfig.startFrameRate;

        ball.ResetBall();

        bowler.Initiate(BowlerType.PACER);

        batsman.ActivatePadCollider();

        ballCollisionPlane.gameObject.SetActive(false);
        dropZone.gameObject.SetActive(false);

        bowler.grabThisBall(ball);
        bowler.ResetBowler();

        zoneController.EnableCollider();

        umpire.SetTrigger(resetHash);
        bowlingQualityMeter.gameObject.SetActive(false);

        StartCoroutine(enableStartBattingButton());

        // Against an AI the player bats and gets the batting buttons; otherwise the player bowls
        // and can edit the field.
        if (jataInput.isAI)
        {
            SetButtonStatusForBatting();
        }
        else
        {
            SetButtonStatusForBowling();
        }
    }

    private void SetButtonStatusForBatting()
    {
        // interactable false as its non-interactable
        // because we don't have any feature for this in batsman side.
        loftedBtn.gameObject.SetActive(phaseConfig.loftButtonActive);
        loftedBtn.interactable = phaseConfig.loftButtonActive;
        changeFieldSetUp.interactable = false;
        editFieldSetup.enabled = false;
        editFieldSetupText.enabled = false;
    }

    private void SetButtonStatusForBowling()
    {
        loftedBtn.gameObject.SetActive(false);
        changeFieldSetUp.interactable = true;
        editFieldSetup.enabled = true;
        editFieldSetupText.enabled = true;
    }

    IEnumerator enableStartBattingButton()
    {
        yield return Waitings.WAIT_ONE;
    }
    #region START_INTERACTION

    public void StartBattingClicked()
    { 
        StartCoroutine(StartBattingCoroutine());
    }

    /// <summary>
    /// On the player's turn it shows three countdown sprites one second each; otherwise it waits
    /// two seconds. The bowling branch is then chosen from isAI and isMyTurn.
    /// </summary>
    IEnumerator StartBattingCoroutine()
    {
        startBatting.gameObject.SetActive(false);
        countImage.gameObject.SetActive(false);
        Application.targetFrameRate = 60;
        tutorial.UpdateCheckBoxPanel();
        if (!GameController.Controller().IsBotMatch)
        {
            FirebaseManager.Controller().GetChangedValue();
        }
        yield return Waitings.WAIT_POINT_SIX;
        yield return Waitings.END_OF_FRAME;

        tutorial.MinigameTutorialBallByBall(GollyUIController.gollyUIController.Ball);
        yield return Waitings.WAIT_POINT_FIVE;
        if (jataInput.isMyturn)
        {
            startBatting.gameObject.SetActive(true);
            countImage.gameObject.SetActive(true);

            countImage.sprite = countDownSprite[0];
            yield return Waitings.WAIT_ONE;

            countImage.sprite = countDownSprite[1];
            yield return Waitings.WAIT_ONE;

            countImage.sprite = countDownSprite[2];
            yield return Waitings.WAIT_ONE;
        }
        else
        {
            startBatting.gameObject.SetActive(false);
            yield return Waitings.WAIT_TWO;
        }

        countImage.transform.parent.gameObject.SetActive(false);

        bowler.Initiate(Minigame.BowlerType.PACER);

        if (jataInput.isAI)
        {
            if (!isMyTurn)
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

        // Starts the camera's play-ball motion without waiting for the bowling coroutines.
        cameraController.PlayBall();

    }

    public void MyTurn(bool turn)
    {
        isMyTurn = turn;
    }

    /// Most constant data for Phase 2 Pacer Bowler

    #region PHASE_TWO_CONSTANTS
    private PhaseThreeOutput GetSuperBallOutput()
    {
        PhaseThreeOutput phaseThreeOutput = new PhaseThreeOutput();

        phaseThreeOutput.isWideBall = false;
        phaseThreeOutput.wicketType = WicketType.BOWLED;

        phaseThreeOutput.runTaken = 0;

        return phaseThreeOutput;
    }

    private ChangeFOVConfig GetFOVanimConfig()
    {
        ChangeFOVConfig config = new ChangeFOVConfig();

        config.targetTransform = bowler.transform;
        config.desiredFOV = 160f;
        config.changeSpeed = 90f;
        config.focusOffset = new Vector3(0f, 1.5f, 0f);
        config.posDirection = new Vector3(1f, 1f, 0f);

        return config;
    }

    private RotateAroundConfig GetCameraConfigSuperBall()
    {
        RotateAroundConfig config = new RotateAroundConfig();

        config.playerTransform = bowler.transform;
        config.radius = 4f;
        config.moveSpeed = 5f;
        config.initialAngle = 90f;

        config.angularSpeed = -30f;

        config.offset = new Vector3(0f, 1.5f, 0f);
        config.positionOffset = new Vector3(0f, 2f, 0f);

        return config;
    }

    private RotateAroundConfig GetCameraConfigFollowBall()
    {
        RotateAroundConfig config = new RotateAroundConfig();

        config.playerTransform = ball.transform;
        config.radius = 4f;
        config.moveSpeed = 400f;
        config.initialAngle = 0f;

        config.angularSpeed = 90f;

        config.offset = new Vector3(0f, 0f, 0f);
        config.positionOffset = new Vector3(0f, 0.5f, 0f);

        return config;
    }

    /// <summary>
    /// While ballCollisionPlane is active, IsInteractionStarted reports true.
    /// </summary>
    private void InitInteraction()
    {
        startBatting.gameObject.SetActive(false);

        ballCollisionPlane.SetActive(true);
    }
    #endregion
    #endregion

    #region BOWLING_BEHAVIOURS

    #region BOWLING_INTERACTION_ROUTINE

    /// <summary>
    /// Same sequence as PlayBall, except that it reports through NotifyInvokerSpectator.
    /// </summary>
    IEnumerator SpectatorMatch()
    {
        SetAIBallData(new Minigame.BallData());

        ball.IsCritical = false;
        startBatting.gameObject.SetActive(false);
        pitchAngleArrow.gameObject.SetActive(false);
        fielderManager.ReadyFielders();

        umpire.SetTrigger(playBallHash);
        // A short pause after the umpire's trigger before the bowler's run-up starts.
        yield return new WaitForSeconds(0.1f);

        bowler.BowlingAnimation();
        audioController.PlayMinigameSounds(MinigameSounds.FOOTSTEP);

        MinigameUIController.uiController.WaitToDeactivateMinimap();

        // Finishes once the bowler's lookForInteractionStart coroutine completes, and only then
        // reports.
        yield return StartCoroutine(bowler.lookForInteractionStart());

        NotifyInvokerSpectator();
    }
    IEnumerator PlayBall()
    {
        SetAIBallData(new Minigame.BallData());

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

        NotifyInvoker();
    }


    /// <summary>
    /// The AI data, replaced by a middle-stump ball when configured, always sets the no-ball flag.
    /// On the player's turn online, the delivery comes from Firebase's stored data and is written
    /// back. On the player's turn in a bot match, the AI values are used without any Firebase
    /// writes. Otherwise an online match reads Firebase and a bot match uses ballDataForBot.
    /// </summary>
    private void SetAIBallData(Minigame.BallData ballData = default(Minigame.BallData))
    {
        FirebaseManager.Controller().GetChangedValue();
        aiBallData = bowlingAi.GetAiBowlingData(jataInput.bowler, numOfBallsBatted);

        if (phaseConfig.middleStampBall)
        {
            aiBallData = bowlingAi.GetAiBallDataMiddleStamp(jataInput.bowler, numOfBallsBatted);
        }

        if (isMyTurn)
        {
            if (!GameController.Controller().IsBotMatch)
            {
                nextBallData.ballSpeed = FirebaseManager.Controller().RetriveData.ballData.ballSpeed;
                Debug.Log("My Turn AI Ball Speed " + aiBallData.ballSpeed);
                Debug.Log("My Turn Ball Speed " + ballData.ballSpeed);
                nextBallData.ballSwing = FirebaseManager.Controller().RetriveData.ballData.ballSwing;
                Debug.Log("My Turn AI Swing " + aiBallData.ballSwing);
                Debug.Log("My Turn Swing " + ballData.ballSwing);
                nextBallData.dropPoint = FirebaseManager.Controller().RetriveData.ballData.dropPoint;
                Debug.Log("My Turn AI dropPint " + aiBallData.dropZone);
                Debug.Log("My Turn dropPint " + ballData.dropPoint);
                nextBallData.bowlerType = BowlerType.PACER;
                if (!GameController.Controller().IsBotMatch)
                {
                    FirebaseManager.Controller().UpdateBallData(nextBallData);
                    FirebaseManager.Controller().UpdateDataReceived();
                }
            }
            else
            {
                nextBallData.ballSpeed = aiBallData.ballSpeed;

                nextBallData.ballSwing = aiBallData.ballSwing;

                nextBallData.dropPoint = aiBallData.dropZone;
                nextBallData.bowlerType = BowlerType.PACER;
                if (!GameController.Controller().IsBotMatch)
                {
                    FirebaseManager.Controller().UpdateBallData(nextBallData);
                    FirebaseManager.Controller().UpdateDataReceived();
                }
            }
        }
        else
        {
            if (!GameController.Controller().IsBotMatch)
            {
                // Rounds the speed to two decimals: 12.3456 becomes 1234.56, then 1235, then
                // 12.35.
                nextBallData.ballSpeed = Mathf.Round(FirebaseManager.Controller().RetriveData.ballData.ballSpeed * 100.0f) / 100.0f;
                nextBallData.ballSwing = FirebaseManager.Controller().RetriveData.ballData.ballSwing;
                nextBallData.dropPoint = FirebaseManager.Controller().RetriveData.ballData.dropPoint;
                nextBallData.bowlerType = FirebaseManager.Controller().RetriveData.ballData.bowlerType;
            }
            else
            {
                nextBallData.ballSpeed = ballDataForBot.ballSpeed;
                nextBallData.ballSwing = ballDataForBot.ballSwing;
                nextBallData.dropPoint = ballDataForBot.dropPoint;
                nextBallData.bowlerType = ballDataForBot.bowlerType;
            } 
        }
        nextBallNoBall = aiBallData.isNoBall;
    }

    /// <summary>
    /// In bot matches the reported speed is fixed at 10 whatever the delivery data holds.
    /// </summary>
    public void NotifyInvoker()
    {
        BallDecisionPhaseOutput phaseOutput = new BallDecisionPhaseOutput();

        phaseOutput.ballData = nextBallData;
        phaseOutput.isNoBall = nextBallNoBall;
        if (GameController.Controller().IsBotMatch)
        {
            phaseOutput.ballData.ballSpeed = 10; 
        }
        invoker.BallDecisionDone(phaseOutput);
    }

    public void NotifyInvokerSpectator()
    {
        BallDecisionPhaseOutput phaseOutput = new BallDecisionPhaseOutput();

        phaseOutput.ballData = nextBallData;
        phaseOutput.isNoBall = nextBallNoBall;
        if (GameController.Controller().IsBotMatch)
        {
            phaseOutput.ballData.ballSpeed = 10;
        }
        invoker.BallDecisionDoneSpectate(phaseOutput);
    }

    /// <summary>
    /// True after InitInteraction enables the plane, and false again once PhaseOneBegin hides it.
    /// </summary>
    public bool IsInteractionStarted()
    {
        return ballCollisionPlane.activeInHierarchy;
    }

    #endregion


    #endregion
}
