/*
 * Runs the batting shot-decision phase, from the start of a delivery until a shot is handed back
 * to the parent BattingMinigame. StartInteraction resets the shared shotData to a leave, picks a
 * shot for an AI batter from random rolls or from data read through FirebaseManager, and starts a
 * coroutine that waits for the bowler before delivering the ball. For a human batter, Update polls
 * the mouse each frame. Press and drag move the sling along raycast hits, turn the arrow and
 * charge the batsman, and release turns sling distance plus the ball's timing state into power,
 * slog and angle. Tracking then ends on a miss, a pad hit or five seconds in CompletePhase2, which
 * hides the UI and calls NotifyInvoker once the ball is delivered. Three optional buttons play
 * fixed-angle shots through the same completion path.
 */
using AssemblyCSharp;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PhaseTwoTutorial : MonoBehaviour
{
    public bool aiBattingIsLeave;

    public Canvas myCanvas;

    public LayerMask targetLayer;

    public RectTransform loftedBtn;

    public RectTransform touchTrail;

    /// <summary>
    /// Animator parameter hashes, computed once and shared by every instance; isLofted is read in
    /// InitInteractionOutput and hidden is triggered on the special shot button.
    /// </summary>
    private static readonly int hidden = Animator.StringToHash("hidden");
    private static readonly int isLofted = Animator.StringToHash("isLofted");

    public bool isThreeButton;
    public Button leftButton;
    public Button rightButton;
    public Button middleButton;
    private GameObject buttonHolder;

    private BattingMinigame invoker;

    private Minigame.ShotData shotData;

    private CameraAnimationManager cameraController;

    private bool rotateDirectionArrow;

    private Striker batsman;
    /// <summary>
    /// Passed to ZoneController.SetBatsmanMoveRange at the start of each interaction.
    /// </summary>
    private float batsmanMoveRange = 2f;

    private Bowler bowler;

    private Ball ball;

    private bool trackBallTiming;

    private bool isInteractionDone;

    private ZoneController zoneController;

    private Minigame.ShotDecisionPhaseInput shotInput;

    private AIBatsmanTiming timingCalculator;

    private Animator loftBtnAnimator;

    private FielderManager fielderManager;

    private IAudioController audioController;

    private float elapsedTime = 0f;

    private Phase2Config config;

    private Phase2Config defaultPhase2Config;

    Vector3 arrowMaxScale = new Vector3(2f, 2f, 2f);
    Vector3 arrowDefaultScale = new Vector3(0.25f, 0.25f, 0.25f);
    float arrowScalingSpeed = 2f;
    bool changeArrow = true;
    bool sliderInLeftZone = true;

    float timeAfterTouchDown;

    /// <summary>
    /// Seconds Update waits after the last OnMouseDownTJ before it forces OnMouseUpTJ while the
    /// direction arrow flag is set.
    /// </summary>
    float swipeDurationLimit = 0.3f;

    /// <summary>
    /// Swipe length that gives full loftness in setPowerLoftness; longer swipes are capped here, so
    /// a 750-unit swipe counts the same as 500.
    /// </summary>
    float swipeLengthMax = 500f;
    float swipeValueMax = 1f;
    /// <summary>
    /// Timing bonus for a PERFECT hit; the other timing states get fixed fractions of it in
    /// GetAchievedTimingValue.
    /// </summary>
    float timingValueMax = 0.5f;

    Vector3 mouseStartPos = Vector3.zero;
    Vector3 mouseEndPos = Vector3.zero;

    float swipeLengthThisShot;

    public bool isSlingShot = false;
    public Camera slingShotCamera;
    public Transform sling;
    public Transform anchor;
    public Transform anchorBase;
    public LineRenderer leftGulti;
    public LineRenderer rightGulti;
    public Renderer leftGultiRenderer;
    public Renderer rightGultiRenderer;
    public ParticleSystem instructions;
    public Animator pullDownText;
    public GameObject slingFake;
    ParticleSystem slingParticle;
    Image slingImage;

    public RectTransform arrow;
    Image arrowImage;
    public Animator arrowAnimator;

    public Slider angleSlider;

    /// <summary>
    /// Reference direction for shot angles; it starts as the x axis, but every drag frame
    /// overwrites it with anchor minus anchorBase, so FindShotAngle then measures against that
    /// vector.
    /// </summary>
    Vector3 parallel = new Vector3(1f, 0f, 0f);

    /// <summary>
    /// Gates the check that starts the sling tutorial once the ball reaches PERFECT timing; it
    /// starts true.
    /// </summary>
    bool usingOnce = true;

    /// <summary>
    /// Screen position of the first frame of the current press, kept until release through gotPos,
    /// and compared with the release position in OnMouseUp.
    /// </summary>
    private Vector3 touchStart;
    private float timerCount;
    /// <summary>
    /// Arrow angle from the latest drag frame; FindSlingShotAngle copies it into shotData on
    /// release.
    /// </summary>
    private float globalShotAngle;

    /// <summary>
    /// When false, UserInteractionForSlingShot ignores the mouse; StartInteraction clears it on
    /// ball 0 and the tutorial check sets it again.
    /// </summary>
    private bool inputAvailable = true;
    public bool InputAvailable { get => inputAvailable; set => inputAvailable = value; }

    private float multiplier = 1f;

    public MinigameUIController minigameUIController;
    public MinigameTutorialController tutorial;

    /// <summary>
    /// Ensures touchStart and timerCount are captured only on the first frame of a press; OnMouseUp
    /// and RemoveSling reset it.
    /// </summary>
    private bool gotPos = false;
    private Vector3 swipeLength;

    void Awake()
    {
        // Needs the parent object to carry both BattingMinigame and FielderManager; results go
        // back through invoker.ShotDecisionDone.
        invoker = transform.parent.GetComponent<BattingMinigame>();
        fielderManager = transform.parent.GetComponent<FielderManager>();
        timingCalculator = new AIBatsmanTiming();
        loftBtnAnimator = loftedBtn.GetComponent<Animator>();
        audioController = AudioController.GetAudioController();
        defaultPhase2Config = new Phase2Config
        {
            clickEnabled = true,
            forceBoundary = false
        };
        // config must be set before Update can run, since Update reads config.clickEnabled on
        // every frame.
        SetDefaultPhaseConfig();
        // The object stays inactive, and so gets no Update calls, until a caller enables it; the
        // lines after this still run in this Awake.
        gameObject.SetActive(false);

        InitShotButtons();

        isSlingShot = false;
        // The sling's first child holds the particle effect that OnMouseDown starts and OnMouseUp
        // stops.
        slingParticle = sling.GetChild(0).GetComponent<ParticleSystem>();
        slingImage = sling.GetComponent<Image>();
        leftGultiRenderer = leftGulti.GetComponent<Renderer>();
        rightGultiRenderer = rightGulti.GetComponent<Renderer>();

        arrowImage = arrow.GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // Mouse input is polled only for a human batter and only while the current config allows
        // clicks; SetPhaseConfig can switch it off.
        if (config.clickEnabled && !shotInput.isAI)
        {
            UserInteractionForSlingShot();
        }

        // Set by OnMouseDownTJ. Because OnMouseDownTJ runs every frame while a press hits a
        // collider, timeAfterTouchDown is reset each such frame. This branch therefore completes
        // the shot 0.3 s after the last hit frame, unless release finishes it first.
        if (rotateDirectionArrow)
        {
            touchTrail.transform.position = GetTouchTrailPosition();
            timeAfterTouchDown += Time.deltaTime;

            if (timeAfterTouchDown > swipeDurationLimit)
            {
                OnMouseUpTJ();
            }
        }

        if (trackBallTiming)
        {
            // auto shot with batsman walking process
            // finish all shot automaticly when the ball is really being hitted
            if (shotInput.isAI && RunTimeData.instance.Ball.getCurrentTimingState() == shotData.timingState)
            {
                Minigame.ShotDecisionPhaseOutput output = new Minigame.ShotDecisionPhaseOutput();
                output.shotData = shotData;
                invoker.ShotDecisionDone(output);
            }
            else
            {
                CheckForPhase2End();
            }

        }
    }

    /// <summary>
    /// Entry point for each delivery. Input is disabled on ball 0, and for a human batter the sling
    /// is reset and its instructions are shown from ball 1 on.
    /// </summary>
    public void StartInteraction(Minigame.ShotDecisionPhaseInput shotInput)
    {
        if (GollyUIController.gollyUIController.Ball == 0) // Needed for 1st time for animation reset
        {
            inputAvailable = false;    // Input disabled
        }

        // the top buttons are used  when in training mode or 2nd innings mode.
        if (!shotInput.isAI)
        {

            // Both line renderers share endpoint index 1 with the sling, so each time the sling
            // moves, both lines are moved with it.
            Vector3 defaultSlingPos = new Vector3(-90, 3162f, -6.8f);
            sling.localPosition = defaultSlingPos;
            leftGulti.SetPosition(1, sling.localPosition);
            rightGulti.SetPosition(1, sling.localPosition);

            if (GollyUIController.gollyUIController.Ball != 0)
            {
                instructions.gameObject.SetActive(true);
                pullDownText.SetTrigger("show");
            }else
            {
                NoInstructionForSling();
            }
            
            instructions.Play();
            slingFake.SetActive(true);
            slingImage.enabled = true;
            leftGulti.GetComponent<Renderer>().enabled = true;
            rightGulti.GetComponent<Renderer>().enabled = true;
        }
        // Actors must be fetched before the bowler, batsman and zone controller are used below.
        GetActors();

        this.shotInput = shotInput;


        bowler.SetSpeedAndSpin(shotInput.ballData);

        isInteractionDone = false;
        trackBallTiming = false;
        // The loft button is shown only around InitInteractionOutput, which reads its isLofted
        // animator bool, and is hidden again after setup.
        loftedBtn.gameObject.SetActive(true);
        InitInteractionOutput();
        zoneController.SetBatsmanMoveRange(batsmanMoveRange);
        bowler.DecideBallForce(shotInput.isMyTurn, default);
        loftedBtn.gameObject.SetActive(false);


        elapsedTime = 0;

        // A spectated, non-bot match replays the shot stored in Firebase data. A bot match rolls
        // one with TryLuck unless aiBattingIsLeave is set, in which case the leave from
        // InitInteractionOutput stands.
        if (shotInput.isAI)
        {
            if (!GameController.Controller().IsBotMatch)
            {
                shotData = TryLuckSpectate();
            }
            else
            {
                if (!aiBattingIsLeave)
                {
                    shotData = TryLuck();
                }
                
            }

            batsman.DeactivatePadCollider();
            // Marking the interaction done makes any later OnMouseDownTJ call a no-op for this
            // delivery.
            isInteractionDone = true;
        }

        if (shotInput.isAI)
        {
            batsman.ChargeUp();
        }
        else
        {
            /* Hide SpecialShotButton at the begining of new batting session */
            minigameUIController.SpecialShotButton.gameObject.SetActive(false);
            minigameUIController.SpecialShotButton.GetComponent<Animator>().SetTrigger(hidden);
        }

        batsman.ChargeUpSpeed(1f);

        leftGultiRenderer.material.color = Color.yellow;
        rightGultiRenderer.material.color = Color.yellow;

        // Started last so that the shot data, actors and flags are all set before the ball can be
        // delivered.
        StartCoroutine(WaitForBallDelivery(shotInput.isMyTurn));
    }

    public void SetPhaseConfig(Phase2Config config)
    {
        this.config = config;
    }

    public void SetDefaultPhaseConfig()
    {
        this.config = defaultPhase2Config;
    }

    /// <summary>
    /// Random AI shot. maxPower is power × 2.25 capped at 100, and rnd is an int in [power,
    /// maxPower). For example, power 40 gives maxPower 90 and rnd 40..89.
    /// </summary>
    Minigame.ShotData TryLuck()
    {
        Minigame.ShotData shotData = new Minigame.ShotData();
        shotData.isLeave = false;

        // Range limits the AI's power roll; see the worked example above.
        float maxPower = shotInput.striker.power * 2.25f > 100 ? 100 : shotInput.striker.power * 2.25f;

        int rnd = UnityEngine.Random.Range(shotInput.striker.power, (int)maxPower);

        shotData.timingState = timingCalculator.GetTimingState(shotInput.striker.contact);
        if (shotData.timingState == BallTimingState.PERFECT)
        {
            Vector2 shotAngleRange = fielderManager.GetGapRegion();

            // Integer Random.Range excludes its upper bound, so the angle is 90..119.
            shotData.shotAngle = UnityEngine.Random.Range(90, 120);

            shotData.isSlog = true;
        }
        else
        {
            shotData.shotAngle = UnityEngine.Random.Range(90, 120);
        }

        // Only a roll of 9 out of 0..9 passes, a 10% chance of the weak side. With rnd 60,
        // powerMeter is 0.2 on that side and 0.8 otherwise.
        if (UnityEngine.Random.Range(0, 10) > 8)
        {
            shotData.powerMeter = (0.5f - (0.5f) * (rnd / 100.0f));
        }
        else
        {
            shotData.powerMeter = (0.5f + (0.5f) * (rnd / 100.0f));
        }

        if(shotData.timingState == BallTimingState.PERFECT)
        {
            // A PERFECT roll replaces the power with a value in 0.8..1.0.
            shotData.powerMeter = 0.8f + 0.2f * UnityEngine.Random.Range(0, 1f);
        }

        // Just for testing sling
        shotData.isSlog = true;

        return shotData;
    }

    /// <summary>
    /// Copies timing, angle, power and powerMeter from FirebaseManager's retrieved shot, so a
    /// spectator sees the same shot the other player made.
    /// </summary>
    Minigame.ShotData TryLuckSpectate()
    {
        Minigame.ShotData shotData = new Minigame.ShotData();
        shotData.isLeave = false;
        shotData.timingState = FirebaseManager.Controller().RetriveData.shotData.timingState;

        shotData.isSlog = true;

        shotData.timingState = FirebaseManager.Controller().RetriveData.shotData.timingState;
        shotData.shotAngle = FirebaseManager.Controller().RetriveData.shotData.shotAngle;
        shotData.shotPower = FirebaseManager.Controller().RetriveData.shotData.shotPower;
        shotData.powerMeter = FirebaseManager.Controller().RetriveData.shotData.powerMeter;

        return shotData;
    }


    IEnumerator WaitForBallDelivery(bool isMyTurn)
    {
        // DeliverBall, which turns on trackBallTiming, runs only after this nested coroutine
        // finishes.
        yield return StartCoroutine(bowler.lookForEnd()); // to wait for ball to come to the x position of striker
        ball.EnableTrailRenderer();
        DeliverBall(isMyTurn);
    }

    private void InitInteractionOutput()
    {
        // Default result is a MISS leave with zero angle and power, so if the player never
        // interacts, NotifyInvoker reports a leave. It also arms the sling for this delivery.
        shotData = new Minigame.ShotData();
        shotData.isLeave = true;
        shotData.isSlog = loftBtnAnimator.GetBool(isLofted);
        shotData.shotAngle = 0;
        shotData.powerMeter = 0;
        shotData.timingState = BallTimingState.MISS;
        isSlingShot = true;
    }

    /// <summary>
    /// Public interface for starting the ball deliver communicating with the game instance. 
    /// </summary>
    /// <param name="isMyTurn">special shot button checks if if the user in active or not</param>
    public void DeliverBall(bool isMyTurn)
    {
        PlayDeliverySound();
        bowler.DeliverBall(isMyTurn);
        // From here on, Update checks for an AI hit or for the end of phase 2.
        trackBallTiming = true;
    }

    private void PlayDeliverySound()
    {
        // Random.Range(0, 3) gives 0, 1 or 2.
        int rnd = UnityEngine.Random.Range(0, 3);
        if (rnd == 0)
        {
            audioController.PlayMinigameSounds(MinigameSounds.BALL1);
        }
        else if (rnd == 1)
        {
            audioController.PlayMinigameSounds(MinigameSounds.BALL1);

        }
        else if (rnd == 2)
        {
            audioController.PlayMinigameSounds(MinigameSounds.BALL1);

        }
        // Commentary plays after the ball sound on every delivery.
        audioController.PlaySituationalCommentary();
    }

    public void NotifyInvoker()
    {
        // A boundary-forcing config overrides whatever power was computed and reports full power.
        if (config.forceBoundary)
        {
            shotData.powerMeter = 1;
        }

        Minigame.ShotDecisionPhaseOutput output = new Minigame.ShotDecisionPhaseOutput();
        output.shotData = shotData;
        invoker.ShotDecisionDone(output);
    }


    private void UserInteractionForSlingShot()
    {
        if (usingOnce)
        {

            // Each frame the ball is at PERFECT timing, the sling tutorial starts and input is
            // enabled, which releases the ball-0 lock set in StartInteraction.
            if (ball.getCurrentTimingState() == BallTimingState.PERFECT)
            {
                tutorial.SlingTutorialStart();
                inputAvailable = true;
            }
        }

        if (inputAvailable)
        {
            if (Input.GetMouseButton(0))
            {
                // Both handlers run on every frame the button is held, not just the first; the
                // gotPos flag in OnMouseDown stops touchStart from being overwritten.
                OnMouseDown();
                OnMouseDrag();
            }

            if (Input.GetMouseButtonUp(0))
            {
                // Time scale is restored on release in case the tutorial changed it.
                Time.timeScale = 1f;
                OnMouseUp();
                tutorial.ResetTutorialPanel();
            }
        }
    }

    private void OnMouseDown()
    {
        // sling shot here
        if (isSlingShot)
        {
            if (!gotPos) 
            { 
                touchStart = Input.mousePosition;
                gotPos = true;
                timerCount = 0f;
            }
            
            instructions.gameObject.SetActive(false);
            pullDownText.SetTrigger("hidden");
            leftGulti.GetComponent<Renderer>().enabled = true;
            rightGulti.GetComponent<Renderer>().enabled = true;
            slingImage.enabled = true;
            arrowImage.enabled = true;
            slingFake.SetActive(false);
            slingParticle.gameObject.SetActive(true);
            slingParticle.Play();
            
            
            RaycastHit hit;
            Ray ray = slingShotCamera.ScreenPointToRay(Input.mousePosition);
            // The raycast uses the sling camera's physics colliders. A hit calls OnMouseDownTJ,
            // which arms the arrow flag that OnMouseUpSling needs on release.
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.collider != null)
                {
                    OnMouseDownTJ();
                }
            }
        }
    }

    private void OnMouseDrag()
    {
        if (isSlingShot)
        {
            audioController.PlaySlingSounds(MinigameSounds.SLINGPULL);
            batsman.ChargeUp();
            RaycastHit hit;
            Ray ray = slingShotCamera.ScreenPointToRay(Input.mousePosition);
            float debugDistance = 0;
            if (Physics.Raycast(ray, out hit))
            {
                arrowAnimator.enabled = false;
                Vector3 positionToMoveSling;
                if (hit.collider != null)
                {
                    positionToMoveSling = hit.point;
                    // Measured before the sling moves, so the colour below reflects the distance
                    // from the previous frame's position.
                    debugDistance = Vector3.Distance(anchor.position, sling.position);
                    // Both branches clamp the hit point's y to at most 3185 in the same way.
                    if(UnityEngine.Random.Range(0f, 1f) > 0.5f)
                    {
                        if(hit.point.y > 3185) // can't go more up with the circle, no need to set this in hardware
                        {
                            positionToMoveSling = new Vector3(hit.point.x, 3185, hit.point.z);
                        }
                        else
                        {
                            positionToMoveSling = new Vector3(hit.point.x, hit.point.y, hit.point.z);
                        }
                    }
                    else
                    {
                        if (hit.point.y > 3185) // can't go more up with the circle, no need to set this in hardware
                        {
                            positionToMoveSling = new Vector3(hit.point.x, 3185, hit.point.z);
                        }
                        else
                        {
                            positionToMoveSling = new Vector3(hit.point.x, hit.point.y, hit.point.z);
                        }
                    }
                    

                    sling.position = positionToMoveSling;
                    leftGulti.SetPosition(1, positionToMoveSling);
                    rightGulti.SetPosition(1, positionToMoveSling);

                    // Pull distance bands: under 20 is yellow, between 20 and 40 is green, and 40
                    // or more is red. Exactly 20 falls through to red because both inner checks
                    // are strict.
                    if (debugDistance < 20f)
                    {
                        leftGultiRenderer.material.color = Color.yellow;
                        rightGultiRenderer.material.color = Color.yellow;
                    }else if(debugDistance < 40f && debugDistance > 20f)
                    {
                        leftGultiRenderer.material.color = Color.green;
                        rightGultiRenderer.material.color = Color.green;
                    }
                    else
                    {
                        leftGultiRenderer.material.color = Color.red;
                        rightGultiRenderer.material.color = Color.red;
                    }
                }

                if (debugDistance < 40f)
                {
                    angleSlider.gameObject.SetActive(false);
                }

                // dist and distance use the sling's new position from this frame.
                Vector3 dist = anchor.position - sling.position;
                float distance = Vector3.Distance(anchor.position, sling.position);

                float rotationZ = 0f;
                float lastTimeRotationZ = 0f;
                parallel = anchor.position - anchorBase.position;
                // Vector3.Angle is unsigned, so rotationZ lies in 0..180 whether the pull is left
                // or right of the anchor axis.
                rotationZ = Vector3.Angle(parallel, dist);
                lastTimeRotationZ = rotationZ;
                arrow.localRotation = Quaternion.Euler(0f, 0f, rotationZ);
                // Counts only frames where the raycast hits; OnMouseUp compares it against 0.2 s.
                timerCount += Time.deltaTime;

                
                if (RunTimeData.instance.SpecialShotButtonPressed)
                {
                    batsman.ChargeUpSpeed(2f);
                    PlayThunderGodEffect();
                }
                else
                {
                    // Charge speed grows with pull length; a 32-unit pull gives 0.5. The special
                    // shot button replaces it with a fixed 2.
                    batsman.ChargeUpSpeed(distance / 64f);
                }
                

                globalShotAngle = rotationZ;
            }
        }
    }

    private void OnMouseUp()
    {
        if (isSlingShot)
        {
            audioController.PlaySlingSounds(MinigameSounds.SLINGRELEASE);
            // A release within 2 pixels of the press point, or after less than 0.2 s of dragging,
            // skips the batsman's charge; either check alone is enough.
            float clickWastedDistance = Vector3.Distance(touchStart, Input.mousePosition);
            if(clickWastedDistance < 2f)
            {
                batsman.ChargeSkip();
            }

            if(timerCount < 0.2f)
            {
                batsman.ChargeSkip();
            }

            tutorial.DisableHandAnimation();

            // This must run while the sling still sits at its released position, because the power
            // and angle are read from it.
            OnMouseUpSling();
            slingImage.enabled = false;
            arrowImage.enabled = false;
            
            arrowAnimator.enabled = false;
            angleSlider.gameObject.SetActive(false);

            slingFake.SetActive(false);
            // Clearing isSlingShot makes the press and drag handlers ignore input for the rest of
            // this delivery.
            isSlingShot = false;
            slingParticle.Stop();
            slingParticle.gameObject.SetActive(false);
            leftGulti.GetComponent<Renderer>().enabled = false;
            rightGulti.GetComponent<Renderer>().enabled = false;
            gotPos = false;
        }
    }

    private Vector3 GetTouchTrailPosition()
    {
        Vector2 canvasSpaceTouchPosition;

        // Converts the screen point into the canvas rect's local space through the canvas camera,
        // then back to world space, so the trail and swipe positions are world points.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas
            .worldCamera, out canvasSpaceTouchPosition);

        return myCanvas.transform.TransformPoint(canvasSpaceTouchPosition);
    }

    /// <summary>
    /// Polls user interaction and triggers callbacks accordingly.
    /// </summary>
    private void UserInteraction()
    {
        // Swipe-style polling: the press arms the arrow once, because rotateDirectionArrow blocks
        // repeats, and release ends the shot.
        if (Input.GetMouseButton(0) && !rotateDirectionArrow)
        {
            OnMouseDownTJ();
        }

        if (Input.GetMouseButtonUp(0))
        {
            OnMouseUpTJ();
        }
    }

    private void GetActors()
    {
        // Bowler, ball, camera and zone controller are cached after the first call. The batsman is
        // refetched each delivery after InitStrikerAndBowler.
        if (bowler == null)
        {
            bowler = RunTimeData.instance.Bowler;
            ball = RunTimeData.instance.Ball;
            cameraController = RunTimeData.instance.cameraAnimManager;
            zoneController = RunTimeData.instance.ZoneController;
        }
        RunTimeData.instance.InitStrikerAndBowler();
        batsman = RunTimeData.instance.Batsman;
    }

    private void CheckForPhase2End()
    {
        elapsedTime += Time.deltaTime;
        // elapsedTime is reset in StartInteraction, so the 5 s limit counts from that delivery's
        // start of tracking.
        if (ball.getCurrentTimingState() == BallTimingState.MISS || ball.hitOnPad || elapsedTime > 5f)
        {
            CompletePhase2();
        }
    }

    private void CompletePhase2()
    {
        if (!GameController.Controller().IsBotMatch)
        {
            // Shot data is stored for spectators only outside bot matches; TryLuckSpectate reads
            // it back on the other side.
            FirebaseManager.Controller().UpdateShotData(shotData);
        }
        


        // for sling shot tutorial, we need to remove from scene
        slingImage.enabled = false;
        slingFake.SetActive(false);

        // Clearing both flags stops Update from tracking or completing the shot again.
        buttonHolder.SetActive(false);
        rotateDirectionArrow = false;
        trackBallTiming = false;
        RunTimeData.instance.Ball.ShowBallShield(false);
        Time.timeScale = 1f;

        // The invoker is only notified after the ball is delivered; if it isn't yet, a coroutine
        // polls each end of frame until it is.
        if (ball.Delivered)
        {
            NotifyInvoker();
        }
        else
        {
            StartCoroutine(CheckForDelivery());
        }
    }

    IEnumerator CheckForDelivery()
    {
        while (!ball.Delivered)
        {
            yield return Waitings.END_OF_FRAME;
        }
        NotifyInvoker();
    }

    private void OnMouseDownTJ()
    {
        // Ignored once the shot is decided; otherwise it clears the leave flag and restarts the
        // swipe timer and start point.
        if (!isInteractionDone)
        {
            shotData.isLeave = false;
            EnableDirectionArrow();
            timeAfterTouchDown = 0;
            mouseStartPos = GetTouchTrailPosition();
        }
    }

    private void OnMouseUpTJ()
    {
        // Does nothing unless a press armed the arrow, so a release without a prior press has no
        // effect.
        if (rotateDirectionArrow == false)
            return;

        mouseEndPos = GetTouchTrailPosition();

        isInteractionDone = true;
        setPowerLoftness();
        FindShotAngle();

        // A MISS turns the pad collider on so the ball can hit the pads, which CheckForPhase2End
        // treats as an end condition.
        if (shotData.timingState == BallTimingState.MISS)
        {
            batsman.ActivatePadCollider();
        }
        else
        {
            batsman.DeactivatePadCollider();
        }

        CompletePhase2();
    }

    private void OnMouseUpSling()
    {
        // Needs a press whose raycast hit a collider; otherwise the release leaves shotData at its
        // leave default.
        if (rotateDirectionArrow == false)
            return;

        mouseEndPos = GetTouchTrailPosition();

        isInteractionDone = true;
        SetSlingLoftness();
        FindSlingShotAngle();

        CompletePhase2();
    }

    private void SetSlingLoftness()
    {
        shotData.timingState = ball.getCurrentTimingState();
        swipeLengthThisShot = GetSlingLength();

        // Power is distance/100 plus the timing bonus, capped at 1. A raw 50 becomes 60 in
        // GetSlingLength; with GOOD timing that gives 0.6 + 0.2 = 0.8, while PERFECT gives 1.1,
        // capped to 1.
        float loftnessAchieved = swipeValueMax * (swipeLengthThisShot / 100f);

        float timingAchieved = GetAchievedTimingValue(shotData.timingState);

        shotData.powerMeter = loftnessAchieved + timingAchieved;

        if(shotData.powerMeter > 1f)
        {
            shotData.powerMeter = 1;
        }

        Debug.Log("swipeValueRaw, swipeAchieved, timing And power: " + swipeLengthThisShot + "/" + loftnessAchieved + "/" + timingAchieved + "/" + shotData.powerMeter);
    }

    private float GetSlingLength()
    {
        float distance = Vector3.Distance(anchor.position, sling.transform.position);

        // Distances under 80 get +10, and the result is then cut by 5 if still under 25. A raw 12
        // becomes 22 and then 17, while a raw 20 becomes 30.
        if (distance < 80)
        {
            distance += 10;
        }
        if(distance < 25)
        {
            distance -= 5;
        }

        // With the adjustments above, any raw pull under 20 ends below 30 and is not a slog.
        if (distance < 30)
        {
            shotData.isSlog = false;
        }
        else
        {
            shotData.isSlog = true;
        }
             
        return distance;
    }

    private void FindSlingShotAngle()
    {
        Vector3 dist = anchor.position - sling.position;

        float shotAngle = 0f;
        // Uses the angle stored on the last drag frame rather than recomputing it from the final
        // sling position.
        shotAngle = globalShotAngle;
       
        Debug.Log("Shotangle: " + shotAngle);
        shotData.shotAngle = shotAngle;
    }

    #region three button shots
    void InitShotButtons()
    {
        leftButton.onClick.AddListener(() =>
        {
            // OnMouseDownTJ clears the leave flag and arms the arrow; the fixed angle set next is
            // kept, because PlayShotWithButton doesn't recompute it.
            OnMouseDownTJ(); // make boolean true
            shotData.shotAngle = 120f;
            PlayShotWithButton();

        });

        rightButton.onClick.AddListener(() => 
        {
            OnMouseDownTJ(); // make boolean true
            shotData.shotAngle = 60f;
            PlayShotWithButton();
        });
        middleButton.onClick.AddListener(() => 
        {
            OnMouseDownTJ();
            shotData.shotAngle = 90f;
            PlayShotWithButton();
        });
        // All three buttons are expected to share one parent, which CompletePhase2 hides.
        buttonHolder = leftButton.transform.parent.gameObject;

        buttonHolder.SetActive(false);
    }

    void PlayShotWithButton()
    {
        isInteractionDone = true;
        setPowerLoftness();
        if (shotData.timingState == BallTimingState.MISS)
        {
            batsman.ActivatePadCollider();
        }
        else
        {
            batsman.DeactivatePadCollider();
        }

        CompletePhase2();
    }
    #endregion

    private void FindShotAngle()
    {
        Vector3 dist = mouseEndPos - mouseStartPos;

        float rotationZ = 0f;

        // Swipes shorter than 2 units give angle 0; otherwise the unsigned angle between the swipe
        // and parallel, 0..180, is used.
        if (swipeLengthThisShot >= 2f)
        { // set length to see when they release on the straight line

            rotationZ = Vector3.Angle(parallel, dist);
        }

        shotData.shotAngle = rotationZ;
    }


    private void EnableDirectionArrow()
    {
        rotateDirectionArrow = true;
    }

    
    private void setPowerLoftness()
    {
        shotData.timingState = ball.getCurrentTimingState();
        swipeLengthThisShot = GetSwipeLength();

        // Power is the mean of loftness and timing. A 250-unit swipe with PERFECT timing gives
        // (0.5 + 0.5) / 2 = 0.5, so the maximum here is 0.75. In three-button mode the loftness is
        // fixed at 0.1.
        float loftnessAchieved = swipeValueMax * (Mathf.Min(swipeLengthThisShot, swipeLengthMax) / swipeLengthMax);
        if(isThreeButton)
        {
            loftnessAchieved = 0.1f; // 0.1 is for defending shot.
        }

        float timingAchieved = GetAchievedTimingValue(shotData.timingState);

        shotData.powerMeter = (loftnessAchieved + timingAchieved)/2;
    }

    private float GetAchievedTimingValue(BallTimingState ballTimingState)
    {
        float timingAchieved = 0f;

        // Bonuses are 0.5 for PERFECT, 0.2 for GOOD, 0.15 for EARLY and 0.05 for TOO_EARLY. MISS
        // and any other state get 0.
        if (ballTimingState == BallTimingState.PERFECT)
        {
            timingAchieved = timingValueMax;
        }
        else if (ballTimingState == BallTimingState.GOOD)
        {
            timingAchieved = timingValueMax * 0.4f;
        }
        else if (ballTimingState == BallTimingState.EARLY)
        {
            timingAchieved = timingValueMax * 0.3f;
        }
        else if (ballTimingState == BallTimingState.TOO_EARLY)
        {
            timingAchieved = timingValueMax * 0.1f;
        }
        else
        {
            timingAchieved = 0f;
        }
        return timingAchieved;
    }



    private float GetSwipeLength()
    {
        // Both branches set isSlog to true; the returned length comes from Utility.GetDistance on
        // the stored start and end points.
        swipeLength = mouseStartPos - mouseEndPos;
        if (swipeLength.x > 1 || swipeLength.y > 1)
        {
            shotData.isSlog = true;
        }
        else
        {
            shotData.isSlog = true;
        }
       
        return Utility.GetDistance(mouseStartPos, mouseEndPos);
    }

    /// <summary>
    /// Hides every sling visual and resets the press state without completing the phase or touching
    /// shotData.
    /// </summary>
    public void RemoveSling()
    {
        slingImage.enabled = false;
        arrowImage.enabled = false;
        
        arrowAnimator.enabled = false;
        angleSlider.gameObject.SetActive(false);
        isSlingShot = false;
        slingParticle.Stop();
        slingParticle.gameObject.SetActive(false);

        instructions.gameObject.SetActive(false);
        pullDownText.SetTrigger("hidden");
                                                
        leftGulti.GetComponent<Renderer>().enabled = false;
        rightGulti.GetComponent<Renderer>().enabled = false;
        gotPos = false;
    }

    private void  PlayThunderGodEffect()
    {
        // The lightning bolt is only switched on here; this code never switches it off.
        RunTimeData.instance.lightningBolt.gameObject.SetActive(true);
    }

    private void NoInstructionForSling()
    {
        // Hides the instructions and the pull-down text; StartInteraction uses it on ball 0.
        instructions.gameObject.SetActive(false);
        pullDownText.SetTrigger("hidden");
    }

}
