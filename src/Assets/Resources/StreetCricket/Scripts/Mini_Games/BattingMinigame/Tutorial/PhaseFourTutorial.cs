/*
 * Runs the closing presentation of a tutorial batting ball: it turns the ball's outcome into
 * camera moves, umpire signals, player and fielder animations and score pop-ups, then resets the
 * scene and reports the result. StartPhaseFour is the entry point; it caches scene objects, then
 * takes one of three routes: straight to the pavilion walk, a dismissal routine chosen by wicket
 * type, or a runs presentation chosen by ball score. Every dismissal route ends in
 * CommonWalkToPavilion and the not-out route ends in ProcessNotOut. Both routes converge on
 * PresentationComplete, which resets bowler, fielders and stumps before NotifyInvoker builds a
 * BallResult for the parent controller. The input field is shared state set at the start of each
 * ball and read by almost every method.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PhaseFourTutorial : MonoBehaviour
{
    BattingMinigameTutorial controller;
    PresentationPhaseInput input;
    CameraAnimationManager cameraManager;
    Striker batsman;
    NewBatsman nonStrikerBatsman;
    Bowler bowler;
    Ball ball;
    FielderManager fielderManager;
    StampController stamps;
    Fielder bowlerAsFielder;
    public Animator umpireAnim;
    public ParticleSystem celebrationParticle;
    public GameObject presentationPanel;
    public Text outcomeText;
    Animator outcomeAnim;
    IAudioController audioController;
    IPresentation presentationUI;
    MinigameUIController uiController;
    PhaseTwoTutorial phaseTwo;
    /// <summary>
    /// Maps a batsman name to how many milestone celebrations CelebrationAvailable has already
    /// granted that batsman.
    /// </summary>
    Dictionary<string, int> celebrationCounts = new Dictionary<string, int>();
    public MinigameTutorialController tutorial;

    /// <summary>
    /// Finds the parent BattingMinigameTutorial and the PhaseTwoTutorial on the parent's second
    /// child (index 1), so this object depends on that sibling order.
    /// </summary>
    private void Awake()
    {
        audioController = AudioController.GetAudioController();
        presentationUI = presentationPanel.GetComponent<IPresentation>();
        outcomeAnim = outcomeText.GetComponent<Animator>();
        controller = transform.parent.GetComponent<BattingMinigameTutorial>();
        phaseTwo = transform.parent.GetChild(1).GetComponent<PhaseTwoTutorial>();
    }

    /// <summary>
    /// Pulls the shared match objects from RunTimeData lazily, because they may not exist yet when
    /// Awake runs. Once batsman is set, later calls skip the block.
    /// </summary>
    void InitiateData()
    {
        if (batsman == null)
        {
            batsman = RunTimeData.instance.Batsman;
            nonStrikerBatsman = RunTimeData.instance.NonStriker;
            bowler = RunTimeData.instance.Bowler;
            stamps = RunTimeData.instance.StampController;
            cameraManager = RunTimeData.instance.cameraAnimManager;
            fielderManager = RunTimeData.instance.FielderManager;
            bowlerAsFielder = bowler.GetComponent<Fielder>();
            uiController = MinigameUIController.uiController;
            ball = RunTimeData.instance.Ball;
        }
    }

    /// <summary>
    /// Runs one ball's presentation from inputData. The coroutines started here run only to their
    /// first yield before RemoveSling is called.
    /// </summary>
    public void StartPhaseFour(PresentationPhaseInput inputData)
    {

        // On the very first ball batsman is still null, so the special-shot effect is only cleared
        // from the second call on.
        if (batsman != null)
        {

            batsman.DeactivateSpecialShotEffect();
            
        }

        InitiateData();
        input = inputData;
        UpdateMinigameUI();
        // The pavilion-only flag takes priority over the wicket type and skips any dismissal
        // animation.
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

        phaseTwo.RemoveSling();
    }

    void UpdateMinigameUI()
    {
        int isOn = input.wicketType == WicketType.NONE ? input.ballScore : -1;
        string playerName = !controller.IsBattingMinigame() ? input.bowler.name : input.batsman.name;

    }

    /// <summary>
    /// Stops on-field activity and the minigame UI, then picks a dismissal routine by wicket type.
    /// Caught-and-bowled is tested before caught so the bowler, not a fielder, gets the catch
    /// celebration.
    /// </summary>
    void ProcessOut()
    {
        audioController.PlayMinigameFielderChatter(true);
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

    bool IsLBW()
    {
        return input.wicketType == WicketType.LBW;
    }

    bool IsOut()
    {
        return input.wicketType != WicketType.NONE;
    }

    bool IsCaughtAndBowled()
    {
        return input.wicketType == WicketType.CAUGHT_BOWLED;
    }

    bool IsBowled()
    {
        return input.wicketType == WicketType.BOWLED;
    }

    bool IsCaught()
    {
        return input.wicketType == WicketType.CAUGHT;
    }

    bool IsRunOut()
    {
        return input.wicketType == WicketType.RUN_OUT;
    }

    /// <summary>
    /// The bowler is both the catcher and the camera target in this routine.
    /// </summary>
    void CaughtAndBowledRoutine()
    {
        bowlerAsFielder.CelebrateCatch();
        StartCoroutine(CatchCelebrationRoutine(bowlerAsFielder));
    }

    /// <summary>
    /// Bowled sequence: the ball is marked dead, the bowler and fielders celebrate, and a fixed
    /// camera is placed on the middle stump before the batsman's shock reaction.
    /// </summary>
    IEnumerator BowledOutRoutine()
    {
        ball.IsDead = true;
        ball.DisableSpecialParticle();
        bowler.celebrate();
        FieldersGoAndCelebrate(bowlerAsFielder);
        cameraManager.RotateAroundPlayer(BuildBowledConfig());

        batsman.PlayAfterOutShock();
       
        // Time.timeScale is set to normal speed because WaitForSeconds-style waits are scaled by
        // it.
        Time.timeScale = 1f;

        yield return Waitings.WAIT_POINT_FIVE;

        PlayOutAudio();
        yield return Waitings.WAIT_TWO;

        Time.timeScale = 1f;
        cameraManager.StopRotateAroundPlayer();
        yield return Waitings.END_OF_FRAME;

        StartCoroutine(CommonWalkToPavilion());
        yield return 0;
    }

    /// <summary>
    /// Uses the fielder flagged by IamTheMan as the catcher, falling back to the first fielder.
    /// </summary>
    void CaughtOutRoutine()
    {
        Fielder catchFielder = FindCelebratingFielder();
        catchFielder.CelebrateCatch();
        bowler.celebrate();
        StartCoroutine(CatchCelebrationRoutine(catchFielder));
    }

    /// <summary>
    /// LBW sequence: a 3-second fixed shot on the umpire, then the camera turns back to the batsman
    /// before the pavilion walk.
    /// </summary>
    IEnumerator LBWRoutine()
    {
        bowler.celebrate();
        FieldersGoAndCelebrate(bowlerAsFielder);
        cameraManager.RotateAroundPlayer(BuildCatchConfig(umpireAnim.transform));
        PlayOutAudio();

        yield return new WaitForSeconds(3.0f);
        cameraManager.StopRotateAroundPlayer();

        Vector3 playerDirection = batsman.transform.position - cameraManager.getDynamicCameraHolder().position;
        Vector3 forward = playerDirection.normalized;
        Quaternion lookRotation = Quaternion.LookRotation(forward);
        // The holder's position is captured once here, so the lerp below holds it near where the
        // umpire shot ended while only the rotation changes.
        Vector3 upPosition = cameraManager.getDynamicCameraHolder().position;

        // Each frame turns the holder 3*deltaTime of the way toward the batsman. The look
        // direction is recomputed every frame so a moving batsman stays tracked, and the loop
        // exits when the angle drops to 10 degrees or less.
        while (Quaternion.Angle(cameraManager.getDynamicCameraHolder().rotation, lookRotation) > 10)
        {
            cameraManager.getDynamicCameraHolder().position = Vector3.Lerp(cameraManager.getDynamicCameraHolder().position, upPosition, Time.deltaTime * 3f);

            forward = (batsman.transform.position - cameraManager.getDynamicCameraHolder().position).normalized;
            lookRotation = Quaternion.LookRotation(forward);
            cameraManager.getDynamicCameraHolder().rotation = Quaternion.Lerp(cameraManager.getDynamicCameraHolder().rotation, lookRotation, Time.deltaTime * 3.0f);

            yield return Waitings.END_OF_FRAME;
        }
        yield return Waitings.END_OF_FRAME;

        StartCoroutine(CommonWalkToPavilion());
    }

    /// <summary>
    /// Catch sequence: a fixed 0.6-second shot on the catcher, a short pause, then a 1.6-second
    /// slow orbit offset 90 degrees. After that all fielders celebrate and the pavilion walk
    /// starts.
    /// </summary>
    IEnumerator CatchCelebrationRoutine(Fielder celebrationFielder)
    {
        cameraManager.RotateAroundPlayer(BuildCatchConfig(celebrationFielder.transform));
        Time.timeScale = 1f;
        PlayOutAudio();
        yield return new WaitForSeconds(0.6f);
        cameraManager.StopRotateAroundPlayer();
        yield return Waitings.END_OF_FRAME;
        yield return Waitings.WAIT_POINT_ONE;
        yield return new WaitForSeconds(0.3f);
        cameraManager.RotateAroundPlayer(BuildCatchConfigRotation(celebrationFielder.transform));
        yield return new WaitForSeconds(1.6f);
        
        Time.timeScale = 1f;
        cameraManager.StopRotateAroundPlayer();
        yield return Waitings.END_OF_FRAME;

        FieldersGoAndCelebrate(bowlerAsFielder);

        StartCoroutine(CommonWalkToPavilion());
        yield return 0;
    }

    /// <summary>
    /// Shared finish for every dismissal path: starts the camera transition, waits, then resets and
    /// reports the ball.
    /// </summary>
    IEnumerator CommonWalkToPavilion()
    {
        cameraManager.StartTransitionCamera(0f);
        yield return Waitings.WAIT_ONE;
        CommonOutEnding();
    }

    /// <summary>
    /// Gives the umpire the "out" trigger and disables the pitch camera animator.
    /// PresentationComplete enables that animator again.
    /// </summary>
    void CommonOutReset()
    {
        cameraManager.ReturnToDefaultFOV();
        cameraManager.pitchCameraAnimator.enabled = false;
        umpireAnim.SetTrigger("out");
        uiController.disableMinigameUI();
    }

    /// <summary>
    /// ballScore is set to -1 before reporting, but NotifyInvoker already reports zero runs
    /// whenever a wicket type is set.
    /// </summary>
    void CommonOutEnding()
    {
        presentationUI.Reset();
        cameraManager.StopRotateAroundPlayer();
        input.ballScore = -1;
        PresentationComplete();
    }

    /// <summary>
    /// Frames and shows whichever batsman was dismissed, choosing the non-striker when
    /// input.isNonstriker is set.
    /// </summary>
    void WalkToPavillionInfos()
    {
        if (input.isNonstriker)
        {
            cameraManager.RotateAroundPlayer(BuildWalkPavilionConfig(nonStrikerBatsman.transform));
            presentationUI.ShowOut(input.nonstriker, input.bowler);

            nonStrikerBatsman.walkToPavillion();
        }
        else
        {
            cameraManager.RotateAroundPlayer(BuildWalkPavilionConfig(batsman.transform));
            presentationUI.ShowOut(input.batsman, input.bowler);

            batsman.walkToPavillion();
        }
    }

    Fielder FindCelebratingFielder()
    {
        Fielder[] fielders = fielderManager.getAllFielders();
        for (int i = 0; i < fielders.Length; i++)
        {
            if (fielders[i].IamTheMan)
            {
                return fielders[i];
            }
        }

        return fielders[0];
    }

    /// <summary>
    /// The fielder argument is not read. Every fielder is sent to celebrate at its own current
    /// position.
    /// </summary>
    void FieldersGoAndCelebrate(Fielder fielder)
    {
        Fielder[] fielders = fielderManager.getAllFielders();
        for (int i = 0; i < fielders.Length; i++)
        {
            fielders[i].GoAndCelebrate(fielders[i].transform.position);
        }
    }

    void CelebrationForOneRun()
    {
        Fielder[] fielders = fielderManager.getAllFielders();
        for (int i = 0; i < fielders.Length; i++)
        {
            fielders[i].CelebrationForOneRun(fielders[i].transform.position);
        }
    }

    void StopChassingBall()
    {
        foreach (Fielder fielder in fielderManager.getAllFielders())
        {
            fielder.StopFielding();
        }
    }

    /// <summary>
    /// Picks the four, six or normal presentation and waits for it to finish. It then updates
    /// tutorial progress before resetting and reporting the ball.
    /// </summary>
    IEnumerator ProcessNotOut(bool noCommentary)
    {
        if (IsBoundary())
        {
            bowler.walkToStartPosition();
            yield return Waitings.END_OF_FRAME;
            yield return StartCoroutine(PresentationFour());
        }
        else if (IsOverBoundary())
        {
            bowler.walkToStartPosition();
            yield return Waitings.END_OF_FRAME;
            yield return StartCoroutine(PresentationSix());
        }
        else
        {
            bowler.walkToStartPosition();
            yield return StartCoroutine(PresentationNormal(noCommentary));
        }
        // A super-stack counts only when the ball scored more than 1, the tutorial offers a super
        // stack and the presentation UI reports the stack as successful.
        if (input.ballScore>1&&tutorial.SuperStackAvailable() && presentationUI.StackSuccessful())
        {
            tutorial.StackCompleted();
        }
        tutorial.TutorialScoreCompletionCheck();
        tutorial.UpdateCheckBoxPanel();
        PresentationComplete();
    }

    /// <summary>
    /// Returns true once for each new 50-run step. Example: runTaken 49 returns false. At 60 the
    /// name is added with count 1 and it returns true. At 120, 120/50=2 differs from 1, so 2 is
    /// stored and it returns true. At 130, 2==2 returns false.
    /// </summary>
    bool CelebrationAvailable()
    {
        if (input.batsman.runTaken < 50)
        {
            return false;
        }
        else if (celebrationCounts.ContainsKey(input.batsman.name))
        {
            int hundredCount = input.batsman.runTaken / 50;
            int count = celebrationCounts[input.batsman.name];
            if (count == hundredCount)
            {
                return false;
            }
            else
            {
                celebrationCounts[input.batsman.name] = hundredCount;
                return true;
            }
        }
        else
        {
            celebrationCounts.Add(input.batsman.name, 1);
            return true;
        }
    }

    bool IsBoundary()
    {
        return input.ballScore == 4;
    }

    /// <summary>
    /// Any score of 5 or more uses the six presentation. IsBoundary is checked first, so exactly 4
    /// never reaches here.
    /// </summary>
    bool IsOverBoundary()
    {
        return input.ballScore >= 5;
    }

    void RBWCommenatry()
    {
    }

    /// <summary>
    /// Shows the 0 to 3 run outcome. Other scores get only the run sound and camera transition,
    /// then the UI resets after about 1.85 seconds.
    /// </summary>
    IEnumerator PresentationNormal(bool noCommentary)
    {

        if (!noCommentary)
        {
            RBWCommenatry();
        }

        audioController.PlayMinigameSounds(MinigameSounds.RUNS);
        yield return Waitings.WAIT_POINT_FIVE;
        // A dot ball plays the fielders' CelebrationForOneRun reaction and the zero commentary.
        // Scores of 1, 2 and 3 share the one-run commentary.
        if (input.ballScore == 0)
        {
            presentationUI.ShowNoRun();
            CelebrationForOneRun();
            audioController.PlayZeroCommentary();

        }
        else if (input.ballScore == 1)
        {
            audioController.PlayOneCommentary();
            presentationUI.ShowOne();
        }
        else if (input.ballScore == 2)
        {
            audioController.PlayOneCommentary();
            presentationUI.ShowTwo();
        }
        else if (input.ballScore == 3)
        {
            audioController.PlayOneCommentary();
            presentationUI.ShowThree();
        }

        cameraManager.StartTransitionCamera(1);
        yield return new WaitForSeconds(1.85f);
        presentationUI.Reset();
        yield return 0;
    }

    /// <summary>
    /// Wide-ball sequence: an umpire orbit with the "wide" signal and an on-screen "Wide Ball"
    /// label, which is cleared after the camera transition.
    /// </summary>
    IEnumerator wideBallRoutine()
    {
        yield return Waitings.WAIT_POINT_ONE;
        presentationUI.ShowStackableRuns();
        cameraManager.SwitchToDynamicCamera();
        cameraManager.ReturnToDefaultFOV();
        cameraManager.RotateAroundPlayer(BuildUmpireConfig());
        umpireAnim.SetTrigger("wide");
        outcomeText.text = "Wide Ball";
        outcomeAnim.SetTrigger("show");
        yield return Waitings.WAIT_ONE_POINT_FIVE;
        cameraManager.StartTransitionCamera(umpireAnim.GetCurrentAnimatorClipInfo(0).Length - 0.5f);
        yield return Waitings.WAIT_ONE_POINT_FIVE;
        outcomeText.text = string.Empty;
        cameraManager.StopRotateAroundPlayer();

    }

    /// <summary>
    /// No-ball sequence: it shows the stackable runs first, then orbits the umpire giving the
    /// "noBall" signal.
    /// </summary>
    IEnumerator NoBallRoutine()
    {
        yield return Waitings.WAIT_POINT_ONE;

        presentationUI.ShowStackableRuns();
        audioController.PlayMinigameSounds(MinigameSounds.RUNS);
        yield return Waitings.WAIT_ONE;

        outcomeText.text = string.Empty;
        cameraManager.SwitchToDynamicCamera();
        cameraManager.ReturnToDefaultFOV();
        cameraManager.RotateAroundPlayer(BuildUmpireConfig());
        umpireAnim.SetTrigger("noBall");
        yield return Waitings.WAIT_POINT_FIVE;
        // The transition time is the umpire's current animator state length minus half a second.
        cameraManager.StartTransitionCamera(umpireAnim.GetCurrentAnimatorStateInfo(0).length - 0.5f);
        yield return new WaitForSeconds(3.5f);
        cameraManager.StopRotateAroundPlayer();
    }

    /// <summary>
    /// Four presentation: batsman celebration and commentary, then an umpire orbit with the "four"
    /// signal and the four sprite. The batsman's four count goes up by one.
    /// </summary>
    IEnumerator PresentationFour()
    {
        // FourScored is only credited to the tutorial when GollyUIController's Ball value is above
        // 1.
        if(GollyUIController.gollyUIController.Ball > 1)
        {
            tutorial.FourScored();
        }
        yield return Waitings.WAIT_POINT_ONE;
        presentationUI.ShowStackableRuns();
        batsman.CelebrationFour();
        audioController.PlayFourCommentary();
        input.batsman.four += 1;
        yield return Waitings.WAIT_FOUR;
        uiController.disableMinigameUI();
        cameraManager.ReturnToDefaultFOV();
        cameraManager.RotateAroundPlayer(BuildUmpireConfig());
        umpireAnim.SetTrigger("four");
        FielderActivity();
        yield return Waitings.WAIT_POINT_FIVE;
        presentationUI.ShowFourSprite();
        PlayFourAudio();
        cameraManager.StartTransitionCamera(1);
        yield return Waitings.WAIT_ONE;
        presentationUI.Reset();
        yield return Waitings.WAIT_ONE;
        cameraManager.StopRotateAroundPlayer();
        yield return Waitings.END_OF_FRAME;
    }

    /// <summary>
    /// Six presentation: same timeline as the four apart from a shorter first wait. It uses the six
    /// animations, sprite and counter, and SixScored has the same Ball &gt; 1 condition.
    /// </summary>
    IEnumerator PresentationSix()
    {
        if (GollyUIController.gollyUIController.Ball > 1)
        {
            tutorial.SixScored();
        }
        yield return Waitings.WAIT_POINT_ONE;
        presentationUI.ShowStackableRuns();
        batsman.celebrationSix();
        audioController.PlaySixCommentary();
        input.batsman.six += 1;
        yield return Waitings.WAIT_POINT_SEVEN;
        uiController.disableMinigameUI();
        cameraManager.ReturnToDefaultFOV();
        cameraManager.RotateAroundPlayer(BuildUmpireConfig());
        umpireAnim.SetTrigger("six");
        FielderActivity();
        yield return Waitings.WAIT_POINT_FIVE;
        presentationUI.ShowSixSprite();
        PlaySixAudio();
        cameraManager.StartTransitionCamera(1);
        yield return Waitings.WAIT_ONE;
        presentationUI.Reset();
        yield return Waitings.WAIT_ONE;
        cameraManager.StopRotateAroundPlayer();
        yield return Waitings.END_OF_FRAME;
    }

    /// <summary>
    /// Orbits the umpire at a 2-unit radius, starting at 45 degrees and moving at 18 degrees per
    /// second, raised one unit.
    /// </summary>
    RotateAroundConfig BuildUmpireConfig()
    {
        return new RotateAroundConfig
        {
            playerTransform = umpireAnim.transform,
            radius = 2.0f,
            initialAngle = 45.0f,
            angularSpeed = 18f,
            offset = Vector3.up,
            positionOffset = Vector3.up,
            moveSpeed = 10
        };
    }

    RotateAroundConfig BuildBatsmanCelebrationConfig()
    {
        return new RotateAroundConfig
        {
            playerTransform = batsman.transform,
            radius = 4.0f,
            angularSpeed = 90f,
            offset = Vector3.up,
            positionOffset = new Vector3(0, 0.5f, 0),
            moveSpeed = 10
        };
    }

    /// <summary>
    /// Milestone celebration: a particle burst and a 90-degree-per-second orbit of the batsman for
    /// one second, then the celebration panel for 3.5 seconds before everything is stopped and
    /// reset.
    /// </summary>
    IEnumerator PresentationRoutineCelebration()
    {
        uiController.disableMinigameUI();
        celebrationParticle.Play();
        batsman.Celebrate();
        bowler.walkToStartPosition();
        cameraManager.RotateAroundPlayer(BuildBatsmanCelebrationConfig());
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


    /// <summary>
    /// Builds the result for the parent controller. Runs are reported only when no wicket fell.
    /// Example: a wide with ballScore 1 reports run 1, isWide true and isLegalDelivery false.
    /// </summary>
    void NotifyInvoker()
    {
        BallResult ballResult = default(BallResult);
        ballResult.run = input.wicketType == WicketType.NONE ? input.ballScore : 0;
        ballResult.isWicket = input.wicketType != WicketType.NONE;
        ballResult.isWide = input.isWideBall;
        ballResult.isNonstrikerOut = input.isNonstriker;

        if (ballResult.isWide || input.isNoBall)
        {
            ballResult.isLegalDelivery = false;
        }
        else
        {
            ballResult.isLegalDelivery = true;
        }


        controller.PhaseFourComplete(ballResult);
    }

    /// <summary>
    /// Restores the bowler, fielders, both stump sets and the pitch camera animator before
    /// NotifyInvoker, so the controller gets the result only after the scene has been reset.
    /// </summary>
    void PresentationComplete()
    {
        batsman.resetAnim();

        cameraManager.pitchCameraAnimator.enabled = true;
        bowler.actAsBowler();
        bowler.ResetBowler();
        fielderManager.ResetFielders();

        stamps.ResetStamp();
        RunTimeData.instance.BowlerStampController.ResetStamp();

         NotifyInvoker();
    }

    void PlayOutAudio()
    {

    }

    void PlayFourAudio()
    {
     

    }

    void PlaySixAudio()
    {
   
    }

    /// <summary>
    /// An angular speed of 0 gives a still shot. fielderAngleCalculation places the camera relative
    /// to the target's facing.
    /// </summary>
    RotateAroundConfig BuildCatchConfig(Transform playerTransform)
    {
        return new RotateAroundConfig
        {
            playerTransform = playerTransform,
            radius = 2.0f,
            angularSpeed = 0f,
            initialAngle = fielderAngleCalculation(playerTransform),
            offset = new Vector3(0, 2.0f, 0),
            positionOffset =new Vector3(0, 1.5f, 0),
            moveSpeed = 50f
        };
    }

    /// <summary>
    /// Same target as BuildCatchConfig but wider and higher, starting 90 degrees further round and
    /// orbiting at 20 degrees per second.
    /// </summary>
    RotateAroundConfig BuildCatchConfigRotation(Transform playerTransform)
    {
        return new RotateAroundConfig
        {
            playerTransform = playerTransform,
            radius = 3.0f,
            angularSpeed = 20f,
            initialAngle = fielderAngleCalculation(playerTransform) + 90f,
            offset = new Vector3(0, 1.5f, 0),
            positionOffset = new Vector3(0, 4.5f, 0),
            moveSpeed = 50f
        };
    }

    /// <summary>
    /// Converts the angle between the target's forward and the middle stump's forward into an orbit
    /// start angle, mirrored by which side of z = 0 the target is on. Example: with angleBetween
    /// 30, z &gt; 0 gives 60 and z &lt;= 0 gives 120.
    /// </summary>
    float fielderAngleCalculation(Transform transform)
    {
        float angle = 0;
        float angleBetween = Vector3.Angle(transform.forward, stamps.middleStamp.forward);
        if(transform.position.z > 0)
        {
            angle = 90f - angleBetween;
        }else
        {
            angle = 90f + angleBetween;
        }
        return angle;
    }

    /// <summary>
    /// Still shot of the middle stump from 75 degrees, two units out and three units up, with a
    /// fast move speed of 100 so the camera settles quickly.
    /// </summary>
    RotateAroundConfig BuildBowledConfig()
    {

        return new RotateAroundConfig
        {
            playerTransform = stamps.middleStamp,
            radius = 2.0f,
            angularSpeed = 0f,
            initialAngle = 75f,
            offset = new Vector3(0, 1.5f, 0),
            positionOffset = new Vector3(0, 3.0f, 0),
            moveSpeed = 100f
        };
    }

    /// <summary>
    /// Orbits the departing batsman at 4 units with angular speed -78. It also sets a yVelocity of
    /// 0.5.
    /// </summary>
    RotateAroundConfig BuildWalkPavilionConfig(Transform batsmanTransform)
    {
        return new RotateAroundConfig
        {
            playerTransform = batsmanTransform,
            radius = 4.0f,
            angularSpeed = -78f,
            offset = new Vector3(0, 1.5f, 0),
            positionOffset = new Vector3(0, 3.0f, 0),
            yVelocity = 0.5f,
            moveSpeed = 10f
        };
    }

    /// <summary>
    /// Still shot from 180 degrees on whichever batsman input marks as out, at a 5-unit radius.
    /// </summary>
    RotateAroundConfig BuildWalkPavilionRotStopConfig()
    {
        return new RotateAroundConfig
        {
            playerTransform = !input.isNonstriker ? batsman.transform : nonStrikerBatsman.transform,
            radius = 5.0f,
            angularSpeed = 0f,
            initialAngle = 180f,
            offset = new Vector3(0, 1.5f, 0),
            positionOffset = new Vector3(0, 3.2f, 0),
            yVelocity = 0.5f,
            moveSpeed = 10f
        };
    }


    /// <summary>
    /// During boundaries every fielder's animator gets the "notOutB" trigger and any running
    /// celebration is stopped.
    /// </summary>
    void FielderActivity()
    {
        Fielder[] fielders = fielderManager.getAllFielders();
        for (int i = 0; i < fielders.Length; i++)
        {
            Animator anim = fielders[i].GetComponent<Animator>();
            anim.SetTrigger("notOutB");
            fielders[i].StopCelebration();
            
        }
    }
}
