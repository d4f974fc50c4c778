/*
 * Runs one delivery of a tutorial batting minigame as a relay between four child phase controllers
 * and an appeal controller. StartMinigame adjusts the striker's form, resets the fielders, builds
 * the HUD and starts phase one. The public callbacks BallDecisionDone, ShotDecisionDone,
 * PhaseThreeCompleted (or PhaseThreeCompletedAppealing followed by SendBatsmanToPavilion) and
 * PhaseFourComplete each switch off the finished child and start the next one. The striker,
 * non-striker, bowler and innings data are copied from the minigame input at phase one and updated
 * once phase three ends. NotifyInvoker closes the ball, sets the camera state and reports the
 * result to the simulator. A no-ball flag set during one ball becomes the free-hit flag for the
 * next.
 */
using System;
using UnityEngine;
using GameCore;
using TMPro;
using UnityEngine.UI;
using static MinigameTutorialController;

public class BattingMinigameTutorial : MonoBehaviour, BattingMinigame
{
    /// <summary>
    /// Simulator passed in by StartMinigame; NotifyInvoker asks it whether another ball follows and
    /// hands it each ball's result.
    /// </summary>
    private MatchSim invoker;

    /// <summary>
    /// These controllers are read in Awake from children 0 to 4 by index, so the child order in the
    /// hierarchy must stay phase one to four, then the appeal controller.
    /// </summary>
    private PhaseOneTutorial phase1Controller;
    private PhaseTwoTutorial phase2Controller;
    private PhaseThreeTutorial phase3Controller;
    private PhaseFourTutorial phase4Controller;
    private AppealController appealController;
    public MinigameUIController minigameUIController;
    public GameObject minigameParticles;
    public Camera minigameCamera;
    public CameraAnimationManager cameraManager;
    MinigameInput minigameInput;

    private Minigame.Batsman striker;
    private Minigame.Batsman nonStriker;
    private Minigame.Bowler bowler;
    private Minigame.InningsInfo inningsInfo;
    /// <summary>
    /// Set from the phase one decision; StartPhaseOne on the next ball turns it into the free-hit
    /// flag and clears it.
    /// </summary>
    private bool currentBallIsNoBall = false;
    private bool currentBallFreeHit = false;
    /// <summary>
    /// Set by SetFieldingTeamRating and read by the next StartMinigame, which refreshes the field
    /// setup panel once and then clears it.
    /// </summary>
    private bool isInningsStarted;

    /// <summary>
    /// Both counters change only in PhaseFourComplete, and only when the player is not batting.
    /// </summary>
    private int numOfDots = 0;
    private int numOfWicketTaken = 0;

    FielderManager fielderManager;
    MinigameBattingPower minigamePowerAdjust;
    AdjustBattingForm battingFormAdjust;
    private RBWSpeedBalancing rbwSpeedBalance;
    IAudioController audioController;
    FieldingBalancing fieldingBalance;

    bool isSpecialShotAvailable = false;
    Animator specialShotAnimation;

    /// <summary>
    /// Running total of runs scored on the bot's turns in a bot match; it is copied into
    /// inningsInfo.target after every ball.
    /// </summary>
    int targetRun = 0;
    /// <summary>
    /// Wickets that fell on the bot's turns in a bot match, counted in PhaseThreeCompleted.
    /// </summary>
    public int GetTutorialWicketTaken{
        get { return wicketBot; }
    }
    int wicketBot = 0;

    public MinigameTutorialController tutorial;

    /// <summary>
    /// Fetches the sibling and child components and creates the balancing helpers before any
    /// StartMinigame call uses them.
    /// </summary>
    private void Awake() {
        fielderManager = GetComponent<FielderManager>();

        phase1Controller = transform.GetChild(0).gameObject.GetComponent<PhaseOneTutorial>();
        phase2Controller = transform.GetChild(1).gameObject.GetComponent<PhaseTwoTutorial>();
        phase3Controller = transform.GetChild(2).gameObject.GetComponent<PhaseThreeTutorial>();
        phase4Controller = transform.GetChild(3).gameObject.GetComponent<PhaseFourTutorial>();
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

    void Start() {
        audioController = AudioController.GetAudioController();
        audioController.SetMinigameSounds();
        audioController.PlayMinigameBackground();

    }

    /// <summary>
    /// Order matters here. The striker is form-adjusted before it is stored, so every later phase
    /// sees the adjusted stats. SetMinigameUI must run before StartPhaseOne because it assigns
    /// specialShotAnimation, which StartPhaseOne triggers.
    /// </summary>
    public void StartMinigame(MatchSim simulator, MinigameInput minigameInput, Minigame.BallData ballData) {
        this.invoker = simulator;

        //Adjusting the form of batsman before storing it
        minigameInput.striker = battingFormAdjust.GetAdjustedBatsman(minigameInput.striker);
        this.minigameInput = minigameInput;

        if (this.isInningsStarted)
            UpdateFieldSetupUI();

        fielderManager.Initiate(GetFielderManagerConfig());
        fielderManager.ResetFielders();
        SetMinigameUI();
        StartPhaseOne(ballData);
    }
    /// <summary>
    /// Requests a fresh fielding setup with no power play and no player field selection; 10f is the
    /// value handed to the fielding balance.
    /// </summary>
    private ConfigFielderManager GetFielderManagerConfig() {
        ConfigFielderManager config = new ConfigFielderManager() {
            getNewSetup = true,
            isPowerPlay = false,
            isFieldSelectionAvailable = false,
            fieldConfig = fieldingBalance.GetFieldingConfig(10f)
        };

        return config;
    }

    private void SetMinigameUI() {

        CheckSpecialShotActivation();

        minigameCamera.enabled = true;
        // The HUD shows the bowler's name when the player is bowling and the striker's name when
        // batting.
        string name = (!minigameInput.isBattingMinigame) ? minigameInput.bowler.name : minigameInput.striker.name;
        
        minigameUIController.Initiate(name, minigameInput.isBattingMinigame);
        minigameUIController.ActivateHUD(minigameInput.isMyTurn);
        minigameUIController.SpecialShotButton.onClick.AddListener(() => SpecialShotActivate());

        // The special shot button is shown only when the global flag allows it, it is the player's
        // turn and the tutorial reports the stack as available; otherwise it is hidden.
        if (isSpecialShotAvailable && minigameInput.isMyTurn && tutorial.SuperStackAvailable()) {
            minigameUIController.SpecialShotButton.gameObject.SetActive(true);
            minigameUIController.SpecialShotButton.GetComponent<Animator>().SetTrigger("active");
        }
        else {
            minigameUIController.SpecialShotButton.gameObject.SetActive(false);
            minigameUIController.SpecialShotButton.GetComponent<Animator>().SetTrigger("hidden");
        }
    }

    void CheckSpecialShotActivation() {
        isSpecialShotAvailable = GameController.Controller().IsSpecialShotAvailable;
        specialShotAnimation = minigameUIController.SpecialShotButton.GetComponent<Animator>();
    }

    /// <summary>
    /// Puts the time scale back to normal and lets the tutorial continue. When a special shot is
    /// still available, it makes phase two clickable without a forced boundary, marks the shot as
    /// used and locks the button.
    /// </summary>
    void SpecialShotActivate() {
        Time.timeScale = 1.0f;
        var btn = minigameUIController.SpecialShotButton;
        btn.GetComponent<Animator>().SetTrigger("active");
        tutorial.ContinueButtonDefaultListener();

        if (isSpecialShotAvailable) {
            Phase2Config config = new Phase2Config();

            config.forceBoundary = false;
            config.clickEnabled = true;

            phase2Controller.SetPhaseConfig(config);

            RunTimeData.instance.SpecialShotButtonPressed = true;
            RunTimeData.instance.Batsman.SpecialShotActivation();
            SpecialShotConsumed();
            btn.interactable = false;
            btn.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    void SpecialShotConsumed() {
        isSpecialShotAvailable = false;
    }

    /// <summary>
    /// Restores the special shot both locally and in the GameController, sets the ball's
    /// FirstHitSetScore flag and shows the button as active and clickable again.
    /// </summary>
    public void SpecialShotReActivate() {
        this.isSpecialShotAvailable = true;
        
        RunTimeData.instance.Ball.FirstHitSetScore = true;

        GameController.Controller().IsSpecialShotAvailable = true;
        var btn = minigameUIController.SpecialShotButton;

        btn.interactable = true;

        btn.gameObject.SetActive(true);
        btn.transform.GetChild(0).gameObject.SetActive(true);
        btn.GetComponent<Animator>().SetTrigger("active");
    }

    //First Phase
    private void StartPhaseOne(Minigame.BallData ballData) {
        // Carries over the previous ball's no-ball. If ball N was a no-ball, ball N+1 starts with
        // currentBallFreeHit true and the no-ball flag false, so GeneratePhase3Input disables
        // wickets for it.
        currentBallFreeHit = currentBallIsNoBall;
        currentBallIsNoBall = false;

        specialShotAnimation.SetTrigger("active");

        float speed = GetFielderSpeed();
        RunTimeData.instance.FielderManager.FielderRunningSpeed = speed;

        phase1Controller.gameObject.SetActive(true);

        //store the values for interaction phases
        bowler = this.minigameInput.bowler;
        striker = this.minigameInput.striker;

        nonStriker = this.minigameInput.nonStriker;
        inningsInfo = this.minigameInput.inningsInfo;

        RunTimeData.instance.currentBowler = bowler.name;

        //Input to virtual controller(For shot decision)
        Minigame.BallDecisionPhaseInput borrowedInput = new Minigame.BallDecisionPhaseInput();
        // Phase one marks its input as AI when the player is batting, which is the reverse of
        // phase two, where isAI is negated.
        borrowedInput.isAI = minigameInput.isBattingMinigame;
        borrowedInput.bowler = bowler;
        borrowedInput.strikerBatsman = striker;

        this.minigameUIController.UpdateUIData(GetMinigameUIInput());


        int formDelta = 0;
        // The contact value is applied unchanged because formDelta is zero.
        RunTimeData.instance.ZoneController.ApplyContactEffect(borrowedInput.strikerBatsman.contact + formDelta);   // uses RT contact so this has to be a delta thing

        borrowedInput.isMyturn = minigameInput.isMyTurn;
        phase1Controller.StartPhaseOne(borrowedInput, ballData);
    }

    private float GetFielderSpeed() {
        float maxSpeed = 8f;
        float minSpeed = 5f;

        // Gives a uniform speed between 5 and 8. For example, a random value of 0.5 gives 5 + 3 ×
        // 0.5 = 6.5.
        return minSpeed + ((maxSpeed - minSpeed) * UnityEngine.Random.Range(0f, 1f));
    }

    //Second Phase
    public void BallDecisionDone(Minigame.BallDecisionPhaseOutput ballDecision) {
        phase1Controller.gameObject.SetActive(false);
        phase2Controller.gameObject.SetActive(true);

        //Input to virtual controller(For power decision)
        Minigame.ShotDecisionPhaseInput borrowedInput = new Minigame.ShotDecisionPhaseInput();

        borrowedInput.isAI = !minigameInput.isBattingMinigame;
        borrowedInput.ballData = ballDecision.ballData;

        borrowedInput.isNoBall = ballDecision.isNoBall;
        this.currentBallIsNoBall = ballDecision.isNoBall;

        borrowedInput.striker = striker;
        borrowedInput.isMyTurn = ballDecision.isMyturn;

        phase2Controller.StartInteraction(borrowedInput);
    }

    /// <summary>
    /// Like BallDecisionDone, but isAI is not negated and isMyTurn keeps its default value.
    /// </summary>
    public void BallDecisionDoneSpectate(Minigame.BallDecisionPhaseOutput ballDecision) {
        phase1Controller.gameObject.SetActive(false);
        phase2Controller.gameObject.SetActive(true);

        //Input to virtual controller(For power decision)
        Minigame.ShotDecisionPhaseInput borrowedInput = new Minigame.ShotDecisionPhaseInput();
        borrowedInput.isAI = minigameInput.isBattingMinigame;
        borrowedInput.ballData = ballDecision.ballData;

        borrowedInput.isNoBall = ballDecision.isNoBall;
        this.currentBallIsNoBall = ballDecision.isNoBall;

        borrowedInput.striker = striker;
        phase2Controller.StartInteraction(borrowedInput);
    }

    //Third phase
    public void ShotDecisionDone(Minigame.ShotDecisionPhaseOutput shotDecision) {
        phase2Controller.gameObject.SetActive(false);
        phase3Controller.gameObject.SetActive(true);

        ShotPhaseInput phase3Input = GeneratePhase3Input(shotDecision.shotData);
        phase3Controller.StartPhaseThree(phase3Input);
    }

    /// <summary>
    /// Reports a zero-run result to NotifyInvoker without playing the later phases.
    /// </summary>
    private void PhaseBreakTutorial() {
        BallResult ballResult = new BallResult();
        ballResult.run = 0;
        NotifyInvoker(ballResult);
    }

    //Fourth phase
    public void PhaseThreeCompleted(PhaseThreeOutput output) {
        if (GameController.Controller().IsBotMatch && !minigameInput.isMyTurn) {
            this.targetRun += output.runTaken;
            GollyUIController.gollyUIController.BallCountBOT();
            if (output.wicketType != WicketType.NONE) {
                GollyUIController.gollyUIController.WicketCountBOT();
                wicketBot++;
            }
        }

        inningsInfo.target = targetRun;

        phase3Controller.gameObject.SetActive(false);
        appealController.gameObject.SetActive(false);
        phase4Controller.gameObject.SetActive(true);

        // Resets phase two's config so that a special shot setting lasts for one ball only.
        phase2Controller.SetDefaultPhaseConfig();

        if (output.wicketType != WicketType.NONE) { //if wicket has taken then 
            bowler.wicketTakens++;
            inningsInfo.wicketGone += 1;

        }
        else { //if not wicket hasn't taken then
            striker.runTaken += (!output.isWideBall) ? output.runTaken : 0; 
            bowler.runGiven += output.runTaken;
            inningsInfo.runCompleted += output.runTaken;
        }
        // A delivery counts as bowled only if it is neither a wide nor a no-ball.
        if (!output.isWideBall && currentBallIsNoBall == false) {
            bowler.ballDone++;
            inningsInfo.ballPlayed++;
        }
        striker.ballFaced++;

        PresentationPhaseInput phase4Input = new PresentationPhaseInput();
        phase4Input.ballScore = output.runTaken;
        phase4Input.isWideBall = output.isWideBall;
        phase4Input.wicketType = output.wicketType;
        phase4Input.isNoBall = currentBallIsNoBall;
        phase4Input.isNonstriker = false;

        phase4Input.batsman = striker;
        phase4Input.nonstriker = nonStriker;
        phase4Input.bowler = bowler;

        phase4Input.matchBallPlayed = minigameInput.inningsInfo.ballPlayed;
        phase4Input.noCommentary = output.noCommentary;
        phase4Input.batsmanPavilionOnly = false;
        phase4Controller.StartPhaseFour(phase4Input);

        GollyUIController.gollyUIController.UpdateGollyUI(GetMinigameUIInput(), true);
    }

    /// <summary>
    /// An LBW appeal is decided from where the ball ended up; any other appeal is decided by
    /// distance from the line. A distance under 2.0 also brings in the third umpire.
    /// </summary>
    public void PhaseThreeCompletedAppealing(PhaseThreeAppealing appealOutput) {
        phase3Controller.gameObject.SetActive(false);
        appealController.gameObject.SetActive(true);

        appealOutput.isOut = (appealOutput.appealFor == WicketType.LBW) ? BallHittingWicket() : RunoutDecision(appealOutput.distanceFromLine);
        appealOutput.isThirdUmpire = appealOutput.distanceFromLine < 2.0f;

        appealController.StartAppealing(appealOutput);
    }

    public void SendBatsmanToPavilion(PhaseThreeOutput output) {
        appealController.gameObject.SetActive(false);
        phase4Controller.gameObject.SetActive(true);

        PresentationPhaseInput phase4Input = new PresentationPhaseInput();
        phase4Input.batsmanPavilionOnly = true;
        phase4Input.ballScore = output.runTaken;
        phase4Input.isWideBall = output.isWideBall;
        phase4Input.wicketType = output.wicketType;
        phase4Input.isNoBall = currentBallIsNoBall;

        phase4Input.batsman = striker;
        phase4Input.nonstriker = nonStriker;
        phase4Input.bowler = bowler;

        phase4Input.isNonstriker = output.isNonstriker;
        phase4Input.matchBallPlayed = minigameInput.inningsInfo.ballPlayed;

        phase4Controller.StartPhaseFour(phase4Input);
    }

    /// <summary>
    /// The ball counts as hitting the stumps when z is strictly between -0.17 and 0.11 and y is
    /// below 0.58. For example, (z 0.0, y 0.4) gives out and (z 0.0, y 0.6) gives not out.
    /// </summary>
    private bool BallHittingWicket() {
        Vector3 ballHit = RunTimeData.instance.ZoneController.FinalBallPosition;
        if ((ballHit.z > -0.17f && ballHit.z < 0.11f) && ballHit.y < 0.58f) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Both branches return true, so the decision is out for any distance above 1.0. For example,
    /// 1.5 is out with the third umpire shown, 2.5 is out without it, and 0.8 is not out with the
    /// third umpire shown.
    /// </summary>
    private bool RunoutDecision(float distanceFromLine) {
        if (distanceFromLine > 2.0f)
            return true;
        else if (distanceFromLine > 1.0f)
            return true;

        return false;
    }

    /// <summary>
    /// Bowling statistics are tallied only when the player is not batting. A dot is a legal
    /// delivery with no wicket that scored zero runs.
    /// </summary>
    public void PhaseFourComplete(BallResult ballResult) {
        if (!minigameInput.isBattingMinigame) {
            if (ballResult.isWicket) {
                numOfWicketTaken++;
            }
            else if (ballResult.isLegalDelivery) {
                if (ballResult.run == 0) {
                    numOfDots++;
                }
            }
        }
        this.NotifyInvoker(ballResult);
    }

    public void NotifyInvoker(BallResult ballResult) {
        phase4Controller.gameObject.SetActive(false);
        appealController.gameObject.SetActive(false);

        // The simulator receives -1 for a wicket and the runs otherwise. It is called first, so it
        // runs on every ball. The minigame view closes when no next ball follows, or when a legal
        // delivery leaves ballPlayed % 6 at 5 (for example 5 or 11).
        if (!invoker.willPlayNextBall((ballResult.isWicket)? -1 : ballResult.run) || (ballResult.isLegalDelivery && minigameInput.inningsInfo.ballPlayed % 6 == 5)) {
            cameraManager.DeactivateMinigame();
            minigameUIController.disableSpeedSlider();
            minigameUIController.DisappearTimingMeter();
            this.minigameCamera.enabled = false;
        }
        else {
            // Otherwise the camera returns to phase one, with the spinner flag passed through.
            cameraManager.ActivatePhaseOne((minigameInput.bowler.bowlerType == Minigame.BowlerType.SPINNER));
        }
        // Reports the innings ball count after this ball's update in PhaseThreeCompleted.
        ballResult.totalPlayedBall = GetMinigameUIInput().inningsInfo.ballPlayed;
        invoker.BattingMinigameCompleted(ballResult);
    }

    /// <summary>
    /// Scales the shot by the striker's power (formDelta adds nothing) and keeps slog, leave, power
    /// meter and timing unchanged. Wickets stay active only when the ball is neither a free hit nor
    /// a no-ball.
    /// </summary>
    public ShotPhaseInput GeneratePhase3Input(Minigame.ShotData output) {
        int formDelta = 0;
        MinigameShotData adjusted = minigamePowerAdjust.GetShotPower(striker.power + formDelta, output);

        ShotPhaseInput phase3Input = new ShotPhaseInput() {
            slog = output.isSlog,
            leave = output.isLeave,
            angle = adjusted.achievedShotAngle,
            power = adjusted.achievedPower,
            powerMeter = output.powerMeter,
            altitude = adjusted.achievedAltitude,
            isWicketActive = (!currentBallFreeHit && !currentBallIsNoBall),
            timingState = output.timingState
        };

        return phase3Input;
    }

    /// <summary>
    /// Builds a snapshot of the current players, innings and free-hit state for the HUD and the
    /// golly UI.
    /// </summary>
    private MinigameUiInput GetMinigameUIInput() {
        MinigameUiInput uiData = new MinigameUiInput();
        uiData.striker = this.striker;
        uiData.nonStriker = this.nonStriker;
        uiData.bowler = this.bowler;
        uiData.inningsInfo = this.inningsInfo;
        uiData.isFreeHit = currentBallFreeHit;
        uiData.isMyTurn = this.minigameInput.isMyTurn;

        return uiData;
    }

    public int GetCombos() {
        return 0;
    }

    public bool IsBattingMinigame() {
        return this.minigameInput.isBattingMinigame;
    }

    public int GetNumberOfDots() {
        return numOfDots;
    }

    public int GetNumberOfWicketTaken() {
        return numOfWicketTaken;
    }

    /// <summary>
    /// The rating is ignored; the call only flags the start of an innings so the next StartMinigame
    /// refreshes the field setup panel.
    /// </summary>
    public void SetFieldingTeamRating(float teamRating) {
        this.isInningsStarted = true;
    }

    public string GetStrikerName() {
        return striker.name;
    }

    public string GetBowlerName() {
        return bowler.name;
    }

    /// <summary>
    /// The custom field setup panel is visible only when the player is bowling. Clearing the flag
    /// keeps this to once per innings start.
    /// </summary>
    private void UpdateFieldSetupUI() {

        if (this.minigameInput.isBattingMinigame)
            this.minigameUIController.customFieldSetupController.gameObject.SetActive(false);
        else
            this.minigameUIController.customFieldSetupController.gameObject.SetActive(true);
        this.isInningsStarted = false;
    }
}

/// <summary>
/// Holds leave, angle, timing state and power meter values, each exposed through a property over a
/// private field.
/// </summary>
public struct InteractionPhaseOutput
{
    private bool leave;
    private float angle;
    private BallTimingState timingState;
    private float powerMeter;
    public float PowerMeter { get => powerMeter; set => powerMeter = value; }
    public BallTimingState TimingState { get => timingState; set => timingState = value; }
    public bool Leave { get => leave; set => leave = value; }
    public float Angle { get => angle; set => angle = value; }
}
