/*
 * Plays the last stage of a delivery in a single-player batting mini-game, after a
 * `PresentationPhaseInput` has been received through `StartPhaseFour`. On first use it caches
 * scene actors from `RunTimeData`, then branches on the input. Outs pick a routine by wicket type,
 * and each of the five handled types ends in `CommonWalkToPavilion`. Not-outs pick a runs
 * presentation in `ProcessNotOut`. Each of these paths is a chain of coroutines with timed waits
 * that animate players, cameras and UI, and it finishes in `PresentationComplete`. That method
 * resets every actor and sends a `BallResult` to the parent controller. The `input` field is
 * shared state that all routines read after their yields.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class PhaseFourSinglePlayer : MonoBehaviour
{
    //Game Classes 
    BattingMiniGameSinglePlayer controller;
    /// <summary>
    /// Data for the current delivery, replaced on every `StartPhaseFour` call; routines still
    /// running read whatever value it holds when they resume.
    /// </summary>
    PresentationPhaseInput input;

    //Cameras
    CameraAnimationManager cameraManager;

    //Players
    Striker batsman;
    NewBatsman nonStrikerBatsman;
    Bowler bowler;
    Ball ball;
    FielderManager fielderManager;
    StampController stamps;
    /// <summary>
    /// `Fielder` component on the bowler's own object, so the bowler can act as catcher in
    /// caught-and-bowled and as the anchor passed to `FieldersGoAndCelebrate`.
    /// </summary>
    Fielder bowlerAsFielder;

    //cutscene
    FielderPseudoCutScene cutscene;

    //Animation Objects
    public ParticleSystem celebrationParticle;
    public GameObject presentationPanel;
    public Text outcomeText;
    Animator outcomeAnim;

    //Controllers 
    IAudioController audioController;
    IPresentation presentationUI;
    MinigameUIController uiController;
    PhaseTwoSinglePlayer phaseTwo;

    //celebration per fifty
    Dictionary<string, int> celebrationCounts = new Dictionary<string, int>();

    /// <summary>
    /// Needs `presentationPanel` and `outcomeText` set in the Inspector and a
    /// `BattingMiniGameSinglePlayer` on the parent, otherwise these lookups fail before any
    /// delivery runs.
    /// </summary>
    private void Awake()
    {
        audioController = AudioController.GetAudioController();
        presentationUI = presentationPanel.GetComponent<IPresentation>();
        outcomeAnim = outcomeText.GetComponent<Animator>();
        controller = transform.parent.GetComponent<BattingMiniGameSinglePlayer>();
        cutscene = GetComponent<FielderPseudoCutScene>();
        // Depends on sibling order: the parent's child at index 1 must carry
        // `PhaseTwoSinglePlayer`.
        phaseTwo=transform.parent.GetChild(1).GetComponent<PhaseTwoSinglePlayer>();
    }

    private void InitiateData()
    {
        // `batsman` doubles as the "already initialised" flag, so the `RunTimeData` references are
        // fetched once and later calls do nothing.
        if (batsman == null)
        {
            batsman = RunTimeData.instance.Batsman;
            nonStrikerBatsman = RunTimeData.instance.NonStriker;
            bowler = RunTimeData.instance.Bowler;
            stamps = RunTimeData.instance.StampController;
            cameraManager = RunTimeData.instance.cameraAnimManager;
            fielderManager = RunTimeData.instance.FielderManager;
            // The bowler object must also carry a `Fielder` component, or caught-and-bowled has no
            // fielder to celebrate.
            bowlerAsFielder = bowler.GetComponent<Fielder>();
            uiController = MinigameUIController.uiController;
            ball = RunTimeData.instance.Ball;
        }
    }

    #region Calls from the outside world
    public void StartPhaseFour(PresentationPhaseInput inputData)
    {
        // On the very first call `batsman` is still null because `InitiateData` has not run yet,
        // so the special shot effect is cleared only from the second delivery onward.
        if (batsman != null)
        {
            batsman.DeactivateSpecialShotEffect();
        }

        InitiateData();

        // Must be assigned before the branch below, since `IsOut` and every routine read `input`.
        input = inputData;

        UpdateMinigameUI();

        // Pavilion-only input goes straight to the shared ending, skipping `CommonOutReset` and
        // any celebration.
        if (inputData.batsmanPavilionOnly)
        {
            StartCoroutine(CommonWalkToPavilion());
        }
        else if (IsOut())
        {
            ProcessOut();
        }
        else
        {
            StartCoroutine(ProcessNotOut(input.noCommentary));
        }
        // `StartCoroutine` returns at the routine's first yield, so the sling is removed while the
        // presentation is still playing.
        phaseTwo.RemoveSling();
    }


    private void UpdateMinigameUI()
    {
        int scoreToAdd = input.wicketType == WicketType.NONE ? input.ballScore : -1;
    }

    /// <summary>
    /// `CommonOutReset` runs first so the UI and pitch camera animator are off during every out
    /// sequence. Any wicket type other than these five starts no routine, and
    /// `PresentationComplete` is not reached for that delivery.
    /// </summary>
    private void ProcessOut()
    {
        CommonOutReset();

        if (IsBowled())
        {
            StartCoroutine(BowledOutRoutine());
        }
        else if (IsCaughtAndBowled())
        {
            CaughtAndBowledRoutine();
        }
        else if (IsCaught())
        {
            CaughtOutRoutine();
        }
        else if(IsLBW())
        {
            StartCoroutine(LBWRoutine());
        }
        else if (IsRunOut())
        {
            StartCoroutine(CommonWalkToPavilion());
        }
    }

    private bool IsLBW()
    {
        return input.wicketType == WicketType.LBW;
    }

    private bool IsOut()
    {
        // Every wicket type except `NONE` counts as out, including types `ProcessOut` has no
        // branch for.
        return input.wicketType != WicketType.NONE;
    }

    private bool IsCaughtAndBowled()
    {
        return input.wicketType == WicketType.CAUGHT_BOWLED;
    }

    private bool IsBowled()
    {
        return input.wicketType == WicketType.BOWLED;
    }

    private bool IsCaught()
    {
        return input.wicketType == WicketType.CAUGHT;
    }

    private bool IsRunOut()
    {
        return input.wicketType == WicketType.RUN_OUT;
    }
    #endregion
    #region HELPER METHODS FOR THE OUT CONDITION

    /// <summary>
    /// Unlike `CaughtOutRoutine`, this does not call `bowler.celebrate`; the bowler celebrates
    /// through its `Fielder` component instead.
    /// </summary>
    private void CaughtAndBowledRoutine()
    {
        bowlerAsFielder.CelebrateCatch();
        StartCoroutine(CatchCelebrationRoutine(bowlerAsFielder));
    }
    /// <summary>
    /// Marks the ball dead and drops its special particle, sends fielders to celebrate, and waits
    /// `WAIT_POINT_FIVE` before the out audio and `WAIT_TWO` after it. It then stops the orbiting
    /// camera and starts the pavilion walk one frame later.
    /// </summary>
    private IEnumerator BowledOutRoutine()
    {
        ball.IsDead = true;
        ball.DisableSpecialParticle();
        bowler.celebrate();
        FieldersGoAndCelebrate(bowlerAsFielder);
        batsman.PlayAfterOutShock();
        // Restores normal game speed so the scaled-time waits that follow run at their nominal
        // length.
        Time.timeScale = 1f;
        yield return Waitings.WAIT_POINT_FIVE;
        PlayOutAudio();
        yield return Waitings.WAIT_TWO;
        Time.timeScale = 1f;
        cameraManager.StopRotateAroundPlayer();
        yield return Waitings.END_OF_FRAME;
        // Started as a separate coroutine and not yielded, so this routine ends while the walk is
        // still running.
        StartCoroutine(CommonWalkToPavilion());
        yield return null;
    }

    private void CaughtOutRoutine()
    {
        // Uses the fielder flagged `IamTheMan`, falling back to the first fielder.
        Fielder indvidualFielder = FindCelebratingFielder();

        indvidualFielder.CelebrateCatch();

        bowler.celebrate();
        StartCoroutine(CatchCelebrationRoutine(indvidualFielder));
    }



    /// <summary>
    /// After a fixed 3 s hold, the loop eases the camera holder toward facing the batsman.
    /// `lookRotation` is recomputed each frame, so it tracks a moving batsman. The loop exits once
    /// the angle falls below 10 degrees.
    /// </summary>
    private IEnumerator LBWRoutine()
    {
        bowler.celebrate();
        FieldersGoAndCelebrate(bowlerAsFielder);
        PlayOutAudio();
        yield return  new WaitForSeconds(3f);
        cameraManager.StopRotateAroundPlayer();
        Vector3 direction = batsman.transform.position - cameraManager.getDynamicCameraHolder().position;
        Vector3 forwardA = direction.normalized;
        Quaternion lookRotation = Quaternion.LookRotation(forwardA);
        // Captured before the loop, so the position lerp keeps pulling the holder back to where it
        // stood when turning began.
        Vector3 upPosition = cameraManager.getDynamicCameraHolder().position;
        while (Quaternion.Angle(cameraManager.getDynamicCameraHolder().rotation,lookRotation)>10f)
        {
            cameraManager.getDynamicCameraHolder().position = Vector3.Lerp(cameraManager.getDynamicCameraHolder().position, upPosition, Time.deltaTime * 3f);
            forwardA = (batsman.transform.position - cameraManager.getDynamicCameraHolder().position).normalized;
            lookRotation = Quaternion.LookRotation(forwardA);
            // The lerp factor `deltaTime*3` closes about 5% of the remaining angle per frame at 60
            // fps. From 90 degrees that takes roughly 43 frames, about 0.7 s, to drop under the
            // 10-degree threshold.
            cameraManager.getDynamicCameraHolder().rotation = Quaternion.Lerp(cameraManager.getDynamicCameraHolder().rotation, lookRotation, Time.deltaTime * 3f);
            yield return Waitings.END_OF_FRAME;
        }
        yield return Waitings.END_OF_FRAME;

        StartCoroutine(CommonWalkToPavilion());
    }
    /// <summary>
    /// The camera keeps orbiting for 0.6 s after the out audio, then is stopped. Further holds of a
    /// frame, `WAIT_POINT_ONE`, 0.3 s and 1.6 s follow before all fielders celebrate and the
    /// pavilion walk begins.
    /// </summary>
    private IEnumerator CatchCelebrationRoutine(Fielder celebrationFielder)
    {
        Time.timeScale = 1f;
        PlayOutAudio();
        yield return new WaitForSeconds(0.6f);
        cameraManager.StopRotateAroundPlayer();
        yield return Waitings.END_OF_FRAME;
        yield return Waitings.WAIT_POINT_ONE;
        yield return new WaitForSeconds(0.3f);
        yield return new WaitForSeconds(1.6f);
        Time.timeScale = 1f;
        cameraManager.StopRotateAroundPlayer();
        yield return Waitings.END_OF_FRAME;

     
        FieldersGoAndCelebrate(bowlerAsFielder);
        StartCoroutine(CommonWalkToPavilion());
        yield return null;
    }

    #endregion

    #region Common Out and Ending Operations

    /// <summary>
    /// Shared endpoint of every handled out and of pavilion-only input: starts the transition
    /// camera at once, waits `WAIT_ONE`, then finishes the delivery.
    /// </summary>
    private IEnumerator CommonWalkToPavilion()
    {
        cameraManager.StartTransitionCamera(0f);
        yield return Waitings.WAIT_ONE;
        CommonOutEnding();
    }

    private void CommonOutReset()
    {
        cameraManager.ReturnToDefaultFOV();
        // Paired with `PresentationComplete`, which re-enables this animator at the end of every
        // path.
        cameraManager.pitchCameraAnimator.enabled = false;
        uiController.disableMinigameUI();
    }

    private void CommonOutEnding()
    {
        presentationUI.Reset();
        cameraManager.StopRotateAroundPlayer();
        // `NotifyInvoker` reports 0 runs for any wicket. With wicket type `NONE`, as pavilion-only
        // input can have, it passes on this -1 as the run value.
        input.ballScore = -1;
        PresentationComplete();
    }

    private void WalkToPavillionInfos()
    {
        if (input.isNonstriker)
        {
            presentationUI.ShowOut(input.nonstriker, input.bowler);
            nonStrikerBatsman.walkToPavillion();
        }
        else
        {
            presentationUI.ShowOut(input.batsman, input.bowler);
            batsman.walkToPavillion();
        }
      
    }

    /// <summary>
    /// Returns the first fielder whose `IamTheMan` is set, otherwise the first in the array. The
    /// array therefore needs at least one fielder.
    /// </summary>
    private Fielder FindCelebratingFielder()
    {
        Fielder[] allFielders = fielderManager.getAllFielders();

        for (int i = 0; i < allFielders.Length; i++)
        {
            if (allFielders[i].IamTheMan)
            {
                return allFielders[i];
            }
        }
        return allFielders[0];
    }

    private void FieldersGoAndCelebrate(Fielder fielder)
    {

        Fielder[] allFielders = fielderManager.getAllFielders();

        for (int i = 0; i < allFielders.Length; i++)
        {
            // Each fielder is given its own current position, so fielders celebrate where they
            // stand rather than gathering at one spot.
            allFielders[i].GoAndCelebrate(allFielders[i].transform.position);
        }
    }

    private void CelebrationForOneRun()
    {
        Fielder[] allFielders = fielderManager.getAllFielders();

        // Called for zero-run deliveries from `PresentationNormal`.
        for (int i = 0; i < allFielders.Length; i++)
        {
            allFielders[i].CelebrationForOneRun(allFielders[i].transform.position);
        }
    }



    private void StopChassingBall()
    {
        foreach (var fielder in fielderManager.getAllFielders())
        {
            fielder.StopFielding();
        }
    }

    #endregion

    #region NOT OUT STATE START

    /// <summary>
    /// Each branch sends the bowler back to the start position first. The presentation coroutine is
    /// yielded, so analytics and `PresentationComplete` run only after it finishes.
    /// </summary>
    IEnumerator ProcessNotOut(bool noCommentary)
    {
        if (IsBoundary())
        {
            bowler.walkToStartPosition();
            yield return StartCoroutine(PresentationFour());
            AnalyticsManager.Controller().FourRuns();
        }
        else if (IsOverBoundary())
        {
            bowler.walkToStartPosition();
            yield return StartCoroutine(PresentationSix());
            AnalyticsManager.Controller().SixRuns();
        }
        else
        {
            bowler.walkToStartPosition();
            yield return StartCoroutine(PresentationNormal(noCommentary));
        }
        PresentationComplete();
    }

    private bool CelebrationAvailable()
    {
        if (input.batsman.runTaken < 50)
        {
            return false;
        }

        if (celebrationCounts.ContainsKey(input.batsman.name))
        {
            int fiftyCount = input.batsman.runTaken / 50;
            int count = celebrationCounts[input.batsman.name];

            if (count == fiftyCount)
            {
                return false;
            }
            celebrationCounts[input.batsman.name] = fiftyCount;
            return true;
        }
        else
        {
            celebrationCounts.Add(input.batsman.name, 1);
            return true;
        }
    }

    private bool IsBoundary()
    {
        // A score of exactly 4 is checked before `IsOverBoundary`, so it never reaches the six
        // presentation.
        return input.ballScore == 4;
    }

    private bool IsOverBoundary()
    {
        // Any score of 5 or more gets the six presentation and `SixRuns` analytics; a score of 5,
        // for example, shows the six sprite.
        return input.ballScore >= 5;
    }

    private void RBWCommenatry()
    {
    }

    /// <summary>
    /// Reached for scores below 4. The runs sound plays for every score, but only 0 to 3 show a UI
    /// element. A negative score shows nothing yet still waits 1.85 s before the reset.
    /// </summary>
    IEnumerator PresentationNormal(bool noCommentary)
    {
        if (!noCommentary)
        {
            RBWCommenatry();
        }
        audioController.PlayMinigameSounds(MinigameSounds.RUNS);
        if (input.ballScore == 0)
        {
            presentationUI.ShowNoRun();
            // On a dot ball the fielders play their one-run reaction as well as the no-run
            // display.
            CelebrationForOneRun();
            audioController.PlayZeroCommentary();
        }
        else if (input.ballScore == 1)
        {
            audioController.PlayOneCommentary();
            presentationUI.ShowOne();
            presentationUI.ShowStackableRuns();
            AnalyticsManager.Controller().OneRun();
        }
        else if (input.ballScore == 2)
        {
            audioController.PlayOneCommentary();
            presentationUI.ShowTwo();
            presentationUI.ShowStackableRuns();
            AnalyticsManager.Controller().TwoRuns();
        }
        else if (input.ballScore == 3)
        {
            audioController.PlayOneCommentary();
            presentationUI.ShowThree();
            presentationUI.ShowStackableRuns();
        }
        // Fixed hold so the runs display stays visible before `presentationUI.Reset` clears it.
        yield return new WaitForSeconds(1.85f);
        presentationUI.Reset();
        yield return null;
    }

    IEnumerator wideBallRoutine()
    {
        presentationUI.ShowStackableRuns();
        cameraManager.SwitchToDynamicCamera();
        cameraManager.ReturnToDefaultFOV();
        outcomeText.text = "Wide Ball";
        outcomeAnim.SetTrigger("show");
        yield return Waitings.WAIT_ONE_POINT_FIVE;
        yield return Waitings.WAIT_ONE_POINT_FIVE;
        outcomeText.text = string.Empty;
        cameraManager.StopRotateAroundPlayer();
    }
    IEnumerator NoBallRoutine()
    {
        presentationUI.ShowStackableRuns();
        outcomeText.text = "No Ball + " + new BallOutCome(input.ballScore).ToString();
        outcomeAnim.SetTrigger("show");
        yield return Waitings.WAIT_ONE;
        outcomeText.text = string.Empty;
        cameraManager.SwitchToDynamicCamera();
        cameraManager.ReturnToDefaultFOV();
        yield return Waitings.WAIT_POINT_FIVE;
        yield return new WaitForSeconds(3.5f);
        cameraManager.StopRotateAroundPlayer();
    }
    /// <summary>
    /// Adds to the four count on the input's batsman record before any wait. The sequence is a
    /// `WAIT_FOUR` celebration, then hiding the UI, resetting fielder animations, showing the
    /// sprite, a transition camera over 2, the reset and a final camera stop.
    /// </summary>
    IEnumerator PresentationFour()
    {
        presentationUI.ShowStackableRuns();
        batsman.CelebrationFour();
        input.batsman.four++;
        yield return Waitings.WAIT_FOUR;
        uiController.disableMinigameUI();
        cameraManager.ReturnToDefaultFOV();
        FielderActivity();
        yield return Waitings.WAIT_POINT_FIVE;
        presentationUI.ShowFourSprite();
        PlayFourAudio();
        // A no-ball four holds the sprite for an extra `WAIT_TWO`.
        if (input.isNoBall)
        {
            yield return Waitings.WAIT_TWO;
        }
        yield return Waitings.WAIT_POINT_FIVE;
        cameraManager.StartTransitionCamera(2f);
        yield return Waitings.WAIT_TWO;
        presentationUI.Reset();
        yield return Waitings.WAIT_ONE;
        cameraManager.StopRotateAroundPlayer();
        yield return Waitings.END_OF_FRAME;
    }

    /// <summary>
    /// Same shape as `PresentationFour`, but with a shorter `WAIT_POINT_SEVEN` opening celebration
    /// and no transition camera call.
    /// </summary>
    IEnumerator PresentationSix()
    {
        presentationUI.ShowStackableRuns();
        batsman.celebrationSix();
        input.batsman.six++;
        yield return Waitings.WAIT_POINT_SEVEN;
        uiController.disableMinigameUI();
        cameraManager.ReturnToDefaultFOV();
        FielderActivity();
        yield return Waitings.WAIT_POINT_FIVE;
        presentationUI.ShowSixSprite();
        PlaySixAudio();
        if (input.isNoBall)
        {
            yield return Waitings.WAIT_TWO;
        }
        yield return Waitings.END_OF_FRAME;
        yield return Waitings.WAIT_TWO;
        presentationUI.Reset();
        yield return Waitings.WAIT_ONE;
        cameraManager.StopRotateAroundPlayer();
        yield return Waitings.END_OF_FRAME;
    }

    RotateAroundConfig BuildUmpireConfig()
    {
        return new RotateAroundConfig
        {
            radius = 2f,
            initialAngle = 45f,
            angularSpeed = 18f,
            offset = Vector3.up,
            positionOffset = Vector3.up,
            moveSpeed = 10f,
        };
    }

    RotateAroundConfig BuildBatsmanCelebrationConfig()
    {
        return new RotateAroundConfig
        {
            playerTransform = batsman.transform,
            radius = 4f,
            angularSpeed = 90f,
            offset = Vector3.up,
            positionOffset = new Vector3(0f, 0.5f, 0f),
            moveSpeed = 10f
        };
    }

    /// <summary>
    /// The routine that is played every 50 and 100. 
    /// </summary>
    IEnumerator PresentationRoutineCelebration()
    {
        uiController.disableMinigameUI();
        celebrationParticle.Play();
        batsman.Celebrate();
        bowler.walkToStartPosition();
        Time.timeScale = 1f;
        yield return Waitings.WAIT_ONE;
        cameraManager.StartTransitionCamera(2.5f);
        presentationUI.ShowCelebration(input.batsman);
        yield return new WaitForSeconds(3.5f);
        Time.timeScale = 1f;
        cameraManager.StopRotateAroundPlayer();
        celebrationParticle.Stop();
        presentationUI.Reset();
    }

    #endregion

    #region Finalisation

    /// <summary>
    /// Builds the result handed to the parent controller. Runs count only when not out: a wicket
    /// with `ballScore` 2 gives run 0 and isWicket true. A no-ball four gives run 4 with
    /// isLegalDelivery false, and a wide is also marked not legal.
    /// </summary>
    private void NotifyInvoker()
    {
        BallResult result = new BallResult();

        result.run = input.wicketType == WicketType.NONE ? input.ballScore : 0;
        result.isWicket = input.wicketType != WicketType.NONE;
        result.isWide = input.isWideBall;
        result.isNonstrikerOut = input.isNonstriker;
 
        if (result.isWide || input.isNoBall)
        {
            result.isLegalDelivery = false;
        }
        else
        {
            result.isLegalDelivery = true;
        }
        // The charge-up is reset before the controller is notified, so the next phase starts with
        // it cleared.
        batsman.ResetChargeUp();
        controller.PhaseFourComplete(result);
    }

    /// <summary>
    /// Every actor is reset before `NotifyInvoker` runs, so the controller receives the result only
    /// once the scene is back in its default state.
    /// </summary>
    private void PresentationComplete()
    {
        //Reseting Batsman and Bowler and Fielders Anims States
        batsman.resetAnim();
        cameraManager.pitchCameraAnimator.enabled = true;
        bowler.actAsBowler();
        bowler.ResetBowler();
        fielderManager.ResetFielders();
        stamps.ResetStamp();
        // Both stamp controllers are reset: the one cached in `stamps` and the bowler-side one
        // read fresh from `RunTimeData`.
        RunTimeData.instance.BowlerStampController.ResetStamp();
        NotifyInvoker();
    }
    #endregion

    #region AUDIO METHODS

    private void PlayOutAudio()
    {
    }

    private void PlayFourAudio()
    {
    }

    private void PlaySixAudio()
    {
    }

    #endregion

    RotateAroundConfig BuildCatchConfig(Transform playerTransform)
    {
        return new RotateAroundConfig
        {
            playerTransform = playerTransform,
            radius = 2f,
            angularSpeed = 0f,
            initialAngle = fielderAngleCalculation(playerTransform),
            offset = new Vector3(0f, 2f, 0f),
            positionOffset = new Vector3(0f, 1.5f, 0f),
            moveSpeed = 50f
        };
    }

    RotateAroundConfig BuildCatchConfigRotation(Transform playerTransform)
    {
        return new RotateAroundConfig
        {
            playerTransform = playerTransform,
            radius = 3f,
            angularSpeed = 20f,
            initialAngle = fielderAngleCalculation(playerTransform)+90f,
            offset = new Vector3(0f, 1.5f, 0f),
            positionOffset = new Vector3(0f, 4.5f, 0f),
            moveSpeed = 50f
        };
    }
    float fielderAngleCalculation(Transform transform)
    {
        float result = 0f;
        float angleWithMiddleStamp = Vector3.Angle(transform.forward, stamps.middleStamp.forward);
        if (transform.position.z>0f)
        {
            result = 90f - angleWithMiddleStamp; 
        }
        else
        {
            result =90f+ angleWithMiddleStamp;
        }
        return result;

    }

    RotateAroundConfig BuildBowledConfig()
    {
        return new RotateAroundConfig()
        {
            playerTransform = stamps.middleStamp,
            radius = 2f,
            angularSpeed = 0f,
            initialAngle = 75f,
            offset = new Vector3(0f, 1.5f, 0f),
            positionOffset = new Vector3(0f, 3f, 0f),
            moveSpeed = 100f
        };
    }

    RotateAroundConfig BuildWalkPavilionConfig(Transform batsmanTransform)
    {
        return new RotateAroundConfig()
        {
            playerTransform = batsmanTransform,
            radius = 4f,
            angularSpeed = -78f,
            offset = new Vector3(0f, 1.5f, 0f),
            positionOffset = new Vector3(0f, 3f, 0f),
            yVelocity =0.5f,
            moveSpeed = 10f,
        };
    }

    RotateAroundConfig BuildWalkPavilionRotStopConfig()
    {
        return new RotateAroundConfig()
        {
            playerTransform =input.isNonstriker?nonStrikerBatsman.transform:batsman.transform,
            radius = 5f,
            angularSpeed = 0f,
            initialAngle = 180f,
            offset = new Vector3(0f, 1.5f, 0f),
            positionOffset = new Vector3(0f, 3.2f, 0f),
            yVelocity = 0.5f,
            moveSpeed = 10f
        };
    }

    /// <summary>
    /// Used on fours and sixes to pull fielders out of any celebration. Each fielder must carry an
    /// `Animator`, since the `notOutB` trigger is set on it directly.
    /// </summary>
    private void FielderActivity()
    {
        Fielder[] allFielders = fielderManager.getAllFielders();

        for (int i = 0; i < allFielders.Length; i++)
        {
            Animator ani = allFielders[i].GetComponent<Animator>();
            ani.SetTrigger("notOutB");
            allFielders[i].StopCelebration();
        }
    }


   }
