/*
 * Runs the shot phase of a batting ball. StartPhaseThree resolves the shared actors from
 * RunTimeData, resets a fresh PhaseThreeOutput and starts ShotRoutine. ShotRoutine plays the
 * batsman's shot, waits for the ball to reach the perfect line, then takes one of three paths: an
 * unreachable ball treated as a miss, a struck ball handed to the fielders, or too-bad timing that
 * waits to see whether the stumps break or the pad is hit. ballScore and phaseThreeOutput are
 * shared state that the routine and its helpers update in turn. NotifyInvoker finally sends the
 * parent BattingMinigame either a run-out appeal or the completed output.
 */
using System.Collections;
using Minigame;
using UnityEngine;
using static DataConstants;

public class PhaseThreeController : MonoBehaviour, BattingPhaseThree
{
    private CameraAnimationManager cameraManager;
    private Striker batsman;
    private Ball ball;
    /// <summary>
    /// Parent BattingMinigame found in Awake; it receives either the completed output or an appeal.
    /// </summary>
    private BattingMinigame invoker;

    private FielderManager fielderManager;

    /// <summary>
    /// To call the bowler of after the shot
    /// </summary>
    private Bowler bowler;

    /// <summary>
    /// To access stamps
    /// </summary>
    private StampController stamps;

    /// <summary>
    /// The shot block after special
    /// </summary>
    public ParticleSystem shotParticle;

    public GameObject perfectNotifier;

    private IAudioController audioController;

    /// <summary>
    /// For showing the output of Shot in Jata
    /// </summary>
    private ShotPhaseInput shotData;

    /// <summary>
    /// Rebuilt for every ball by InitializeOutput, then filled by DecideOutcomeAfterShot,
    /// HandleTooBadTiming and RoutineAfterBallMiss before it is reported.
    /// </summary>
    private PhaseThreeOutput phaseThreeOutput;

    /// <summary>
    /// Active config; SetPhaseConfig replaces it and SetDefaultPhaseConfig restores the instance
    /// built in Awake.
    /// </summary>
    private Phase3Config phaseConfig;
    private Phase3Config defaultPhase3Config;

    /// <summary>
    /// Fielding outcome code: zero or more is runs, and negative values are markers decoded in
    /// DecideOutcomeAfterShot (-1 caught, -2 no runs, -3 bowled, -4 caught and bowled).
    /// </summary>
    private int ballScore = 0;
    /// <summary>
    /// Builds the default config and then deactivates the GameObject. Coroutines need an active
    /// object, so it must be re-enabled before StartPhaseThree is called.
    /// </summary>
    void Awake()
    {
        audioController = AudioController.GetAudioController();

        // The parent transform must carry a BattingMinigame; otherwise every report from this
        // phase has no target.
        invoker = transform.parent.GetComponent<BattingMinigame>();

        defaultPhase3Config = new Phase3Config();

        defaultPhase3Config.forceMissField = false;
        defaultPhase3Config.rbwUIEnabled = true;

        SetDefaultPhaseConfig();

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Order matters: ShotRoutine reads batsman, ball and stamps, so InitiateData must run first,
    /// and the output must be reset before the routine writes into it.
    /// </summary>
    public void StartPhaseThree(ShotPhaseInput shotData)
    {
        InitiateData();

        this.shotData = shotData;

        InitializeOutput();

        StartCoroutine(ShotRoutine());
    }

    private void InitializeOutput()
    {
        phaseThreeOutput = new PhaseThreeOutput();

        phaseThreeOutput.wicketType = WicketType.NONE;
        phaseThreeOutput.runTaken = 0;
        phaseThreeOutput.isWideBall = false;
        phaseThreeOutput.noCommentary = false;
    }

    /// <summary>
    /// A run-out appeal raised by the fielders takes priority over the normal completion report.
    /// </summary>
    public void NotifyInvoker(int ballScore)
    {
        if (fielderManager.AppealingOut)
        {
            NotifyForAppeal(WicketType.RUN_OUT);
        }
        else
        {
            invoker.PhaseThreeCompleted(phaseThreeOutput);
        }
    }

    #region INIT_METHODS

    /// <summary>
    /// Scene references are cached once, guarded by batsman being null. The striker is re-read
    /// after InitStrikerAndBowler on every ball so the current striker is used.
    /// </summary>
    private void InitiateData()
    {
        if (batsman == null)
        {
            batsman = RunTimeData.instance.Batsman;

            bowler = RunTimeData.instance.Bowler;

            ball = RunTimeData.instance.Ball;

            fielderManager = RunTimeData.instance.FielderManager;

            stamps = RunTimeData.instance.StampController;

            cameraManager = RunTimeData.instance.cameraAnimManager;
        }

        RunTimeData.instance.InitStrikerAndBowler();
        batsman = RunTimeData.instance.Batsman;
    }

    private void AlertActors()
    {
        bowler.actAsFielder();
    }

    /// <summary>
    /// Static camera orbit: with angular speed 0 the camera sits at -90 degrees, 3 units from the
    /// batsman, and does not sweep.
    /// </summary>
    private RotateAroundConfig BuildSuperShotInitConfig()
    {
        RotateAroundConfig config = new RotateAroundConfig();

        config.playerTransform = batsman.transform;
        config.radius = 3f;
        config.angularSpeed = 0f;
        config.initialAngle = -90f;
        config.offset = new Vector3(0f, 1.5f, 0f);
        config.positionOffset = new Vector3(0f, 0.5f, 0f);

        config.moveSpeed = 5f;
        return config;
    }

    /// <summary>
    /// Angular speed is set so the orbit travels from -90 to destinationAngle in 1.5 time units.
    /// For example, a destination of 90 gives (90 + 90) / 1.5 = 120.
    /// </summary>
    private RotateAroundConfig BuildSuperShotFreezeConfig(float destinationAngle)
    {
        RotateAroundConfig config = new RotateAroundConfig();

        config.playerTransform = batsman.transform;
        config.radius = 5f;
        config.initialAngle = -90f;
        config.angularSpeed = (destinationAngle + 90f) / 1.5f;
        config.offset = new Vector3(0f, 1.5f, 0f);
        config.positionOffset = new Vector3(0f, 0.5f, 0f);

        config.moveSpeed = 3f;
        return config;
    }

    #endregion

    #region ACTION_PHASE

    private IEnumerator ShotRoutine()
    {
        yield return Waitings.END_OF_FRAME;

        AlertActors();

        float timeElapsed = 0;

        BallTimingState timingAtShot = shotData.timingState;

        ballScore = 0;

        MinigameUIController.uiController.DisplayCurrentTimingStatus(timingAtShot);
        MinigameUIController.uiController.ShowTimingText(timingAtShot);

        // For a slog, the shot waits until the ball crosses the zone's timing end line.
        if (shotData.slog)
        {
            while (ball.transform.position.x < RunTimeData.instance.ZoneController.GetTimingEndLine()) yield return null;
        }

        batsman.PlayShot(shotData.leave, shotData.angle, timingAtShot, true);

        yield return Waitings.END_OF_FRAME;

        // Matches the swing animation speed to the ball's position and forward velocity so that
        // bat and ball meet.
        batsman.UpdateAnimSpeedWithBall(ball.transform.position, ball.GetCurrentVelocity().x);

        // Waits for the ball to reach the perfect line, and stops early on a MISS state or a pad
        // hit. After more than 5 seconds of waiting the ball is marked dead and the invoker is
        // notified.
        while (ball.transform.position.x < RunTimeData.instance.ZoneController.GetPerfectLine())
        {
            if (ball.getCurrentTimingState() == BallTimingState.MISS) break;
            if (ball.hitOnPad) break;

            timeElapsed += Time.deltaTime;
            if (timeElapsed > 5f)
            {
                ball.IsDead = true;
                NotifyInvoker(0);
            }
            yield return Waitings.END_OF_FRAME;
        }

        batsman.BallHitMoment();

        // Uses the timing captured before UpdateShotDataForCriticalBall, so a critical ball's
        // randomised timing does not change this branch or the hit sound.
        var timing = timingAtShot;

        if (!IsTooBadTiming(timing))
        {
            // The bat cannot reach the ball: wait until it passes the middle stump, breaks the
            // stumps or hits the pad, then resolve it as a miss.
            if (batsman.ShotOutOfRange())
            {
                while (ball.transform.position.x < stamps.MiddleStampPosition.x && !stamps.StampBroken && !ball.hitOnPad)
                    yield return Waitings.END_OF_FRAME;

                RoutineAfterBallMiss();

                yield return Waitings.WAIT_TWO;
            }
            else
            {
                if (ball.IsCritical)
                {
                    UpdateShotDataForCriticalBall();
                }

                ApplyForceOnBallForRegularShot();

                MinigameUIController.uiController.disableSpeedSlider();
                MinigameUIController.uiController.playBatHitParticle(ball.transform.position);

                PlayRegularShotSoundEffects(timing);
                yield return Waitings.WAIT_POINT_ONE;

                // Passes whether the shot is along the ground (altitude 0) to the ball's landing
                // decision.
                ball.DecidePositionsDifferentHeight(shotData.altitude == 0);

                // calculate the runs as it will be 10 secs to execute this coroutine
                yield return StartCoroutine(fielderManager.ActivateFielding(shotData.angle));

                // Camera manager has dynamic camera now
                // stop target dynamic camera
                cameraManager.StopLookingAtTarget();

                // The fielding result is only final once the ball is dead; ballScore is read after
                // that.
                while (!ball.IsDead)
                {
                    yield return Waitings.END_OF_FRAME;
                }

                ballScore = fielderManager.outcome.outCome;

                DecideOutcomeAfterShot();
            }
        }
        else
        {
            // HANDLING BAD TIMINGS
            yield return StartCoroutine(HandleTooBadTiming());
        }

        // Hides the notifier that PlayRegularShotSoundEffects shows for PERFECT timing.
        perfectNotifier.SetActive(false);

        NotifyInvoker(ballScore);
    }
    #endregion

    #region CONFIG_INJECTION
    public void SetPhaseConfig(Phase3Config phaseConfig)
    {
        this.phaseConfig = phaseConfig;
    }

    public void SetDefaultPhaseConfig()
    {
        phaseConfig = defaultPhase3Config;
    }
    #endregion

    #region HELPER_FUNCTIONS
    /// <summary>
    /// For a critical ball, non-NONE and non-MISS timing is rerolled: a roll of 0.05 gives MISS,
    /// 0.3 gives TOO_EARLY and 0.7 gives EARLY. Half of rolls force slog on, and none clear it. 70%
    /// of rolls replace the angle with an integer from 0 to 359, since the integer Range excludes
    /// 360.
    /// </summary>
    private void UpdateShotDataForCriticalBall()
    {
        /// decrease the timing
        if (shotData.timingState != BallTimingState.NONE && shotData.timingState != BallTimingState.MISS)
        {
            float timingConfidence = UnityEngine.Random.Range(0f, 1f);

            if (timingConfidence < 0.1f) // 10%
                shotData.timingState = BallTimingState.MISS;
            else if (timingConfidence < 0.5f) // 40%
                shotData.timingState = BallTimingState.TOO_EARLY;
            else
                shotData.timingState = BallTimingState.EARLY; // 50%
        }

        /// slog
        float slogConfidence = UnityEngine.Random.Range(0f, 1f);

        if (slogConfidence < 0.5f)
            shotData.slog = true;

        /// Shot Angle
        if (UnityEngine.Random.Range(0f, 1f) < 0.7f)
        {
            shotData.angle = UnityEngine.Random.Range(0, 360);
        }
    }
    /// <summary>
    /// Sends an appeal with zero runs, using the distance and non-striker flag stored by the
    /// fielders. The camera switches to the dynamic camera before the invoker takes over.
    /// </summary>
    private void NotifyForAppeal(WicketType appealFor)
    {
        PhaseThreeAppealing phaseAppealingOut = new PhaseThreeAppealing();
        phaseAppealingOut.appealFor = appealFor;
        phaseAppealingOut.runTaken = 0;
        phaseAppealingOut.distanceFromLine = fielderManager.DistanceAtAppeal;
        phaseAppealingOut.isNonstriker = fielderManager.IsNonstrikerRunout;

        cameraManager.SwitchToDynamicCamera();
        invoker.PhaseThreeCompletedAppealing(phaseAppealingOut);
    }

    /// <summary>
    /// The final ball position counts as hitting the wicket when z lies strictly between -0.13 and
    /// 0.1 and the height is below 0.57.
    /// </summary>
    private bool BallHittingWicket()
    {
        return RunTimeData.instance.ZoneController.FinalBallPosition.z > (-0.13f)
            && RunTimeData.instance.ZoneController.FinalBallPosition.z < 0.100f
            && RunTimeData.instance.ZoneController.FinalBallPosition.y < 0.57f;
    }

    /// <summary>
    /// This function is designed to only call after fielder tossing is done and ball is dead.
    /// </summary>
    private void DecideOutcomeAfterShot()
    {
        // With wickets off, only boundaries count. For example, ballScore 4 gives 4 runs, while 3
        // or a catch code of -1 gives 0 runs and no wicket.
        if (!shotData.isWicketActive)
        {
            phaseThreeOutput.wicketType = WicketType.NONE;

            // filter shots that are 6 or 4 to prevent lucky shot to take wickets
            if (ballScore == 4 || ballScore == 6)
            {
                phaseThreeOutput.runTaken = ballScore;
            }
            else
            {
                phaseThreeOutput.runTaken = 0;
            }
        }
        else
        {
            // With wickets on, each negative code maps to a dismissal. A negative value not listed
            // here leaves the output as initialised.
            if (ballScore == -2)
            {
                ballScore = 0;
                phaseThreeOutput.runTaken = 0;
            }
            else if (ballScore == -1)
            {
                phaseThreeOutput.wicketType = WicketType.CAUGHT;
            }
            else if (ballScore == -4)
            {
                phaseThreeOutput.wicketType = WicketType.CAUGHT_BOWLED;
            }
            else if (ballScore == -3)
            {
                phaseThreeOutput.wicketType = WicketType.BOWLED;
            }
            else if (ballScore >= 0)
            {
                phaseThreeOutput.runTaken = ballScore;
            }
        }
    }

    /// <summary>
    /// The catch shout, sent from the bowler's position, happens only for slogs hit EARLY or
    /// TOO_EARLY.
    /// </summary>
    private void CheckCatchShouting(BallTimingState timing)
    {
        if (timing == BallTimingState.EARLY || timing == BallTimingState.TOO_EARLY)
        {
            if(shotData.slog)
            {
                Vector3 shoutOrigin = bowler.transform.position;
                OnFieldShout.GetInstance().ShoutCatch(shoutOrigin);
            }
        }
    }

    /// For Super Shot functionalities
    /// <summary>
    /// removes ball from the view and disables shading effect
    /// </summary>

    private void DisappearBallFromViewForSuperShot()
    {
        ball.DisableTrailRenderer();

        // The rigidbody is made kinematic before the ball is hidden, so physics stops moving it.
        ball.RigidBody.isKinematic = true;

        ball.gameObject.SetActive(false);
    }

    private void ApplyShotAffectForSuperShot()
    {
        MinigameUIController.uiController.playBatHitParticle(ball.transform.position);
        shotParticle.transform.position = ball.transform.position; 
        shotParticle.Play();
        audioController.PlayMinigameSounds(MinigameSounds.EXPLOSION);
    }

    /// <summary>
    /// The ball is placed at the bat's hit point and made non-kinematic before ApplyForce, because
    /// Unity ignores forces on kinematic bodies.
    /// </summary>
    private void ApplyForceOnBallForSuperShot()
    {
        ball.transform.position = batsman.ballHitPosition.position;
        ball.gameObject.SetActive(true);
        ball.RigidBody.isKinematic = false;

        ball.ApplyForce(shotData);
        ball.EnableSpecialParticle();
        ball.EnableTrailRenderer();
    }
    #endregion

    #region DECISION_MAKING
    private bool IsTooBadTiming(BallTimingState timingState)
    {
        return timingState == BallTimingState.NONE || timingState == BallTimingState.MISS;
    }

    /// <summary>
    /// GOOD plays HIT2 and PERFECT plays HIT_PERFECT with the notifier shown. Every other timing,
    /// such as EARLY, plays HIT1.
    /// </summary>
    private void PlayRegularShotSoundEffects(BallTimingState timing)
    {
        if (timing == BallTimingState.GOOD)
        {
            audioController.PlayMinigameSounds(MinigameSounds.HIT2);
        }
        else if (timing == BallTimingState.PERFECT)
        {
            audioController.PlayMinigameSounds(MinigameSounds.HIT_PERFECT);
            perfectNotifier.SetActive(true);
        }
        else
        {
            audioController.PlayMinigameSounds(MinigameSounds.HIT1);
        }
    }

    /// <summary>
    /// Force is applied first, then the special-shot effects, zone collider and lightning are
    /// cleared. The camera coroutine is started but not awaited, so it runs alongside the fielding.
    /// </summary>
    private void ApplyForceOnBallForRegularShot()
    {
        //fix for lofted ball
        ball.ApplyForce(shotData);

        if (RunTimeData.instance.SpecialShotButtonPressed)
        {
            ball.EnableSpecialParticle();
            RunTimeData.instance.Batsman.DeactivateSpecialShotEffect();
        }

        // disable zone collider
        RunTimeData.instance.ZoneController.DisableCollider();

        // disable lightning sprite if active
        if (RunTimeData.instance.lightningBolt.gameObject.activeInHierarchy)
        {
            RunTimeData.instance.lightningBolt.gameObject.SetActive(false);
        }

        StartCoroutine(cameraManager.ActivatePhaseThree(shotData.angle, shotData.powerMeter, ball.transform));
    }

    private IEnumerator HandleTooBadTiming()
    {
        // Doubles the animation speed so the swing finishes while the ball carries on.
        batsman.setAnimSpeed(2f);
        /// Simply wait until the batsman get bowled or it will miss 

        while (ball.transform.position.x < stamps.MiddleStampPosition.x && !stamps.StampBroken)
        {
            // need this to get correct outcome if DRS is present
            if (ball.hitOnPad)
            {
                // An LBW appeal happens only with wickets on. In both cases the coroutine ends
                // here, skipping RoutineAfterBallMiss, and ShotRoutine then resumes and calls
                // NotifyInvoker.
                if (shotData.isWicketActive)
                {
                    NotifyForAppeal(WicketType.LBW);
                }

                yield break;
            }

            yield return Waitings.END_OF_FRAME;
        }

        RoutineAfterBallMiss();

        // Broken stumps give ballScore -3 and BOWLED only when wickets are active; otherwise the
        // ball scores 0 with no wicket.
        if (stamps.StampBroken)
        {
            if (shotData.isWicketActive)
            {
                ballScore = -3;
                phaseThreeOutput.wicketType = WicketType.BOWLED;
            }
            else
            {
                ballScore = 0;
                phaseThreeOutput.wicketType = WicketType.NONE;
            }

            MinigameUIController.uiController.disableSpeedSlider();

            cameraManager.SwitchToDynamicCamera();

            yield return Waitings.WAIT_POINT_FIVE;

            cameraManager.StopLookingAtTarget();
        }
    }

    /// <summary>
    /// Shared miss cleanup: resets the batsman and sets the wicket from isWicketActive when the
    /// stumps are broken. Runs and ballScore are zeroed on every path, and the fielders are
    /// released.
    /// </summary>
    private void RoutineAfterBallMiss()
    {
        batsman.ResetAfterMiss();

        if (stamps.StampBroken)
        {
            phaseThreeOutput.wicketType = shotData.isWicketActive ? WicketType.BOWLED : WicketType.NONE;
            phaseThreeOutput.isWideBall = false;
        }
        else
        {
            if (RunTimeData.instance.ZoneController.inWideZone)
            {
                phaseThreeOutput.isWideBall = false;
            }
        }

        phaseThreeOutput.runTaken = 0;
        ballScore = 0;
        fielderManager.EaseFielders();
    }
    #endregion
}
