/*
 * Runs the shot phase of single-player batting. StartInteraction picks up the shared actors,
 * prepares the bowler and a default shot that leaves the ball, then either rolls an AI shot or
 * shows the slingshot to the player. A coroutine waits for the bowler's run-up to finish and then
 * delivers the ball. The player's drag sets the shot angle and charge, and the release fixes
 * timing and power. The AI swings when the ball's timing state matches the one it rolled.
 * Otherwise the phase ends on a MISS, a pad hit or after five seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Minigame;

public class PhaseTwoSinglePlayer : MonoBehaviour
{
    public RectTransform loftedBtn;
    public Camera slingShotCamera;
    public Transform sling;
    public Transform anchor;
    public Transform anchorBase;
    public LineRenderer leftGulti;
    public LineRenderer rightGulti;
    public ParticleSystem instructions;
    public Animator pullDownText;
    public GameObject slingFake;
    public RectTransform arrow;
    public MinigameUIController minigameUIController;

    /// <summary>
    /// Taken from the parent in Awake, so this object must sit directly under the
    /// BattingMiniGameSinglePlayer object.
    /// </summary>
    BattingMiniGameSinglePlayer invoker;
    ShotDecisionPhaseInput shotInput;
    ShotData shotData;

    Striker batsman;
    Bowler bowler;
    Ball ball;
    ZoneController zoneController;
    AIBatsmanTiming timingCalculator;
    Animator loftBtnAnimator;
    IAudioController audioController;
    Image slingImage;

    /// <summary>
    /// The active settings; SetPhaseConfig swaps in an override and SetDefaultPhaseConfig restores
    /// clickEnabled true and forceBoundary false.
    /// </summary>
    Phase2Config config;
    Phase2Config defaultPhase2Config;

    /// <summary>
    /// True from delivery until the phase completes; it gates the end checks in Update.
    /// </summary>
    bool trackBallTiming;
    /// <summary>
    /// isSlingShot allows sling input at all; slingPulled records that the current press began on a
    /// raycast hit, and only then do hold and release count.
    /// </summary>
    bool isSlingShot;
    bool slingPulled;
    float elapsedTime;
    /// <summary>
    /// Seconds of pulling, counted only on frames whose ray hits something; a release under 0.2 s
    /// counts as a tap.
    /// </summary>
    float pullTime;
    float shotAngle;
    Vector3 touchStart;

    readonly int isLofted = Animator.StringToHash("isLofted");
    /// <summary>
    /// Passed to the zone controller on every StartInteraction.
    /// </summary>
    const float batsmanMoveRange = 2f;
    /// <summary>
    /// The largest timing bonus added to power, given for a PERFECT.
    /// </summary>
    const float timingValueMax = 0.5f;
    /// <summary>
    /// Scales the sling length's share of power: every 100 units of length add 1.
    /// </summary>
    const float swipeValueMax = 1f;
    /// <summary>
    /// Upper limit on the sling's Y while it is dragged; the sling rests at 3162.
    /// </summary>
    const float slingTopY = 3185f;

    void Awake()
    {
        invoker = transform.parent.GetComponent<BattingMiniGameSinglePlayer>();
        timingCalculator = new AIBatsmanTiming();
        loftBtnAnimator = loftedBtn.GetComponent<Animator>();
        audioController = AudioController.GetAudioController();
        slingImage = sling.GetComponent<Image>();

        defaultPhase2Config = new Phase2Config();
        defaultPhase2Config.clickEnabled = true;
        defaultPhase2Config.forceBoundary = false;
        SetDefaultPhaseConfig();

        // Starts inactive; the object must be active again before StartInteraction, because
        // StartCoroutine fails on an inactive GameObject.
        gameObject.SetActive(false);
    }

    public void StartInteraction(ShotDecisionPhaseInput shotInput)
    {
        this.shotInput = shotInput;
        // Has to come first, since the calls that follow use the bowler and zone controller it
        // sets.
        GetActors();
        bowler.SetSpeedAndSpin(shotInput.ballData);
        zoneController.SetBatsmanMoveRange(batsmanMoveRange);
        bowler.DecideBallForce(true);
        // Resets the shot to a leave graded MISS, so a ball that is never swung at is reported as
        // left.
        InitInteractionOutput();
        // Reset for each ball so that the five-second timeout counts from this ball's delivery.
        elapsedTime = 0;
        trackBallTiming = false;

        if (shotInput.isAI)
        {
            // Replaces the default leave with a rolled shot; the phase then waits for the ball to
            // reach that shot's timing state.
            shotData = TryLuck();
            batsman.DeactivatePadCollider();
            batsman.ChargeUpSpeed(1);
            batsman.ChargeUp();
        }
        else
        {
            ShowSling();
            // The special shot button is hidden while the player lines up a shot.
            minigameUIController.SpecialShotButton.gameObject.SetActive(false);
            minigameUIController.SpecialShotButton.GetComponent<Animator>().SetTrigger("hidden");
        }
        StartCoroutine(WaitForBallDelivery());
    }

    public void SetPhaseConfig(Phase2Config config)
    {
        this.config = config;
    }

    public void SetDefaultPhaseConfig()
    {
        config = defaultPhase2Config;
    }

    public void RemoveSling()
    {
        isSlingShot = false;
        slingPulled = false;
        slingImage.enabled = false;
        slingFake.SetActive(false);
        instructions.gameObject.SetActive(false);
        pullDownText.SetTrigger("hidden");
        leftGulti.enabled = false;
        rightGulti.enabled = false;
    }

    void ShowSling()
    {
        sling.localPosition = new Vector3(-90f, 3162f, -6.8f);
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

    void GetActors()
    {
        // The bowler, ball and zone controller are cached on the first call only; the batsman is
        // fetched again on every call after InitStrikerAndBowler, since the striker can change.
        if (bowler == null)
        {
            bowler = RunTimeData.instance.Bowler;
            ball = RunTimeData.instance.Ball;
            zoneController = RunTimeData.instance.ZoneController;
        }
        RunTimeData.instance.InitStrikerAndBowler();
        batsman = RunTimeData.instance.Batsman;
    }

    void InitInteractionOutput()
    {
        shotData = new ShotData();
        shotData.isLeave = true;
        // Slog follows the loft button animator's isLofted bool.
        shotData.isSlog = loftBtnAnimator.GetBool(isLofted);
        shotData.timingState = BallTimingState.MISS;
        // Turns sling input on; Update still ignores it for AI turns.
        isSlingShot = true;
    }

    // AI batsman: a random shot whose timing follows the batsman's contact
    ShotData TryLuck()
    {
        ShotData aiShot = new ShotData();
        // Worked example: power 40 gives maxLuck 90 and a luckStat in [40, 90), since the int
        // overload leaves out the maximum. Any power of 45 or more caps maxLuck at 100.
        float maxLuck = Mathf.Min(shotInput.striker.power * 2.25f, 100f);
        int luckStat = Random.Range(shotInput.striker.power, (int)maxLuck);

        aiShot.isLeave = false;
        aiShot.isSlog = true;
        aiShot.timingState = timingCalculator.GetTimingState(shotInput.striker.contact);
        // A whole-number angle from 90 to 119 degrees.
        aiShot.shotAngle = Random.Range(90, 120);
        // Random.Range(0, 10) yields 0 to 9, so only a 9 (one in ten) gives a weak shot. With
        // luckStat 60, a weak shot is 0.5 - 0.3 = 0.2 and any other roll gives 0.8.
        aiShot.powerMeter = Random.Range(0, 10) > 8 ? 0.5f - 0.5f * (luckStat / 100f) : 0.5f + 0.5f * (luckStat / 100f);
        if (aiShot.timingState == BallTimingState.PERFECT)
        {
            // A PERFECT timing overrides the roll with a power between 0.8 and 1.0.
            aiShot.powerMeter = 0.8f + 0.2f * Random.Range(0f, 1f);
        }
        return aiShot;
    }

    IEnumerator WaitForBallDelivery()
    {
        // Delivery waits until the bowler's lookForEnd coroutine has finished.
        yield return StartCoroutine(bowler.lookForEnd());
        ball.EnableTrailRenderer();
        audioController.PlayMinigameSounds(MinigameSounds.BALL1);
        audioController.PlaySituationalCommentary();
        bowler.DeliverBall(true);
        // The end checks in Update start only after the ball is delivered.
        trackBallTiming = true;
    }

    void Update()
    {
        // Sling input needs clicks to be enabled, a human turn and the sling to be showing.
        if (config.clickEnabled && !shotInput.isAI && isSlingShot)
        {
            SlingInteraction();
        }

        if (trackBallTiming)
        {
            // The AI notifies at once when the states match, skipping RemoveSling, CompletePhase2
            // and the wait for delivery.
            if (shotInput.isAI && ball.getCurrentTimingState() == shotData.timingState)
            {
                trackBallTiming = false;
                NotifyInvoker();
            }
            else
            {
                // Frames without an AI match fall through to the usual end checks, so a rolled
                // timing state that is never reached still ends the phase.
                CheckForPhase2End();
            }
        }
    }

    void SlingInteraction()
    {
        // A new press hides the hints, records its screen position and resets pullTime. The pull
        // only counts if the press ray hits a collider seen through slingShotCamera.
        if (Input.GetMouseButtonDown(0))
        {
            touchStart = Input.mousePosition;
            pullTime = 0;
            instructions.gameObject.SetActive(false);
            pullDownText.SetTrigger("hidden");
            slingFake.SetActive(false);
            slingPulled = Physics.Raycast(slingShotCamera.ScreenPointToRay(Input.mousePosition), out RaycastHit _);
        }
        if (Input.GetMouseButton(0) && slingPulled)
        {
            PullSling();
        }
        if (Input.GetMouseButtonUp(0) && slingPulled)
        {
            ReleaseSling();
        }
    }

    void PullSling()
    {
        RaycastHit hit;
        // On frames when the pointer ray hits nothing, the sling keeps its last position and
        // pullTime does not grow.
        if (!Physics.Raycast(slingShotCamera.ScreenPointToRay(Input.mousePosition), out hit))
        {
            return;
        }
        audioController.PlaySlingSounds(MinigameSounds.SLINGPULL);
        batsman.ChargeUp();

        // Only Y is limited, to at most slingTopY; X and Z follow the hit point freely.
        Vector3 pos = new Vector3(hit.point.x, Mathf.Min(hit.point.y, slingTopY), hit.point.z);
        sling.position = pos;
        leftGulti.SetPosition(1, pos);
        rightGulti.SetPosition(1, pos);

        // The unsigned angle at the anchor, from 0 to 180, between the base-to-anchor direction
        // and the sling-to-anchor direction. It is 0 when the sling lies on the line running from
        // the anchor through the base, and left and right pulls give the same value.
        shotAngle = Vector3.Angle(anchor.position - anchorBase.position, anchor.position - sling.position);
        arrow.localRotation = Quaternion.Euler(0, 0, shotAngle);
        pullTime += Time.deltaTime;

        // A special shot fixes the charge speed at 2. Otherwise the speed is the pull length
        // divided by 64, so a 128-unit pull also gives 2.
        if (RunTimeData.instance.SpecialShotButtonPressed)
        {
            batsman.ChargeUpSpeed(2);
        }
        else
        {
            batsman.ChargeUpSpeed(Vector3.Distance(anchor.position, sling.position) / 64);
        }
    }

    void ReleaseSling()
    {
        audioController.PlaySlingSounds(MinigameSounds.SLINGRELEASE);
        // A release within 2 screen pixels of the press, or after less than 0.2 s of pulling,
        // skips the batsman's charge, but the shot is still recorded below.
        if (Vector3.Distance(touchStart, Input.mousePosition) < 2f || pullTime < 0.2f)
        {
            batsman.ChargeSkip();
        }

        shotData.isLeave = false;
        shotData.isSlog = true;
        // Timing is sampled at the moment of release.
        shotData.timingState = ball.getCurrentTimingState();
        float slingLength = Vector3.Distance(anchor.position, sling.position);
        // Worked example: a 60-unit pull with GOOD timing gives 0.6 + 0.2 = 0.8. A 90-unit pull
        // with PERFECT timing gives 0.9 + 0.5 = 1.4, which is capped at 1.
        shotData.powerMeter = Mathf.Min(swipeValueMax * (slingLength / 100f) + GetAchievedTimingValue(shotData.timingState), 1f);
        shotData.shotAngle = shotAngle;

        RemoveSling();
        CompletePhase2();
    }

    float GetAchievedTimingValue(BallTimingState ballTimingState)
    {
        switch (ballTimingState)
        {
            // Bonuses: PERFECT 0.5, GOOD 0.2, EARLY 0.15, TOO_EARLY 0.05.
            case BallTimingState.PERFECT: return timingValueMax;
            case BallTimingState.GOOD: return timingValueMax * 0.4f;
            case BallTimingState.EARLY: return timingValueMax * 0.3f;
            case BallTimingState.TOO_EARLY: return timingValueMax * 0.1f;
            default: return 0;
        }
    }

    void CheckForPhase2End()
    {
        elapsedTime += Time.deltaTime;
        // A player who never releases reaches this with the default leave. The timeout is more
        // than 5 seconds of scaled time after delivery.
        if (ball.getCurrentTimingState() == BallTimingState.MISS || ball.hitOnPad || elapsedTime > 5)
        {
            RemoveSling();
            CompletePhase2();
        }
    }

    void CompletePhase2()
    {
        trackBallTiming = false;
        ball.ShowBallShield(false);
        // Sets time back to normal speed before the result is reported.
        Time.timeScale = 1f;
        StartCoroutine(NotifyAfterDelivery());
    }

    IEnumerator NotifyAfterDelivery()
    {
        // Checks once a frame, so a ball that is never marked Delivered would keep the phase from
        // reporting.
        while (!ball.Delivered)
        {
            yield return Waitings.END_OF_FRAME;
        }
        NotifyInvoker();
    }

    void NotifyInvoker()
    {
        // Applied last, so it overrides power on both the AI path and the player path.
        if (config.forceBoundary)
        {
            shotData.powerMeter = 1f;
        }
        ShotDecisionPhaseOutput shotOutput = new ShotDecisionPhaseOutput();
        shotOutput.shotData = shotData;
        invoker.ShotDecisionDone(shotOutput);
    }
}
