/*
 * Runs one ball of a single-player cricket minigame by moving through four phase controllers and
 * an appeal controller, which Awake finds as the first five children of this object. StartMinigame
 * prepares the batsman, fielders and UI, then calls the chain in order: phase one picks the ball,
 * BallDecisionDone starts phase two for the shot, ShotDecisionDone starts phase three,
 * PhaseThreeCompleted (or the appeal path) starts phase four, and PhaseFourComplete reports back
 * to the MatchSim. Each step turns off the previous phase's GameObject before turning on the next.
 * Runs, balls and wickets are added to the held striker, bowler and inningsInfo, and one ball's
 * no-ball flag becomes the next ball's free-hit flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using Minigame;

public class BattingMiniGameSinglePlayer : MonoBehaviour, BattingMinigame
{
    /// <summary>
    /// Set in StartMinigame; NotifyInvoker asks it whether play continues and then hands it the
    /// ball result.
    /// </summary>
    MatchSim invoker;
    /// <summary>
    /// The four phase controllers and the appeal controller are looked up by child index, so the
    /// sibling order of the children must stay 0 to 4.
    /// </summary>
    PhaseOneSinglePlayer phase1Controller;
    PhaseTwoSinglePlayer phase2Controller;
    PhaseThreeSinglePlayer phase3Controller;
    PhaseFourSinglePlayer phase4Controller;
    AppealController appealController;

    public MinigameUIController minigameUIController;
    public GameObject minigameParticles;
    public Camera minigameCamera;
    public CameraAnimationManager cameraManager;

    MinigameInput minigameInput;
    Batsman striker;
    Batsman nonStriker;
    Minigame.Bowler bowler;
    InningsInfo inningsInfo;

    /// <summary>
    /// Set from the phase one result. StartPhaseOne copies it into currentBallFreeHit and then
    /// clears it, so a free hit lasts for exactly the ball after a no-ball.
    /// </summary>
    bool currentBallIsNoBall;
    bool currentBallFreeHit;
    /// <summary>
    /// Set by SetFieldingTeamRating and cleared by UpdateFieldSetupUI, so the field setup UI is
    /// refreshed once per call to SetFieldingTeamRating.
    /// </summary>
    bool isInningsStarted;


    /// <summary>
    /// Both counters are only incremented in PhaseFourComplete when this is not a batting minigame.
    /// </summary>
    int numOfDots;
    int numOfWicketTaken;
    FielderManager fielderManager;
    MinigameBattingPower minigamePowerAdjust;
    AdjustBattingForm battingFormAdjust;
    RBWSpeedBalancing rbwSpeedBalance;
    IAudioController audioController;
    FieldingBalancing fieldingBalance;

    /// <summary>
    /// Re-read from GameController at every StartMinigame and set to false here after use.
    /// </summary>
    bool isSpecialShotAvailable;
    Animator specialShotAnimation;

    void Awake()
    {
        // FielderManager must sit on this same GameObject.
        fielderManager = GetComponent<FielderManager>();
        phase1Controller = transform.GetChild(0).gameObject.GetComponent<PhaseOneSinglePlayer>();
        phase2Controller = transform.GetChild(1).gameObject.GetComponent<PhaseTwoSinglePlayer>();
        phase3Controller = transform.GetChild(2).gameObject.GetComponent<PhaseThreeSinglePlayer>();
        phase4Controller = transform.GetChild(3).gameObject.GetComponent<PhaseFourSinglePlayer>();
        appealController = transform.GetChild(4).gameObject.GetComponent<AppealController>();
        numOfDots = 0;
        numOfWicketTaken = 0;

        currentBallIsNoBall = false;
        currentBallFreeHit = false;

        minigamePowerAdjust = new MinigameBattingPower();
        battingFormAdjust = new AdjustBattingForm();
        rbwSpeedBalance = new RBWSpeedBalancing();

        audioController = AudioController.GetAudioController();
        fieldingBalance = new FieldingBalancing();
    }

    private void Start()
    {
        // Start runs after Awake, fetches the audio controller again and starts the minigame
        // sounds and background track.
        audioController = AudioController.GetAudioController();
        audioController.SetMinigameSounds();
        audioController.PlayMinigameBackground();
    }
    public void StartMinigame(MatchSim simulator, MinigameInput minigameInput)
    {
        invoker = simulator;

        // The striker is replaced by what the form adjustment returns before it is stored, so
        // every later phase sees the adjusted batsman.
        minigameInput.striker = battingFormAdjust.GetAdjustedBatsman(minigameInput.striker);
        this.minigameInput = minigameInput;
        if(isInningsStarted)
        {
            UpdateFieldSetupUI();
        }
        // Every ball asks for a new field setup with no power play and no field selection.
        fielderManager.Initiate(GetFielderManagerConfig());
        fielderManager.ResetFielders();


        SetMinigameUI();
        StartPhaseOne();
    }

    ConfigFielderManager GetFielderManagerConfig()
    {
        return new ConfigFielderManager()
        {
            getNewSetup = true,
            isPowerPlay = false,
            isFieldSelectionAvailable = false,
            fieldConfig = fieldingBalance.GetFieldingConfig(10)
        };
    }

    void SetMinigameUI()
    {
        CheckSpecialShotActivation();
        minigameCamera.enabled = true;
        // The UI shows the striker's name when the player bats and the bowler's name when the
        // player bowls.
        string playerName = (minigameInput.isBattingMinigame) ? minigameInput.striker.name : minigameInput.bowler.name;
        minigameUIController.Initiate(playerName, minigameInput.isBattingMinigame);
        // SpecialShotActivate checks availability itself, so a click while the shot is unavailable
        // does nothing.
        minigameUIController.SpecialShotButton.onClick.AddListener(delegate { SpecialShotActivate();  });
        if (isSpecialShotAvailable)
        {
            minigameUIController.SpecialShotButton.gameObject.SetActive(true);
            minigameUIController.SpecialShotButton.GetComponent<Animator>().SetTrigger("active");
        }
        else
        {
            minigameUIController.SpecialShotButton.gameObject.SetActive(false);
            minigameUIController.SpecialShotButton.GetComponent<Animator>().SetTrigger("hidden");
        }


    }

    void CheckSpecialShotActivation()
    {
        // This also caches the button's Animator. StartPhaseOne triggers that Animator, so
        // SetMinigameUI must run before StartPhaseOne.
        isSpecialShotAvailable = GameController.Controller().IsSpecialShotAvailable;
        specialShotAnimation = minigameUIController.SpecialShotButton.GetComponent<Animator>();
    }
    void SpecialShotActivate()
    {
        if (isSpecialShotAvailable)
        { 
            // This config stays on phase two until PhaseThreeCompleted calls
            // SetDefaultPhaseConfig, so the special shot affects one ball only.
            Phase2Config config = new Phase2Config()
            {
                forceBoundary = false,
                clickEnabled = true
            };

            phase2Controller.SetPhaseConfig(config);
            RunTimeData.instance.SpecialShotButtonPressed = true;
            RunTimeData.instance.Batsman.SpecialShotActivation();
            SpecialShotConsumed();
            minigameUIController.SpecialShotButton.interactable = false;
            minigameUIController.SpecialShotButton.transform.GetChild(0).gameObject.SetActive(false);
        }

    }
    void SpecialShotConsumed()
    {
        isSpecialShotAvailable = false;
    }

    void StartPhaseOne()
    {
        // Example: ball 1 is a no-ball, so currentBallIsNoBall is true. At ball 2 this sets the
        // free hit to true and clears the no-ball flag. At ball 3 the free hit is false again
        // unless ball 2 was also a no-ball.
        currentBallFreeHit = currentBallIsNoBall;
        currentBallIsNoBall = false;
        specialShotAnimation.SetTrigger("active");
        float fielderSpeed = GetFielderSpeed();
        // Speed is uniform between 5 and 8. A random value of 0.5 gives 5 + 3 × 0.5 = 6.5.
        RunTimeData.instance.FielderManager.FielderRunningSpeed = fielderSpeed;
        phase1Controller.gameObject.SetActive(true);
        bowler = minigameInput.bowler;
        striker = minigameInput.striker;
        nonStriker = minigameInput.nonStriker;
        inningsInfo = minigameInput.inningsInfo;
        RunTimeData.instance.currentBowler = bowler.name;
        BallDecisionPhaseInput ballInput = new BallDecisionPhaseInput();
        // When the player bats, the ball decision is made by the AI.
        ballInput.isAI = minigameInput.isBattingMinigame;
        ballInput.bowler = bowler;
        ballInput.strikerBatsman = striker;
        
        minigameUIController.UpdateUIData(GetMinigameUIInput());

        int contactEffect = 0;
        // contactEffect is 0, so the striker's contact is passed through unchanged.
        RunTimeData.instance.ZoneController.ApplyContactEffect(ballInput.strikerBatsman.contact+contactEffect);

        ballInput.isMyturn = true;
        phase1Controller.StartPhaseOne(ballInput);
    }

    float GetFielderSpeed()
    {
        float speedMax = 8;
        float speedMin = 5;
        return speedMin + (speedMax - speedMin) * Random.Range(0f, 1f);
    }

    public void BallDecisionDone(BallDecisionPhaseOutput ballDecision)
    {
        phase1Controller.gameObject.SetActive(false);
        phase2Controller.gameObject.SetActive(true);

        ShotDecisionPhaseInput shotInput = new ShotDecisionPhaseInput();
        // The shot is made by the AI when the player is bowling. The spectate variant below sets
        // the opposite value.
        shotInput.isAI = !minigameInput.isBattingMinigame;
        shotInput.ballData = ballDecision.ballData;
        shotInput.isNoBall = ballDecision.isNoBall;
        // Kept on this object so phase three, phase four and the next ball's free hit can all see
        // it.
        currentBallIsNoBall = ballDecision.isNoBall;
        shotInput.striker = striker;

        phase2Controller.StartInteraction(shotInput);
    }

    public void BallDecisionDoneSpectate(BallDecisionPhaseOutput ballDecision)
    {
        phase1Controller.gameObject.SetActive(false);
        phase2Controller.gameObject.SetActive(true);
        ShotDecisionPhaseInput shotInput = new ShotDecisionPhaseInput();
        shotInput.isAI = minigameInput.isBattingMinigame;
        shotInput.ballData = ballDecision.ballData;
        shotInput.isNoBall = ballDecision.isNoBall;
        currentBallIsNoBall = ballDecision.isNoBall;
        shotInput.striker = striker;

        phase2Controller.StartInteraction(shotInput);
    }
    public void ShotDecisionDone(ShotDecisionPhaseOutput shotDecision)
    {
        phase2Controller.gameObject.SetActive(false);
        phase3Controller.gameObject.SetActive(true);
        ShotPhaseInput config = GeneratePhase3Input(shotDecision.shotData);
        phase3Controller.StartPhaseThree(config);
    }

    void PhaseBreakTutorial()
    {
        // Skips phases two to four and reports a zero-run result straight to the invoker.
        BallResult ballResult = new BallResult();
        ballResult.run = 0;
        NotifyInvoker(ballResult);
    }
    public void PhaseThreeCompleted(PhaseThreeOutput output)
    {
        
        phase3Controller.gameObject.SetActive(false);
        appealController.gameObject.SetActive(false);
        phase4Controller.gameObject.SetActive(true);
        // Clears any special-shot config before the next ball.
        phase2Controller.SetDefaultPhaseConfig();

        // On a wicket, none of the ball's runs are credited to the striker, the bowler or the
        // innings.
        if(output.wicketType != WicketType.NONE)
        {
            bowler.wicketTakens += 1;
            inningsInfo.wicketGone += 1;
        }
        else
        {
            // A wide adds its runs to the bowler and the innings but not to the striker. For
            // example, a wide with runTaken 1 gives the striker +0, the bowler +1 and the innings
            // +1.
            striker.runTaken += output.isWideBall ? 0 : output.runTaken;
            bowler.runGiven += output.runTaken;
            inningsInfo.runCompleted += output.runTaken;
        }

        // Only deliveries that are neither wide nor no-ball count toward the bowler's and the
        // innings' balls. ballFaced below increments for every delivery.
        if(!output.isWideBall && !currentBallIsNoBall)
        {
            bowler.ballDone += 1;
            inningsInfo.ballPlayed += 1;
        }
        striker.ballFaced += 1;
        
        PresentationPhaseInput presentationData = new PresentationPhaseInput();
        presentationData.ballScore = output.runTaken;
        presentationData.isWideBall = output.isWideBall;
        presentationData.wicketType = output.wicketType;
        presentationData.isNoBall = currentBallIsNoBall;
        presentationData.isNonstriker = false;
        presentationData.batsman = striker;
        presentationData.nonstriker = nonStriker;
        presentationData.bowler = bowler;
        // This is read after the increment above, so it already includes the current ball.
        presentationData.matchBallPlayed = minigameInput.inningsInfo.ballPlayed;
        presentationData.noCommentary = output.noCommentary;

        phase4Controller.StartPhaseFour(presentationData);
        minigameUIController.UpdateUIData(GetMinigameUIInput());

        GollyUIControllerSinglePlayer.gollyUIControllerSinglePlayer.UpdateGollyUI(GetMinigameUIInput());
    }

    public void PhaseThreeCompletedAppealing(PhaseThreeAppealing appealOutput)
    {
        phase3Controller.gameObject.SetActive(false);
        appealController.gameObject.SetActive(true);
        // LBW is decided by where the ball ended up, and every other appeal by distance from the
        // line. Examples: distance 1.5 gives out with the third umpire, 2.5 gives out without the
        // third umpire, and 0.5 gives not out with the third umpire.
        appealOutput.isOut = (appealOutput.appealFor != WicketType.LBW) ? this.RunoutDecision(appealOutput.distanceFromLine) : this.BallHittingWicket();
        appealOutput.isThirdUmpire = appealOutput.distanceFromLine < 2;
        appealController.StartAppealing(appealOutput);
    }

    public void SendBatsmanToPavilion(PhaseThreeOutput output)
    {
        appealController.gameObject.SetActive(false);
        phase4Controller.gameObject.SetActive(true);

        // Unlike PhaseThreeCompleted, this path does not change the runs, balls or wicket
        // counters.
        PresentationPhaseInput presentationData = new PresentationPhaseInput();
        presentationData.batsmanPavilionOnly = true;
        presentationData.ballScore = output.runTaken;
        presentationData.isWideBall = output.isWideBall;
        presentationData.wicketType = output.wicketType;
        presentationData.isNoBall = currentBallIsNoBall;
        presentationData.batsman = striker;
        presentationData.nonstriker = nonStriker;
        presentationData.bowler = bowler;
        presentationData.isNonstriker = output.isNonstriker;
        presentationData.matchBallPlayed = minigameInput.inningsInfo.ballPlayed;
        phase4Controller.StartPhaseFour(presentationData);
    }

    bool BallHittingWicket()
    {
        Vector3 finalPosition = RunTimeData.instance.ZoneController.FinalBallPosition;
        // Out only when the final ball position has z strictly between -0.17 and 0.11 and y below
        // 0.58.
        return finalPosition.z > -0.17f && finalPosition.z < 0.11f && finalPosition.y < 0.58f;
    }
    bool RunoutDecision(float distanceFromLine)
    {
        bool runoutDecision = false;
        // Both branches together return true exactly when the distance is greater than 1.
        if (distanceFromLine > 2) {
            runoutDecision = true;
        }
        else {
            runoutDecision = distanceFromLine > 1;
        }
        return runoutDecision;
    }

    public void PhaseFourComplete(BallResult ballResult)
    {
        if (!minigameInput.isBattingMinigame)
        {
            // A wicket counts whether or not the delivery was legal. A dot needs a legal delivery
            // with zero runs.
            if (ballResult.isWicket)
                numOfWicketTaken++;
            else if (ballResult.isLegalDelivery && ballResult.run == 0)
                numOfDots++;
        }
        NotifyInvoker(ballResult);
    }

    public void NotifyInvoker(BallResult ballResult)
    {
        phase4Controller.gameObject.SetActive(false);
        appealController.gameObject.SetActive(false);
        // The invoker always gets the ball's runs, or -1 for a wicket. The minigame closes if the
        // invoker declines the next ball, or if a legal delivery leaves ballPlayed % 6 equal to 5.
        // For example, ballPlayed 11 gives 11 % 6 = 5, so the minigame closes.
        if (!invoker.willPlayNextBall(ballResult.isWicket ? -1 : ballResult.run) || (ballResult.isLegalDelivery && minigameInput.inningsInfo.ballPlayed%6 == 5))
        {
            cameraManager.DeactivateMinigame();
            minigameUIController.disableSpeedSlider();
            minigameUIController.DisappearTimingMeter();
            minigameCamera.enabled = false;
        }
        else
        {
            // Otherwise the camera returns to the phase one view, with a different setting for
            // spinners.
            cameraManager.ActivatePhaseOne(minigameInput.bowler.bowlerType == BowlerType.SPINNER);
        }

        ballResult.totalPlayedBall = GetMinigameUIInput().inningsInfo.ballPlayed;
        invoker.BattingMinigameCompleted(ballResult);
    }

    public ShotPhaseInput GeneratePhase3Input(ShotData output)
    {
        int contactFromZone = 0;
        // contactFromZone is 0, so the striker's power is passed through unchanged.
        MinigameShotData shotData = minigamePowerAdjust.GetShotPower((striker.power+ contactFromZone), output);
        return new ShotPhaseInput()
        {
            slog = output.isSlog,
            leave = output.isLeave,
            angle = shotData.achievedShotAngle,
            power = shotData.achievedPower,
            powerMeter = output.powerMeter,
            altitude = shotData.achievedAltitude,
            isWicketActive = !currentBallFreeHit && !currentBallIsNoBall,
            timingState = output.timingState
        };
    }

    MinigameUiInput GetMinigameUIInput()
    {
        MinigameUiInput uiInput = new MinigameUiInput();
        uiInput.striker = striker;
        uiInput.nonStriker = nonStriker;
        uiInput.bowler = bowler;
        uiInput.inningsInfo = inningsInfo;
        uiInput.isFreeHit = currentBallFreeHit;
        uiInput.isMyTurn = minigameInput.isMyTurn;
        return uiInput;
    }
    /// <summary>
    /// Always reports zero combos in single player.
    /// </summary>
    public int GetCombos()
    {
        return 0;
    }

    public bool IsBattingMinigame()
    {
        return minigameInput.isBattingMinigame;
    }

    public int GetNumberOfDots()
    {
        return numOfDots;
    }
    public int GetNumberOfWicketTaken()
    {
        return numOfWicketTaken;
    }

    /// <summary>
    /// The rating is ignored. The only effect is to mark a new innings so the next StartMinigame
    /// refreshes the field setup UI.
    /// </summary>
    public void SetFieldingTeamRating(float teamRating)
    {
        isInningsStarted = true;
    }
    public string GetStrikerName()
    {
        return striker.name;
    }

    public string GetBowlerName()
    {
        return bowler.name;
    }

    private void UpdateFieldSetupUI()
    {
        // The custom field setup panel is shown only when the player is bowling.
        if (minigameInput.isBattingMinigame)
        {
            minigameUIController.customFieldSetupController.gameObject.SetActive(false);
        }
        else
        {
            minigameUIController.customFieldSetupController.gameObject.SetActive(true);
        }
        isInningsStarted = false;
    }
}
