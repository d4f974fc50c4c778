/*
 * Runs the shot-decision step of a batting minigame. StartInteraction fetches the actors and
 * builds the shot: for an AI turn it is rolled by TryLuck or read from the opponent's received
 * data, and for a human turn a slingshot control is shown. A coroutine waits for the bowler, then
 * releases the ball and turns on timing tracking. Each frame, Update sends held-mouse input to the
 * sling handlers, and on release the pull length, ball timing and arrow angle fill ShotData.
 * CompletePhase2 sends that ShotData through NotifyInvoker to the parent BattingMinigame once the
 * ball is delivered. Shared flags (isSlingShot, rotateDirectionArrow, trackBallTiming,
 * isInteractionDone) decide which handlers may act.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Minigame;

/// <summary>
/// This is the Shot Decision Phase controller which is a sub-class of the core Minigame Logic
/// Gets the Player Input, AI Data/Input
/// Generates the Shot Decision Phase Output which will be given to the Minigame Logic
/// </summary>
public class PhaseTwoController : MonoBehaviour
{
    // input
    public bool aiBattingIsLeave = false;

    /// <summary>
    /// Canvas whose RectTransform and world camera GetTouchTrailPosition uses to turn the mouse
    /// position into a world point.
    /// </summary>
    public Canvas myCanvas;
    public LayerMask targetLayer;
    public RectTransform loftedBtn;
    public RectTransform touchTrail;
    /// <summary>
    /// When set, setPowerLoftness uses a flat 0.1 as the swipe share of power instead of the
    /// measured swipe.
    /// </summary>
    public bool isThreeButton;
    public Button leftButton;
    public Button rightButton;
    public Button middleButton;

    /// <summary>
    /// Parent of the left button, used as the holder of the shot buttons; hidden in InitShotButtons
    /// and again by CompletePhase2.
    /// </summary>
    private GameObject buttonHolder;
    //control variables
    private BattingMinigame invoker;
    //output
    private ShotData shotData;
    private CameraAnimationManager cameraController;
    //global variables
    private bool rotateDirectionArrow = false;
    /// <summary>
    /// Passed to the zone controller on every StartInteraction and not changed here.
    /// </summary>
    private float batsmanMoveRange = 2f;
    private Striker batsman;
    private Bowler bowler;
    private Ball ball;
    /// <summary>
    /// Set by DeliverBall once the ball is released and cleared by CompletePhase2; while true,
    /// Update checks every frame whether the phase should end.
    /// </summary>
    private bool trackBallTiming;
    /// <summary>
    /// Makes OnMouseDownTJ ignore taps once a shot is chosen; AI turns set it true straight away.
    /// </summary>
    private bool isInteractionDone;
    private ZoneController zoneController;
    private ShotDecisionPhaseInput shotInput;
    private AIBatsmanTiming timingCalculator;
    private Animator loftBtnAnimator;
    private FielderManager fielderManager;
    private IAudioController audioController;
    /// <summary>
    /// Seconds summed only while CheckForPhase2End runs, reset by StartInteraction; passing 5 ends
    /// the phase.
    /// </summary>
    private float elapsedTime = 0;

    // config
    private Phase2Config config;
    private Phase2Config defaultPhase2Config;

    /// <summary>
    /// Time since OnMouseDownTJ while the direction arrow is active; once it passes
    /// swipeDurationLimit, Update calls OnMouseUpTJ itself.
    /// </summary>
    private float timeAfterTouchDown = 0;
    private static readonly int hidden = Animator.StringToHash("hidden");
    private Vector3 touchStart;
    /// <summary>
    /// Drag time summed by OnMouseDrag since the first press; OnMouseUp calls ChargeSkip on a
    /// release under 0.2 seconds.
    /// </summary>
    private float timerCount;
    private float swipeLengthThisShot;
    /// <summary>
    /// Gates every sling handler: InitInteractionOutput sets it for each ball and OnMouseUp or
    /// RemoveSling clear it, so a second release in the same ball does nothing.
    /// </summary>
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
    private ParticleSystem slingParticle;
    private UnityEngine.UI.Image slingImage;
    public RectTransform arrow;
    private UnityEngine.UI.Image arrowImage;
    public Animator arrowAnimator;
    public UnityEngine.UI.Slider angleSlider;
    private static readonly int isLofted = Animator.StringToHash("isLofted");
    private Vector3 arrowMaxScale = new Vector3(2f, 2f, 2f);
    private Vector3 arrowDefaultScale = new Vector3(0.25f, 0.25f, 0.25f);
    private float arrowScalingSpeed = 2f;
    private Vector3 mouseStartPos = Vector3.zero;
    private Vector3 mouseEndPos = Vector3.zero;
    private float swipeDurationLimit = 0.3f;
    /// <summary>
    /// Swipe length at which the swipe share in setPowerLoftness stops growing; longer swipes give
    /// the same swipeValueMax.
    /// </summary>
    private float swipeLengthMax = 500f;
    private float swipeValueMax = 1f;
    /// <summary>
    /// Largest timing share of power; GetAchievedTimingValue scales it by 1, 0.4, 0.3 or 0.1 for
    /// PERFECT, GOOD, EARLY and TOO_EARLY.
    /// </summary>
    private float timingValueMax = 0.50f;
    /// <summary>
    /// Reference direction for shot angles; starts as the x axis, and OnMouseDrag replaces it with
    /// the anchorBase-to-anchor direction.
    /// </summary>
    private Vector3 parallel = new Vector3(1, 0, 0);
    private bool changeArrow = true;
    private Vector3 swipeLength;
    private bool sliderInLeftZone = true;
    private float multiplier = 1;
    /// <summary>
    /// Last angle worked out in OnMouseDrag, read by FindSlingShotAngle as the shot angle on
    /// release.
    /// </summary>
    private float globalShotAngle;
    public MinigameUIController minigameUIController;
    /// <summary>
    /// Keeps touchStart at the first frame of a press, since OnMouseDown runs on every held frame;
    /// OnMouseUp and RemoveSling reset it.
    /// </summary>
    private bool gotPos = false;

    private void Awake()
    {
        // The parent must carry both BattingMinigame and FielderManager; shot results go back
        // through invoker.
        this.invoker = this.transform.parent.GetComponent<BattingMinigame>();
        this.fielderManager = this.transform.parent.GetComponent<FielderManager>();

        this.timingCalculator = new AIBatsmanTiming();
        this.loftBtnAnimator = this.loftedBtn.GetComponent<Animator>();
        this.audioController = AudioController.GetAudioController();

        // The default config allows clicks and does not force boundaries; SetDefaultPhaseConfig
        // restores it after SetPhaseConfig has swapped another one in.
        defaultPhase2Config = new Phase2Config();
        defaultPhase2Config.clickEnabled = true;
        defaultPhase2Config.forceBoundary = false;

        SetDefaultPhaseConfig();

        // Update does not run while the object is inactive, which matters because it reads
        // shotInput, and shotInput is only set by StartInteraction.
        this.gameObject.SetActive(false);
        InitShotButtons();
        isSlingShot = false;
        // The sling's first child must hold the particle system that plays while dragging.
        slingParticle = sling.GetChild(0).GetComponent<ParticleSystem>();
        slingImage = sling.GetComponent<Image>();
        leftGultiRenderer = leftGulti.GetComponent<Renderer>();
        rightGultiRenderer = rightGulti.GetComponent<Renderer>();
        arrowImage = arrow.GetComponent<Image>();
    }
    /// <summary>
    /// Starts the Shot Decision Phase
    /// </summary>
    /// <param name="shotInput">The inputs required for generating output for the Shot Decision Phase</param>
    public void StartInteraction(ShotDecisionPhaseInput shotInput)
    {
        // Human turn: puts the sling back at its rest point, moves the second point of both Gulti
        // lines onto it, and shows the pull-down hints.
        if (!shotInput.isAI)
        {
            Vector3 pos = new Vector3(-90f, 3162f, -6.8f);
            sling.localPosition = pos;
            leftGulti.SetPosition(1, sling.localPosition);
            rightGulti.SetPosition(1, sling.localPosition);
            instructions.gameObject.SetActive(true);
            instructions.Play();
            pullDownText.SetTrigger("show");
            slingFake.SetActive(true);
            slingImage.enabled = true;
            leftGulti.enabled = true;
            rightGulti.enabled = true;
        }
        // Actors must be fetched before bowler and batsman are used below.
        GetActors();
        this.shotInput = shotInput;
        bowler.SetSpeedAndSpin(shotInput.ballData);
        isInteractionDone = false;
        trackBallTiming = false;

        // The loft button is active only around InitInteractionOutput, which reads its animator's
        // isLofted bool, and is hidden again a few lines later.
        loftedBtn.gameObject.SetActive(true);
        // Resets shotData to a leave with MISS timing, so a phase that ends with no input reports
        // a leave.
        InitInteractionOutput();
        zoneController.SetBatsmanMoveRange(batsmanMoveRange);

        bowler.DecideBallForce(shotInput.isMyTurn);

        loftedBtn.gameObject.SetActive(false);
        elapsedTime = 0;

        // AI turn: outside bot matches the shot comes from the opponent's received data; in bot
        // matches TryLuck rolls it unless aiBattingIsLeave keeps the default leave. After this, no
        // input is accepted.
        if (shotInput.isAI)
        {
            if (!GameController.Controller().IsBotMatch)
            {
                shotData = TryLuckSpectate();
            }
            else if (!(aiBattingIsLeave))
            {
                shotData = TryLuck();
            }
            batsman.DeactivatePadCollider();
            isInteractionDone = true;
        }

        if (shotInput.isAI)
        {
            // When the opponent uses the super stack, charge-up speed doubles and the lightning
            // effect shows.
            if(FirebaseManager.Controller().IsOpponentUseSuperStack()){
            batsman.ChargeUpSpeed(2);
                PlayThunderGodEffect();
            }else{
                batsman.ChargeUpSpeed(1);
            }
            batsman.ChargeUp();
        }else{
            // Human turn: hides the chat panel and the special shot button while the ball is in
            // play.
            ChaterAppController.chaterAppController.DeactivatePanel();
            minigameUIController.SpecialShotButton.gameObject.SetActive(false);
            minigameUIController.SpecialShotButton.GetComponent<Animator>().SetTrigger("hidden");
        }
        // Both Gulti lines start yellow, the colour OnMouseDrag uses for short pulls.
        leftGultiRenderer.material.color = Color.yellow;
        rightGultiRenderer.material.color = Color.yellow;
        // The ball release waits for the bowler's coroutine in WaitForBallDelivery.
        StartCoroutine(WaitForBallDelivery(shotInput.isMyTurn));
    }

    /// <summary>
    /// Sets the Phase configuration for the shot decision phase
    /// </summary>
    /// <param name="config">The configuration data for the shot decision phase</param>
    public void SetPhaseConfig(Phase2Config config)
    {
        this.config = config;
    }

    /// <summary>
    /// Sets the phase configuration to default one
    /// </summary>
    public void SetDefaultPhaseConfig()
    {
        config = defaultPhase2Config;
    }

    /// <summary>
    /// Generates a Random Shot with Random Timing, just for AI
    /// </summary>
    /// <returns>Returns the Shot Output made by AI</returns>
    private ShotData TryLuck()
    {
        ShotData shotData = new ShotData();
        shotData.isLeave = false;

        // Upper bound of the luck roll is power × 2.25, capped at 100. Example: power 40 gives 90,
        // so luckStat is an integer from 40 to 89, because the integer Random.Range excludes its
        // max.
        float achievedPower = (shotInput.striker.power * 2.25f) > 100f ? 100f : shotInput.striker.power * 2.25f;
        int luckStat = UnityEngine.Random.Range(shotInput.striker.power, (int)achievedPower);

        // Timing comes from the striker's contact stat through AIBatsmanTiming.
        shotData.timingState = timingCalculator.GetTimingState(shotInput.striker.contact);
        if (shotData.timingState == BallTimingState.PERFECT)
        {
            Vector2 region = fielderManager.GetGapRegion();
            // Both branches pick an integer angle from 90 to 119.
            shotData.shotAngle = UnityEngine.Random.Range(90, 120);
            shotData.isSlog = true;
        }
        else
        {
            shotData.shotAngle = UnityEngine.Random.Range(90, 120);
        }

        // Random.Range(0, 10) > 8 holds only for 9, one chance in ten, which gives power below
        // 0.5; otherwise power is above 0.5. Example: luckStat 60 gives 0.2 or 0.8.
        if (UnityEngine.Random.Range(0, 10) > 8)
        {
            shotData.powerMeter = 0.50f - 0.50f * (luckStat / 100f);
        }
        else
        {
            shotData.powerMeter = 0.50f + 0.50f * (luckStat / 100f);
        }

        // PERFECT timing overrides the roll with power between 0.8 and 1.
        if (shotData.timingState == BallTimingState.PERFECT)
        {
            shotData.powerMeter = 0.80f + 0.20f * UnityEngine.Random.Range(0f, 1f);
        }
        shotData.isSlog = true;
        return shotData;
    }

    /// <summary>
    /// AI batting intialised by FirebaseManger 
    /// </summary>
    /// <returns></returns>
    private ShotData TryLuckSpectate()
    {
        // Starts the coroutine that slows time while offline; this method does not wait for it and
        // reads the stored data straight away.
        StartCoroutine(WaitingForShotData());
        ShotData shotData = new ShotData();
        shotData.isLeave = false;
        shotData.timingState = BallTimingState.EARLY;
        shotData.isSlog = true;
        shotData.timingState = BallTimingState.EARLY;
        shotData.shotAngle = 90f;
        shotData.shotPower = 10f;
        shotData.powerMeter = 10f;

        // Timing, angle, shot power and power meter are taken from the received shot data; isLeave
        // stays false and isSlog stays true.
        shotData.timingState = FirebaseManager.Controller().RetriveData.shotData.timingState; //Ai batting received
        shotData.isSlog = true;
        shotData.timingState = FirebaseManager.Controller().RetriveData.shotData.timingState;
        shotData.shotAngle = FirebaseManager.Controller().RetriveData.shotData.shotAngle;
        shotData.shotPower = FirebaseManager.Controller().RetriveData.shotData.shotPower;

        shotData.powerMeter = FirebaseManager.Controller().RetriveData.shotData.powerMeter;
        return shotData;
    }
    /// <summary>
    /// This co-routine is used to pause the timescale if there is no internet connectivity,to avoid the AI batting speed issues.
    /// </summary>
    IEnumerator WaitingForShotData()
    {
        // Starts the network check, then keeps time at one tenth speed every frame until a
        // connection is reported, after which normal speed returns.
        InternetNetwork.Controller().ContinousCheckForInternet();
        while (!InternetNetwork.Controller().IsInternetAvailable())
        {
            Time.timeScale = 0.1f;
            yield return null;
        }
        Time.timeScale = 1;
        yield return Waitings.END_OF_FRAME;
    }
    /// <summary>
    /// Starts the Shot Decision Phase Interaction only after the ball has been delivered
    /// </summary>
    /// <param name="isMyTurn">True if the Player is Player 1</param>
    /// <returns>Delay</returns>
    IEnumerator WaitForBallDelivery(bool isMyTurn)
    {
        // Waits for the bowler's lookForEnd coroutine to finish before showing the ball trail and
        // releasing the ball.
        yield return StartCoroutine(bowler.lookForEnd());
        ball.EnableTrailRenderer();
        DeliverBall(isMyTurn);
    }

    private void InitInteractionOutput()
    {
        this.shotData = new ShotData();
        this.shotData.isLeave = true;
        this.shotData.isSlog = loftBtnAnimator.GetBool(isLofted);
        this.shotData.shotAngle = 0f;
        this.shotData.powerMeter = 0f;
        this.shotData.timingState = BallTimingState.MISS;
        // Re-arms the sling for this ball.
        this.isSlingShot = true;
    }

    /// <summary>
    /// Delvier the Ball to the discretion of the bowler
    /// </summary>
    /// <param name="isMyTurn">True if the Player is Player 1</param>
    public void DeliverBall(bool isMyTurn)
    {
        PlayDeliverySound();
        bowler.DeliverBall(isMyTurn);
        // From here on, Update checks timing and end conditions every frame.
        this.trackBallTiming = true;
    }

    private void PlayDeliverySound(){
        int value = UnityEngine.Random.Range(0, 3);

        if (value == 0)
        {
            audioController.PlayMinigameSounds(MinigameSounds.BALL1);
        }
        else if (value == 1)
        {
            audioController.PlayMinigameSounds(MinigameSounds.BALL1);
        }
        else if (value == 2)
        {
            audioController.PlayMinigameSounds(MinigameSounds.BALL1);
        }
        audioController.PlaySituationalCommentary();
    }

    /// <summary>
    /// Notifies the Minigame Logic that ShotDecisionPhaseOutput has been generated
    /// </summary>
    public void NotifyInvoker()
    {
        //In nets force a boundary !!
        if (config.forceBoundary)
        {
            // A forced boundary from the config sets power to its maximum before the result is
            // wrapped and sent to the BattingMinigame.
            shotData.powerMeter = 1f;
        }

        Minigame.ShotDecisionPhaseOutput shotOutput = new Minigame.ShotDecisionPhaseOutput();
        shotOutput.shotData = shotData;

        invoker.ShotDecisionDone(shotOutput);
    }

    void Update()
    {
        // Human input is read only when the config allows clicks.
        if (config.clickEnabled && !shotInput.isAI)
        {
           UserInteractionForSlingShot();
            
        }

        // While the direction arrow is active, the trail follows the pointer, and a press held
        // past swipeDurationLimit is released automatically.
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
            // An AI shot is handed on in a frame where the ball's timing state equals the one the
            // AI picked; other frames go through the normal end checks, which can also end an AI
            // phase on a miss, pad hit or timeout.
            if (shotInput.isAI && RunTimeData.instance.Ball.getCurrentTimingState() == shotData.timingState)
            {
                Minigame.ShotDecisionPhaseOutput shotOutput = new Minigame.ShotDecisionPhaseOutput();
                shotOutput.shotData = shotData;
                invoker.ShotDecisionDone(shotOutput);
            }
            else
            {
                CheckForPhase2End();
            }
        }
    }
    private void UserInteractionForSlingShot(){
        // While the button is held, the press and drag handlers both run every frame; the release
        // frame runs OnMouseUp.
        if(Input.GetMouseButton(0))
            {
                OnMouseDown();
                OnMouseDrag();
            }
            if(Input.GetMouseButtonUp(0))
            {
                OnMouseUp();
            }
    }

    private void OnMouseDown()
    {
        if (isSlingShot)
        {
            if (!gotPos)
            {
                touchStart = Input.mousePosition;
                gotPos = true;
                timerCount = 0;
            }
            instructions.gameObject.SetActive(false);
            pullDownText.SetTrigger("hidden");

            leftGulti.enabled = true;
            rightGulti.enabled = true;

            slingImage.enabled = true;
            arrowImage.enabled = true;

            slingFake.SetActive(false);

            slingParticle.gameObject.SetActive(true);
            slingParticle.Play();

            // Get reference to touch down collider
            RaycastHit hit;
            // If a ray from the sling camera hits any collider, OnMouseDownTJ records the start
            // point and sets rotateDirectionArrow, which OnMouseUpSling needs before a release
            // counts.
            Ray ray = slingShotCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit) && hit.collider != null)
            {
                OnMouseDownTJ();
            }
        }
    }
    /// <summary>
    /// Calling when mousedrag event invoked
    /// To redefine the sling based on user input
    /// </summary>
    private void OnMouseDrag()
    {
        if (isSlingShot)
        {
            // Runs on every held frame, so the pull sound and charge-up repeat each frame.
            audioController.PlaySlingSounds(MinigameSounds.SLINGPULL);
            batsman.ChargeUp();
            RaycastHit hit;
            
            Ray ray = slingShotCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit))
            {
                float distance = 0;
                arrowAnimator.enabled = false;
                if (hit.collider != null)
                {
                    Vector3 pos = hit.point;
                    // Distance is measured before the sling moves, so the colour and slider follow
                    // the previous frame's pull; it stays 0 when no collider is hit.
                    distance = Vector3.Distance(anchor.position, sling.position);

                    // Both random branches cap the hit point's y at 3185 and keep x and z.
                    if (Random.Range(0f, 1f) > 0.5f)
                    {
                        if (hit.point.y > 3185)
                        {
                            pos = new Vector3(hit.point.x, 3185, hit.point.z);
                        }
                        else
                        {
                            pos = new Vector3(hit.point.x, hit.point.y, hit.point.z);
                        }
                    }
                    else
                    {
                        if (hit.point.y > 3185)
                        {
                            pos = new Vector3(hit.point.x, 3185, hit.point.z);
                        }
                        else
                        {
                            pos = new Vector3(hit.point.x, hit.point.y, hit.point.z);
                        }
                    }

                    sling.position = pos;
                    leftGulti.SetPosition(1, pos);
                    rightGulti.SetPosition(1, pos);
                    // Pull colours: under 20 is yellow, between 20 and 45 is green, anything else
                    // is red.
                    if (distance < 20f)
                    {
                        leftGultiRenderer.material.color = Color.yellow;
                        rightGultiRenderer.material.color = Color.yellow;
                    }
                    else if (distance < 45f && distance > 20f)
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
                // The slider is hidden for pulls under 45 and shown, with the arrow animator, for
                // pulls over 45.
                if (distance < 45f)
                {
                    angleSlider.gameObject.SetActive(false);
                }
                // The angle is measured between the anchorBase-to-anchor direction and the
                // sling-to-anchor direction, so a pull straight back along that line gives 0, and
                // the result runs from 0 to 180.
                Vector3 arrowDirection = anchor.position - sling.position;
                float distanceBetweenThem = Vector3.Distance(anchor.position, sling.position);
                float angle = 0;
                float temp = 0;
                parallel = anchor.position - anchorBase.position;
                angle = Vector3.Angle(parallel, arrowDirection);
                temp = angle;
                arrow.localRotation = Quaternion.Euler(0, 0, angle);
                // On a long pull, the angle comes from the animated arrow's z rotation instead of
                // the drag direction.
                if (distance > 45f)
                {
                    angleSlider.gameObject.SetActive(true);
                    arrowAnimator.enabled = true;
                    temp = arrowAnimator.transform.eulerAngles.z;
                    angle = temp;
                }
                timerCount += Time.deltaTime;
                // Charge speed is pull distance divided by 64 (a pull of 32 gives 0.5), unless the
                // special shot button is pressed, which fixes it at 2 and shows the lightning.
                if (RunTimeData.instance.SpecialShotButtonPressed)
                {
                    batsman.ChargeUpSpeed(2);
                    PlayThunderGodEffect();
                }
                else
                {
                    batsman.ChargeUpSpeed(distanceBetweenThem / 64);
                }
                // Kept for FindSlingShotAngle to read on release.
                globalShotAngle = angle;
            }
        }
    }
    /// <summary>
    /// To set the sling and slingshot camera idle position
    /// </summary>
    private void OnMouseUp()
    {
        if (isSlingShot)
        {
            audioController.PlaySlingSounds(MinigameSounds.SLINGRELEASE);
            // A release within 2 pixels of the press point, or after under 0.2 seconds of drag,
            // calls ChargeSkip; both checks can fire on the same release.
            float swipeDistance = Vector3.Distance(touchStart, Input.mousePosition);
            //in case if shot not hit
            if (swipeDistance < 2.0)
            {
                batsman.ChargeSkip();
            }
            if (timerCount < .20f)
            {
                batsman.ChargeSkip();
            }
            // OnMouseUpSling computes and sends the shot before the sling visuals are hidden and
            // isSlingShot is cleared.
            OnMouseUpSling();
            slingImage.enabled = false;
            arrowImage.enabled = false;
            arrowAnimator.enabled = false;
            angleSlider.gameObject.SetActive(false);
            slingFake.SetActive(false);
            isSlingShot = false;
            slingParticle.Stop();
            slingParticle.gameObject.SetActive(false);

            leftGulti.enabled = false;
            rightGulti.enabled = false;
            gotPos = false;
        }
    }

    private Vector3 GetTouchTrailPosition()
    {
        /** <summary>
         * Function to track the user's touch/mouse interaction
         * </summary>
         */
        Vector2 screenPos;
                // Get mouse position relative to the canvas RectTransform!!
        RectTransformUtility.ScreenPointToLocalPointInRectangle(myCanvas.transform as RectTransform, Input.mousePosition, myCanvas.worldCamera, out screenPos);
        // Convert mouse offset into a world position
        return myCanvas.transform.TransformPoint(screenPos);

    }

    private void UserInteraction()
    {
        /** <summary>
         * Initial starting point of User interaction (Tap and DragL360), handling the rotation arrow, sets the output variable values 
         *  when the timer runs out or the second Tap is registered
         * </summary>
         */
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
        /** <summary>
         * Takes the scene current Ball, Bowler and Striker data
         * </summary>
         */
        if (this.bowler == null)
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
        /** <summary>
         * Checks whether the second Phase has ended due to a timer ending, a miss or a pad hit
         * </summary>
         */
        elapsedTime += Time.deltaTime;
        // Example: with no input, the phase ends once elapsedTime passes 5 seconds and reports the
        // default leave.
        if (ball.getCurrentTimingState() == BallTimingState.MISS || ball.hitOnPad || elapsedTime > 5)
        {
            CompletePhase2();
        }
    }

    void CompletePhase2()
    {
        /** <summary>
         * Completes the second phase, sets the outPut variables and calls the invoker to call the next phase
         * </summary>
         */
        if (!GameController.Controller().IsBotMatch)
        {
            FirebaseManager.Controller().UpdateShotData(shotData);
            FirebaseManager.Controller().UpdateDataReceived();
        }

        slingImage.enabled = false;
        slingFake.SetActive(false);
        // buttonHolder is assigned in InitShotButtons during Awake, so it is set by the time this
        // runs.
        buttonHolder.SetActive(false);
        rotateDirectionArrow = false;
        trackBallTiming = false;
        RunTimeData.instance.Ball.ShowBallShield(false);
        // Restores normal time in case the offline wait had slowed it.
        Time.timeScale = 1f;

        // The result is sent only after the ball has been delivered; until then, CheckForDelivery
        // polls at each frame end.
        if (ball.Delivered)
        {
            NotifyInvoker();
        }
        else
        {
            StartCoroutine(CheckForDelivery());
        }

    }

    private IEnumerator CheckForDelivery()
    {
        /** <summary>
         * Wait until the ball is delivered to call the next phase
         * </summary>
         */
        while (!ball.Delivered)
        {
            yield return Waitings.END_OF_FRAME;
        }
        NotifyInvoker();
    }

    void OnMouseDownTJ()
    {
        /** <summary>
         * When the user taps on the Screen
         * </summary>
         */
        if (!isInteractionDone)
        {
            this.shotData.isLeave = false;
            EnableDirectionArrow();
            timeAfterTouchDown = 0;
            mouseStartPos = GetTouchTrailPosition();
        }
    }
    void OnMouseUpTJ()
    {
        /** <summary>
         * When the second user Tap is registered
         * </summary>
         */
        if (!rotateDirectionArrow)
        {
            return;
        }
        mouseEndPos = GetTouchTrailPosition();

        isInteractionDone = true;
        // Power must be set before the angle, because FindShotAngle reads the swipeLengthThisShot
        // that setPowerLoftness writes.
        setPowerLoftness();
        FindShotAngle();
        // The pad collider is on only for PERFECT timing.
        if (this.shotData.timingState == BallTimingState.PERFECT)
        {
            batsman.ActivatePadCollider();
        }
        else
        {
            batsman.DeactivatePadCollider();
        }
        CompletePhase2();
    }

    void OnMouseUpSling()
    {
        // A release counts only if the press's raycast hit a collider and set
        // rotateDirectionArrow.
        if (!rotateDirectionArrow)
        {
            return;
        }
        mouseEndPos = GetTouchTrailPosition();

        isInteractionDone = true;
        SetSlingLoftness();
        FindSlingShotAngle();
        CompletePhase2();
    }

    void SetSlingLoftness()
    {
        shotData.timingState = ball.getCurrentTimingState();

        swipeLengthThisShot = GetSlingLength();
        // Power is sling length / 100 plus the timing share, capped at 1. Example: length 60 with
        // GOOD timing gives 0.6 + 0.2 = 0.8; length 90 with PERFECT gives 0.9 + 0.5, capped to 1.
        float swipePower = swipeValueMax * (swipeLengthThisShot / 100);
        float timingPower = GetAchievedTimingValue(shotData.timingState);
        shotData.powerMeter = (swipePower + timingPower);
        if (shotData.powerMeter > 1)
        {
            shotData.powerMeter = 1;
        }
    }

    float GetSlingLength()
    {
        float distance = Vector3.Distance(anchor.position, sling.transform.position);
        // Pulls under 80 get 10 added; the second check then sees the raised value, so it only
        // subtracts 5 when the raw distance was under 15. Example: 12 becomes 22, then 17.
        if (distance < 80f)
        {
            distance += 10f;
        }
        if (distance < 25f)
        {
            distance -= 5f;
        }
        // Sling shots are always marked as slogs.
        shotData.isSlog = true;
        return distance;
    }

    private void FindSlingShotAngle()
    {
        Vector3 arrowDirection = anchor.position - sling.position;
        float angle = 0f;
        angle = globalShotAngle;
        // Analytics bands: under 85 counts as a right-side shot, between 85 and 105 as centre,
        // over 105 as left; the angle itself is stored unchanged.
        if(angle < 85f)
        {
            AnalyticsManager.Controller().RightSideShot();
        }
        else if(angle > 85f && angle < 105f)
        {
            AnalyticsManager.Controller().CenterShot();
        }
        else if(angle > 105f)
        {
            AnalyticsManager.Controller().LeftShotPlayed();
        }
        shotData.shotAngle = angle;
    }

    private void InitShotButtons()
    {
        // Each button starts a tap, fixes the angle (120 left, 60 right, 90 middle) and finishes
        // the shot at once.
        this.leftButton.onClick.AddListener(() =>
        {
            this.OnMouseDownTJ();
            this.shotData.shotAngle = 120;
            PlayShotWithButton();
        });
        this.rightButton.onClick.AddListener(() =>
        {
            this.OnMouseDownTJ();
            this.shotData.shotAngle = 60;
            PlayShotWithButton();
        });
        this.middleButton.onClick.AddListener(() =>
        {
            this.OnMouseDownTJ();
            this.shotData.shotAngle = 90;
            PlayShotWithButton();
        });

        // The left button's parent is used as the holder and starts hidden.
        buttonHolder = this.leftButton.transform.parent.gameObject;
        buttonHolder.SetActive(false);
    }

    void PlayShotWithButton()
    {
        this.isInteractionDone = true;
        // Power comes from timing and the stored start and end points; no angle is computed here,
        // so the button's fixed angle stands.
        setPowerLoftness();
        if (this.shotData.timingState == BallTimingState.PERFECT)
        {
            batsman.ActivatePadCollider();
        }
        else
        {
            batsman.DeactivatePadCollider();
        }
        CompletePhase2();
    }

    void FindShotAngle()
    {
        /** <summary>
         * Used for finding the exact angle of the shot
         * </summary>
         */
        Vector3 swipe = mouseEndPos - mouseStartPos;

        float angle = 0f;
        // Swipes shorter than 2 give angle 0; otherwise the angle between the swipe and the
        // parallel direction, from 0 to 180, is used.
        if (swipeLengthThisShot < 2.0f)
        {
        }
        else
        {
            angle = Vector3.Angle(parallel, swipe);
        }
        shotData.shotAngle = angle;
    }

    void EnableDirectionArrow()
    {
        /** <summary>
         * Used for enabling the rotation arrow during first TAP
         * </summary>
         */
        rotateDirectionArrow = true;
    }

    void setPowerLoftness()
    {
        /** <summary>
         * Sets the power and the type of shot based on how gradual the swipe takes place and when the shot has been taken by the user
         * </summary>
         */
        shotData.timingState = ball.getCurrentTimingState();

        swipeLengthThisShot = GetSwipeLength();
        // Power is the average of the swipe and timing shares. Example: a 250-unit swipe gives 0.5
        // and GOOD timing gives 0.2, so powerMeter is 0.35; the highest possible value is (1 +
        // 0.5) / 2 = 0.75.
        float swipePower = swipeValueMax * (Mathf.Min(swipeLengthThisShot, swipeLengthMax) / swipeLengthMax);
        if (isThreeButton)
        {
            swipePower = 0.1f;
        }
        float timingPower = GetAchievedTimingValue(shotData.timingState);
        shotData.powerMeter = (swipePower + timingPower) / 2;
    }

    float GetAchievedTimingValue(BallTimingState ballTimingState){
        /** <summary>
         * Assigns a timing value based on the timing the user used to TAP
         * </summary>
         */
        float result = 0;                       //default: miss
        // PERFECT gives the full 0.5; MISS and any state not listed give 0.
        if (ballTimingState == BallTimingState.PERFECT)
            result = timingValueMax * 1;     
        else if (ballTimingState == BallTimingState.GOOD)
            result = timingValueMax * 0.4f;
        else if (ballTimingState == BallTimingState.EARLY)
            result = timingValueMax * 0.3f;
        else if (ballTimingState == BallTimingState.TOO_EARLY)
            result = timingValueMax * 0.1f;
        else
            result = 0;
        return result;
    }

    float GetSwipeLength()
    {
        /** <summary>
         * Calculate the length of the swipe
         * </summary>
         */
        swipeLength = mouseStartPos - mouseEndPos;
        if (swipeLength.x > 1 || swipeLength.y > 1)
        {
            shotData.isSlog = true;
        }
        else
        {
            shotData.isSlog = true;
        }
        // Length is the distance between the recorded start and end points.
        return Utility.GetDistance(mouseStartPos, mouseEndPos);
    }

    public void RemoveSling()
    {
        // Hides every sling visual and clears isSlingShot and gotPos without sending a shot,
        // unlike OnMouseUp.
        slingImage.enabled = false;
        arrowImage.enabled = false;
        arrowAnimator.enabled = false;
        angleSlider.gameObject.SetActive(false);
        isSlingShot = false;
        slingParticle.Stop();
        slingParticle.gameObject.SetActive(false);
        instructions.gameObject.SetActive(false);
        pullDownText.SetTrigger("hidden");

        leftGulti.enabled = false;
        rightGulti.enabled = false;
        gotPos = false;
    }
    /// <summary>
    /// Method for activating lightning in ai battting.
    /// </summary>
    private void PlayThunderGodEffect()
    {
        // Only switches the shared lightning object on; nothing in this class turns it off.
        RunTimeData.instance.lightningBolt.gameObject.SetActive(true);
    }
}
