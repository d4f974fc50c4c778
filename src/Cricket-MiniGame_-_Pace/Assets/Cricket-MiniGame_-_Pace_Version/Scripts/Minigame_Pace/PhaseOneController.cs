/*
 * Runs the first phase of one delivery in a pace-bowling cricket minigame. StartPhaseOne stores
 * the input, runs a countdown coroutine, fetches the scene actors from RunTimeData and resets
 * them. It then branches into an AI delivery, a spectator delivery or a player bowling
 * interaction. The AI paths, and the bowling path started by NotifiedToStartBowling, end by
 * packing the chosen BallData and no-ball flag into a BallDecisionPhaseOutput for the
 * BattingMinigame on the parent object. Ball parameters come from BowlingAI, from
 * FirebaseManager's retrieved data, or from the BallData passed in, depending on whose turn it is
 * and whether the match is a bot match.
 */
using Minigame.dalrerio;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Minigame;
using Minigame.dalrerio.Ai;
using System.Collections;
using System.Collections.Generic;

public class PhaseOneController : MonoBehaviour
{
    #region ACTOR_COMPONENTS
    /// <summary>
    /// Scene actors cached by GetActors; bowler also marks that the one-time lookup has already
    /// happened.
    /// </summary>
    private Bowler bowler;
    private Striker batsman;
    private CameraAnimationManager cameraController;
    private Animator umpire;
    private FielderManager fielderManager;
    private BattingMinigame invoker;
    private Ball ball;
    private ZoneController zoneController;
    private IAudioController audioController;
    private BallDecisionPhaseInput jataInput;
    private BallData ballData;
    #endregion

    #region HASH_ID
    /// <summary>
    /// Parameter hashes are computed once so Animator calls skip a string lookup on every use.
    /// isLofted lives on the loft button's own Animator; reset and playBall are umpire triggers.
    /// </summary>
    private readonly int isLoftedHash = Animator.StringToHash("isLofted");
    private readonly int resetHash = Animator.StringToHash("reset");
    private readonly int playBallHash = Animator.StringToHash("playBall");
    #endregion

    #region ANIMATORS
    private Animator bowlerAnim;
    private Animator strikerAnim;
    #endregion

    #region UI_RELATED
    [Header("Buttons")]
    public Button startBatting;
    public Button loftedBtn;
    public Button changeFieldSetUp;

    private Image editFieldSetup;
    private Text editFieldSetupText;
    private Animator loftBtnAnimator;
    #endregion

    [Header("Bowling Interaction")]
    public RectTransform dropZone;
    public RectTransform pitchAngleArrow;
    public BowlingQualityMeter bowlingQualityMeter;
    public GameObject bowlingInteractionObj;
    public GameObject ballCollisionPlane;

    [Header("Misc")]
    public MinigameUIController minigameUi;
    public TestSim_GM testSimV2;
    /// <summary>
    /// Passed with the bowler to BowlingAI when AI ball data is picked; set to 0 in Awake.
    /// </summary>
    private int numOfBallsBatted;
    private IBowlingInteraction bowlingInteraction;
    private BowlingAI bowlingAi;
    private AIBowlingData aiBallData;
    private AdjustBowlingTiming adjustBowlingTimingMeter;
    /// <summary>
    /// Ball parameters and no-ball flag for the current delivery. They are filled by SetAIBallData
    /// or by the bowling interaction result, then sent on by NotifyInvoker or
    /// NotifyInvokerSpectator.
    /// </summary>
    private BallData nextBallData;
    private bool nextBallNoBall;
    private Phase1Config phaseConfig;//this phase config is for bowling and batting both
    private Phase1Config defaultPhase1Config;

    public Image countImage;
    public Sprite[] countDownSprite;

    /// <summary>
    /// Copied from jataInput.isMyturn in StartPhaseOne and can be overwritten by MyTurn. With AI
    /// input it picks PlayBall over SpectatorMatch and chooses the ball-data source in
    /// SetAIBallData.
    /// </summary>
    public bool isMyTurn = true;

    /// <summary>
    /// Incremented once per StartPhaseOne call.
    /// </summary>
    private int tempBallCount = 0;

    public NPCBehaviourController npc;
    /// <summary>
    /// Ball data handed in through StartPhaseOne; it becomes the delivery in bot matches when it is
    /// not the local player's turn.
    /// </summary>
    private BallData ballDataForBot;

    /// <summary>
    /// Children 0 and 4 of the field-setup button must carry an Image and a Text, and the parent
    /// transform must carry BattingMinigame, or these lookups fail. The default config (frame rate
    /// 40, loft button on, no middle-stump ball) stays active until SetPhaseConfig replaces it. The
    /// object hides itself at the end, so it must be activated before StartPhaseOne, because Unity
    /// cannot start coroutines on an inactive GameObject.
    /// </summary>
    private void Awake()
    {
        audioController = AudioController.GetAudioController();

        editFieldSetup = changeFieldSetUp.gameObject.transform.GetChild(0).GetComponent<Image>();
        editFieldSetupText = changeFieldSetUp.gameObject.transform.GetChild(4).GetComponent<Text>();
        startBatting.onClick.AddListener(() => { });
        loftBtnAnimator = loftedBtn.GetComponent<Animator>();
        loftedBtn.onClick.AddListener(()=>
        {
            LoftedButtonClicked();
        });
        invoker = this.transform.parent.GetComponent<BattingMinigame>();
        numOfBallsBatted = 0;
        bowlingInteraction = bowlingInteractionObj.GetComponent<IBowlingInteraction>();
        bowlingAi = new BowlingAI();
        adjustBowlingTimingMeter = new AdjustBowlingTiming();
        defaultPhase1Config = new Phase1Config();
        defaultPhase1Config.startFrameRate = 40;
        defaultPhase1Config.loftButtonActive =true;
        defaultPhase1Config.middleStampBall = false;
        SetDefaultPhaseConfig();
        ballDataForBot = new BallData();
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Applies the frame rate at once; PhaseOneBegin applies phaseConfig.startFrameRate again for
    /// each delivery.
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
    /// The Animator parameter itself holds the loft state, so each click flips it: false becomes
    /// true, and the next click makes it false again.
    /// </summary>
    private void LoftedButtonClicked()
    {
        bool isLofted = loftBtnAnimator.GetBool(isLoftedHash);
        loftBtnAnimator.SetBool(isLoftedHash, !isLofted);
    }

    /// <summary>
    /// Order matters here. jataInput must be set before StartBattingClicked, because the countdown
    /// coroutine reads it synchronously up to its first yield. Bowler and camera are used only
    /// after a yield, by which time GetActors below has run. StartBattingClicked forces 40 fps
    /// before PhaseOneBegin applies phaseConfig.startFrameRate, so the config value is the one in
    /// effect.
    /// </summary>
    public void StartPhaseOne(BallDecisionPhaseInput phase1Input, BallData ballData)
    {
        this.jataInput = phase1Input;
        ballDataForBot = ballData;
        StartBattingClicked();
        tempBallCount++;
        nextBallData = new BallData();
        GetActors();
        int randomInt = Random.Range(0, 2);
        isMyTurn = jataInput.isMyturn;
        RunTimeData.instance.ViewFloatingScore = true;
        audioController.PlayMinigameAmbience();
        PhaseOneBegin();
    }

    /// <summary>
    /// Reads jataInput.bowler, so it is valid only after StartPhaseOne has stored the input.
    /// </summary>
    public MeterConfig GetBowlingQualityMeterConfig()
    {
        BowlingMeterSpeed meterSpeed = adjustBowlingTimingMeter.GetBowlingMeterSpeedConfig(jataInput.bowler);
        BowlingMeterGreenZone greenZones = adjustBowlingTimingMeter.GetBowlingMeterGreenZones(jataInput.bowler);
        return new MeterConfig()
        {
            greenZones = greenZones,
            meterSpeeds = meterSpeed
        };
    }

    /// <summary>
    /// The striker is re-read on every call after InitStrikerAndBowler. The bowler, ball, fielders,
    /// camera, umpire and zones are fetched only while bowler is still null.
    /// </summary>
    private void GetActors()
    {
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

    /// <summary>
    /// Resets the actors for a new delivery: the ball goes back to the bowler's hand, the collision
    /// plane and drop zone are hidden, and the umpire is reset. With AI input the controls are set
    /// for batting (loft per config, field setup locked); otherwise they are set for bowling.
    /// </summary>
    private void PhaseOneBegin()
    {
        // Integer Random.Range excludes the upper bound, so number is 0–99 and the dust effect
        // plays on about half the deliveries.
        int number = Random.Range(0, 100);
        if(number < 50)
        {
            RunTimeData.instance.DustParticle.Play();
        }
        npc.StartNPCBahaviorRoutine();
        cameraController.ActivatePhaseOne(true);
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
        loftedBtn.gameObject.SetActive(phaseConfig.loftButtonActive);
        loftedBtn.interactable = phaseConfig.loftButtonActive;
        changeFieldSetUp.interactable = false;
        // The field-setup image and text are disabled along with the button, so it also looks
        // unavailable.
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

    private IEnumerator enableStartBattingButton()
    {
        yield return Waitings.WAIT_ONE;
    }

    public void StartBattingClicked()
    {
        StartCoroutine(StartBattingCoroutine());
    }

    /// <summary>
    /// Before its first yield this forces 40 fps and, outside bot matches, asks FirebaseManager for
    /// changed values. On the local player's turn it shows three countdown sprites, one per
    /// WAIT_ONE, so countDownSprite needs at least three entries; otherwise it waits WAIT_TWO.
    /// Afterwards the countdown panel is hidden and the delivery path is chosen: AI input leads to
    /// PlayBall or SpectatorMatch, player input to InitInteraction.
    /// </summary>
    IEnumerator StartBattingCoroutine()
    {
        startBatting.gameObject.SetActive(false);
        Application.targetFrameRate = 40;
        if(!GameController.Controller().IsBotMatch)
        {
            FirebaseManager.Controller().GetChangedValue();
        }
        if(jataInput.isMyturn)
        {
            startBatting.gameObject.SetActive(true);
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
        bowler.Initiate(BowlerType.PACER);
        if (jataInput.isAI)
        {
            if(!isMyTurn)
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
    /// Fixed outcome: bowled, no runs, not a wide.
    /// </summary>
    private PhaseThreeOutput GetSuperBallOutput()
    {
        return new PhaseThreeOutput()
        {
            isWideBall = false,
            wicketType = WicketType.BOWLED,
            runTaken = 0
        };
    }

    private ChangeFOVConfig GetFOVanimConfig()
    {
        return new ChangeFOVConfig()
        {
            targetTransform = bowler.transform,
            desiredFOV = 160.0f,
            changeSpeed = 90.0f,
            focusOffset = new Vector3(0f, 1.5f, 0f),
            posDirection = new Vector3(1.0f, 1.0f, 0f)
        };
    }

    /// <summary>
    /// Orbit preset centred on the bowler. It differs from the ball-follow preset below in target,
    /// speed, start angle and the sign of angularSpeed.
    /// </summary>
    private RotateAroundConfig GetCameraConfigSuperBall()
    {
        return new RotateAroundConfig()
        {
            playerTransform = bowler.transform,
            radius = 4f,
            moveSpeed = 5f,
            initialAngle = 90f,
            angularSpeed = -30f,
            offset = new Vector3(0f, 1.5f, 0f),
            positionOffset = new Vector3(0f, 2f, 0f)
        };
    }

    private RotateAroundConfig GetCameraConfigFollowBall()
    {
        return new RotateAroundConfig()
        {
            playerTransform = ball.transform,
            radius = 4f,
            moveSpeed = 400f,
            initialAngle = 0f,
            angularSpeed = 90f,
            offset = new Vector3(0f, 0f, 0f),
            positionOffset = new Vector3(0f, 0.5f, 0f)
        };
    }

    /// <summary>
    /// Public entry that runs the player bowling sequence; InitInteraction passes this controller
    /// to the bowling interaction.
    /// </summary>
    public void NotifiedToStartBowling()
    {
        StartCoroutine(StartBowling());
    }

    /// <summary>
    /// Enabling ballCollisionPlane here is also what IsInteractionStarted reports.
    /// </summary>
    private void InitInteraction()
    {
        startBatting.gameObject.SetActive(false);
        ballCollisionPlane.SetActive(true);
        bowlingInteraction.StartInteraction(this, jataInput.bowler);
    }

    /// <summary>
    /// Same sequence as PlayBall, but it reports through NotifyInvokerSpectator. yield return
    /// StartCoroutine waits for the bowler's lookForInteractionStart coroutine to finish, so the
    /// decision is sent only at that point of the run-up.
    /// </summary>
    IEnumerator SpectatorMatch()
    {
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

    /// <summary>
    /// The camera's phase-one mode gets true only for a spinner. The interaction is finalized once
    /// the swipe-start wait ends. Its result and no-ball flag are read only after the later
    /// interaction-start wait.
    /// </summary>
    IEnumerator StartBowling()
    {
        cameraController.ActivatePhaseOne(jataInput.bowler.bowlerType == BowlerType.SPINNER);
        fielderManager.ReadyFielders();
        cameraController.PlayBall();
        umpire.SetTrigger(playBallHash);
        minigameUi.DeactivateMinimap();
        yield return Waitings.WAIT_ONE;
        bowler.BowlingAnimation();
        yield return StartCoroutine(bowler.lookForBowlingSwipeStart());
        bowlingInteraction.FinalizeInteraction();
        yield return StartCoroutine(bowler.lookForBowlingInteractionStart());
        nextBallData = bowlingInteraction.GetInteractionResult();
        nextBallNoBall = bowlingInteraction.isNoBall();
        NotifyInvoker();
    }

    IEnumerator PlayBall()
    {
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
        NotifyInvoker();
    }

    /// <summary>
    /// A default parameter written as new BallData() is legal only for a value type, so BallData is
    /// a struct and the assignments here copy values. AI data is always computed, and the
    /// middle-stump variant replaces it when the config asks. On the player's turn, online matches
    /// take speed, swing and drop point from FirebaseManager's retrieved data and publish them
    /// back. Bot matches take them from the AI instead. The bowler type is set to PACER in both
    /// cases.
    /// </summary>
    private void SetAIBallData(BallData ballData=new BallData())
    {
        FirebaseManager.Controller().GetChangedValue();
        aiBallData = bowlingAi.GetAiBowlingData(jataInput.bowler, numOfBallsBatted);
        if(phaseConfig.middleStampBall)
        {
            aiBallData = bowlingAi.GetAiBallDataMiddleStamp(jataInput.bowler, numOfBallsBatted);
        }
        if (isMyTurn==true)
        {
            if(!GameController.Controller().IsBotMatch)
            {
                nextBallData.ballSpeed = FirebaseManager.Controller().RetriveData.ballData.ballSpeed;
                nextBallData.ballSwing = FirebaseManager.Controller().RetriveData.ballData.ballSwing;
                nextBallData.dropPoint = FirebaseManager.Controller().RetriveData.ballData.dropPoint;
                nextBallData.bowlerType = BowlerType.PACER;
                if (!GameController.Controller().IsBotMatch)
                {
                    FirebaseManager.Controller().UpdateBallData(nextBallData);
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
            // Not the player's turn: online matches copy the retrieved data including bowler type,
            // and bot matches use the BallData given to StartPhaseOne.
            if (!GameController.Controller().IsBotMatch)
            {
                // Rounds speed to two decimals: 38.456 × 100 = 3845.6, which rounds to 3846, and
                // dividing by 100 gives 38.46.
                nextBallData.ballSpeed = Mathf.Round(FirebaseManager.Controller().RetriveData.ballData.ballSpeed * 100) / 100;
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
        // The no-ball flag comes from the AI data in every branch, even when speed, swing and drop
        // point came from elsewhere.
        nextBallNoBall = aiBallData.isNoBall;
    }

    /// <summary>
    /// In bot matches the speed is set to 10 on the output only; because BallData is a struct,
    /// nextBallData keeps its own value.
    /// </summary>
    public void NotifyInvoker()
    {
        BallDecisionPhaseOutput ballDecisionOutput = new BallDecisionPhaseOutput();
        ballDecisionOutput.ballData = nextBallData;
        ballDecisionOutput.isNoBall = nextBallNoBall;
        if(GameController.Controller().IsBotMatch)
        {
            ballDecisionOutput.ballData.ballSpeed = 10;
        }
        invoker.BallDecisionDone(ballDecisionOutput);
    }

    /// <summary>
    /// Mirrors NotifyInvoker but calls BallDecisionDoneSpectate, the spectator path's counterpart.
    /// </summary>
    public void NotifyInvokerSpectator()
    {
        BallDecisionPhaseOutput ballDecisionOutput = new BallDecisionPhaseOutput();
        ballDecisionOutput.ballData = nextBallData;
        ballDecisionOutput.isNoBall = nextBallNoBall;
        if (GameController.Controller().IsBotMatch)
        {
            ballDecisionOutput.ballData.ballSpeed = 10;
        }
        invoker.BallDecisionDoneSpectate(ballDecisionOutput);
    }

    /// <summary>
    /// True once InitInteraction has enabled the collision plane and until PhaseOneBegin hides it;
    /// activeInHierarchy is also false whenever a parent object is inactive.
    /// </summary>
    public bool IsInteractionStarted()
    {
        return ballCollisionPlane.activeInHierarchy;
    }
}
