/*
 * Runs one delivery of a cricket batting or bowling minigame. It passes each ball through child
 * phase controllers in a fixed order: ball decision, shot decision, shot play or appeal, then
 * presentation. After that it reports a BallResult back to the MatchSim that started it. The
 * striker, non-striker, bowler and InningsInfo are taken from the MinigameInput at phase one, and
 * the phase callbacks update them as the ball goes on. A no-ball on one ball is carried into the
 * next ball as a free hit. In online matches the opponent's ball result comes from
 * FirebaseManager's last-score value, where a negative value marks a wicket.
 */
using Minigame;
using UnityEngine;
using UnityEngine.UI;
using System;

public class BattingMinigameController : MonoBehaviour, BattingMinigame
{

    /// <summary>
    /// The match simulator that started the current ball. NotifyInvoker asks it whether play
    /// continues and hands it the finished BallResult.
    /// </summary>
    private MatchSim invoker;

    /// <summary>
    /// The phase controllers are found by child index in Awake (children 0 to 4). Reordering the
    /// children in the hierarchy would wire the wrong components.
    /// </summary>
    private PhaseOneController phase1Controller;
    private PhaseTwoController phase2Controller;
    private PhaseThreeController phase3Controller;
    private PhaseFourController phase4Controller;
    private AppealController appealController;
    public MinigameUIController minigameUIController;
    public GameObject minigameParticles;
    public Camera minigameCamera;
    public CameraAnimationManager cameraManager;

    private MinigameInput minigameInput;

    private Batsman striker;
    private Batsman nonStriker;
    private Minigame.Bowler bowler;
    private InningsInfo inningsInfo;
    /// <summary>
    /// Set from the ball decision of the current ball. StartPhaseOne moves it into
    /// currentBallFreeHit, so a no-ball makes the following delivery a free hit.
    /// </summary>
    private bool currentBallIsNoBall;
    private bool currentBallFreeHit;
    /// <summary>
    /// Set by SetFieldingTeamRating and cleared by UpdateFieldSetupUI. The field setup panel is
    /// therefore refreshed only on the first StartMinigame after a rating is set.
    /// </summary>
    private bool isInningsStarted;

    /// <summary>
    /// These counts only grow while the player is bowling (isBattingMinigame false). They are
    /// exposed through GetNumberOfDots and GetNumberOfWicketTaken.
    /// </summary>
    private int numOfDots;
    private int numOfWicketTaken;
    private FielderManager fielderManager;
    private MinigameBattingPower minigamePowerAdjust;
    private AdjustBattingForm battingFormAdjust;
    private RBWSpeedBalancing rbwSpeedBalance;
    private IAudioController audioController;
    private FieldingBalancing fieldingBalance;
    private bool isSpecialShotAvailable;
    private Animator specialShotAnimation;
    /// <summary>
    /// Runs scored by the bot across its balls in bot matches. PhaseThreeCompleted copies it into
    /// inningsInfo.target on every ball.
    /// </summary>
    private int targetRun;
    private bool botSSUsedOnce;

    /// <summary>
    /// False means the bot has triggered its special shot for the current ball. PhaseFourComplete
    /// sets it back to true after each ball.
    /// </summary>
    public bool botUsedSuperStack = true;

    private void Awake()
    {
        fielderManager = GetComponent<FielderManager>();
        phase1Controller = transform.GetChild(0).gameObject.GetComponent<PhaseOneController>();
        phase2Controller = transform.GetChild(1).gameObject.GetComponent<PhaseTwoController>();
        phase3Controller = transform.GetChild(2).gameObject.GetComponent<PhaseThreeController>();
        phase4Controller = transform.GetChild(3).gameObject.GetComponent<PhaseFourController>();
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
    // Start is called before the first frame update
    private void Start()
    {
        botUsedSuperStack = true;
        botSSUsedOnce = false;
        audioController = AudioController.GetAudioController();
        audioController.SetMinigameSounds();
        audioController.PlayMinigameBackground();
    }

    /// <summary>
    /// Entry point for each ball. The striker is replaced by a form-adjusted copy before the input
    /// is stored, so later phases see the adjusted stats. The fielders are then re-initialised with
    /// a fresh setup, and the UI is set up before phase one starts.
    /// </summary>
    public void StartMinigame(MatchSim simulator , MinigameInput minigameInput, BallData ballData)
    {
        invoker = simulator;
        minigameInput.striker = battingFormAdjust.GetAdjustedBatsman(minigameInput.striker);
        this.minigameInput  = minigameInput;
        if(isInningsStarted){
            UpdateFieldSetupUI();
        }
        fielderManager.Initiate(GetFielderManagerConfig());
        fielderManager.ResetFielders();

        SetMinigameUI();
        StartPhaseOne(ballData);
    }

    /// <summary>
    /// Always asks for a new setup with power play and field selection off. The field layout comes
    /// from FieldingBalancing with the argument 10.
    /// </summary>
    private ConfigFielderManager GetFielderManagerConfig(){
        return new ConfigFielderManager{
            getNewSetup  = true,
            isPowerPlay = false,
            isFieldSelectionAvailable =false,
            fieldConfig = fieldingBalance.GetFieldingConfig(10),
        };
    }
    /// <summary>
    /// CheckSpecialShotActivation must run first. It caches the availability flag and the button
    /// Animator that the rest of this method and StartPhaseOne use. When the player is bowling, the
    /// name shown on the HUD is the striker's; when batting, it is the bowler's.
    /// </summary>
    private void SetMinigameUI()
    {

        CheckSpecialShotActivation();

        minigameCamera.enabled = true;
        var oppositionName = !minigameInput.isBattingMinigame ? minigameInput.bowler.name : minigameInput.striker.name;
        minigameUIController.Initiate( oppositionName , minigameInput.isBattingMinigame );
        minigameUIController.ActivateHUD(minigameInput.isMyTurn);

        minigameUIController.SpecialShotButton.onClick.AddListener(() => { SpecialShotActivate(); });
        if(isSpecialShotAvailable && minigameInput.isMyTurn){
            minigameUIController.SpecialShotButton.gameObject.SetActive(true);
            minigameUIController.SpecialShotButton.GetComponent<Animator>().SetTrigger("active");

        }
        else{
            minigameUIController.SpecialShotButton.gameObject.SetActive(false);
            minigameUIController.SpecialShotButton.GetComponent<Animator>().SetTrigger("hidden");

        }
    }

    private void CheckSpecialShotActivation()
    {
        isSpecialShotAvailable = GameController.Controller().IsSpecialShotAvailable;
        specialShotAnimation = minigameUIController.SpecialShotButton.GetComponent<Animator>();
    }

    /// <summary>
    /// Analytics are recorded on every press. The shot itself only fires while
    /// isSpecialShotAvailable is true. That flag is then cleared, so further presses within the
    /// same setup do nothing beyond the analytics call.
    /// </summary>
    private void SpecialShotActivate(){
        AnalyticsManager.Controller().SuperStackUse();
        if(isSpecialShotAvailable){
            phase2Controller.SetPhaseConfig(new Phase2Config{
                forceBoundary = false,
                clickEnabled = true,
            });
            RunTimeData.instance.SpecialShotButtonPressed = true;
            RunTimeData.instance.Batsman.SpecialShotActivation();
            SpecialShotConsumed();
            minigameUIController.SpecialShotButton.interactable = false;
            minigameUIController.SpecialShotButton.transform.GetChild(0).gameObject.SetActive(false);
            FirebaseManager.Controller().UpdateSuperStackDataTrue();
        }

    }

    private void SpecialShotConsumed()
    {
        isSpecialShotAvailable = false;
    }

    /// <summary>
    /// The bot's special-shot roll happens before the ball's state is read. The free-hit flag is
    /// taken from the previous ball's no-ball flag and then cleared, so it applies to exactly one
    /// delivery.
    /// </summary>
    private void StartPhaseOne(BallData ballData)
    {
        SuperStackChanceForBot(minigameInput.isMyTurn);

        currentBallFreeHit = currentBallIsNoBall;
        currentBallIsNoBall = false;
        specialShotAnimation.SetTrigger("active");
        RunTimeData.instance.FielderManager.FielderRunningSpeed = GetFielderSpeed();
        phase1Controller.gameObject.SetActive(true);
        bowler = minigameInput.bowler;
        striker = minigameInput.striker;
        nonStriker = minigameInput.nonStriker;
        inningsInfo = minigameInput.inningsInfo;
        RunTimeData.instance.currentBowler = bowler.name;
        var input = new BallDecisionPhaseInput{
            isAI = minigameInput.isBattingMinigame ,
            bowler = bowler,
            strikerBatsman = striker,
        };
        minigameUIController.UpdateUIData(GetMinigameUIInput());
        // The contact bonus is zero, so the zone's contact effect uses the striker's contact stat
        // unchanged.
        int contact = 0;
        RunTimeData.instance.ZoneController.ApplyContactEffect(input.strikerBatsman.contact+contact);
        input.isMyturn = minigameInput.isMyTurn;
        phase1Controller.StartPhaseOne(input,ballData);
    }

    /// <summary>
    /// Returns a uniform value between 5 and 8. For example, a random value of 0.5 gives 5 + 3 ×
    /// 0.5 = 6.5.
    /// </summary>
    private float GetFielderSpeed(){
        const float maxSpeed = 8f;
        var middleRangeSpeed = 5f;
        return middleRangeSpeed + (maxSpeed-middleRangeSpeed)*UnityEngine.Random.Range(0f,1f);
    }

    /// <summary>
    /// Phase one callback. Hides phase one, starts the shot decision and records whether this
    /// delivery is a no-ball. isAI is the inverse of the value used in phase one, so whichever side
    /// did not bowl is the AI here.
    /// </summary>
    public void BallDecisionDone(BallDecisionPhaseOutput ballDecision){
        phase1Controller.gameObject.SetActive(false);
        phase2Controller.gameObject.SetActive(true);
        var input = new ShotDecisionPhaseInput{
            isAI = !minigameInput.isBattingMinigame,
            ballData = ballDecision.ballData,
            isNoBall = ballDecision.isNoBall,
            striker = striker,
            isMyTurn = ballDecision.isMyturn,
        };
        currentBallIsNoBall = ballDecision.isNoBall;
        phase2Controller.StartInteraction(input);
    }

    /// <summary>
    /// Same hand-off as BallDecisionDone, but isAI is not inverted and isMyTurn is not passed to
    /// phase two.
    /// </summary>
    public void BallDecisionDoneSpectate(BallDecisionPhaseOutput ballDecision){
        phase1Controller.gameObject.SetActive(false);
        phase2Controller.gameObject.SetActive(true);
        var input = new ShotDecisionPhaseInput{
            isAI = minigameInput.isBattingMinigame,
            ballData = ballDecision.ballData,
            isNoBall = ballDecision.isNoBall,
            striker = striker,
        };

        currentBallIsNoBall = ballDecision.isNoBall;
        phase2Controller.StartInteraction(input);
    }

    /// <summary>
    /// Phase two callback. The raw shot is turned into phase three input through
    /// GeneratePhase3Input, which applies the power adjustment.
    /// </summary>
    public void ShotDecisionDone(ShotDecisionPhaseOutput shotDecision){
        phase2Controller.gameObject.SetActive(false);
        phase3Controller.gameObject.SetActive(true);
        var phase3Input = GeneratePhase3Input(shotDecision.shotData);
        phase3Controller.StartPhaseThree(phase3Input);
    }

    /// <summary>
    /// Reports a zero-run result straight to the invoker, without going through phases three and
    /// four.
    /// </summary>
    private void PhaseBreakTutorial()
    {
        BallResult ballResult = new BallResult();
        ballResult.run = 0;
        NotifyInvoker(ballResult);
    }

    /// <summary>
    /// Main scoring step after a ball finishes without an appeal. For bot matches where the bot is
    /// batting, the bot's runs are added to targetRun and the ball and wicket counters are updated.
    /// In non-bot matches where it is not the player's turn, the stored last score decides the
    /// outcome. A negative value counts as a wicket, and a matching run value is added as-is.
    /// </summary>
    public void PhaseThreeCompleted(PhaseThreeOutput output)
    {
        FirebaseManager.Controller().GetChangedValue();

        if(GameController.Controller().IsBotMatch && !minigameInput.isMyTurn)
        {
            
            targetRun+=output.runTaken;

            GollyUIController.gollyUIController.BallCountBOT();

            if(output.wicketType != WicketType.NONE)
            {
                GollyUIController.gollyUIController.WicketCountBOT();
                AnalyticsManager.Controller().WicketTaken();
            }   
        }

        inningsInfo.target = targetRun;
        phase3Controller.gameObject.SetActive(false);
        appealController.gameObject.SetActive(false);
        phase4Controller.gameObject.SetActive(true);
        phase2Controller.SetDefaultPhaseConfig();

          // In a non-bot match on the opponent's turn, a wicket only counts when the stored last
          // score is negative. Otherwise the wicket reported by this simulation is ignored.
          if (output.wicketType != WicketType.NONE)
        {
            if(!GameController.Controller().IsBotMatch)
            {
                if(minigameInput.isMyTurn)
                {
                    bowler.wicketTakens++;
                    inningsInfo.wicketGone++;
                    AnalyticsManager.Controller().WicketTaken();
                }
                else if(FirebaseManager.Controller().RetriveData.miscData.lastScoreData < 0)
                {
                    bowler.wicketTakens++;
                    inningsInfo.wicketGone++;
                    AnalyticsManager.Controller().WicketTaken();
                }
                    
            }
            else
            {
                bowler.wicketTakens++;
                inningsInfo.wicketGone++;
                AnalyticsManager.Controller().WicketTaken();
            }           
              
        }
        else
        {
            // A wide adds nothing to the striker's runs but still counts against the bowler. For
            // example, a wide with 1 run adds 0 to the striker and 1 to the bowler's runs given.
            striker.runTaken += output.isWideBall ? 0 : output.runTaken;
            bowler.runGiven += output.runTaken;
            if(!GameController.Controller().IsBotMatch)
            {
                if(minigameInput.isMyTurn)
                {
                    inningsInfo.runCompleted += output.runTaken;
                }
                else
                {
                    Debug.Log("##------Retrieved data last score: " + FirebaseManager.Controller().RetriveData.miscData.lastScoreData);

                    if ( output.runTaken == FirebaseManager.Controller().RetriveData.miscData.lastScoreData)
                    {
                        inningsInfo.runCompleted += FirebaseManager.Controller().RetriveData.miscData.lastScoreData;
                    }
                    else
                    {
                        inningsInfo.runCompleted += output.runTaken;
                    }
                    if(FirebaseManager.Controller().RetriveData.miscData.lastScoreData < 0)
                    {
                        inningsInfo.wicketGone++;
                    }
                }
            }
            else
            inningsInfo.runCompleted += output.runTaken;
            

        }

        // Only legal deliveries move the over forward. Wides and no-balls leave ballDone and
        // ballPlayed unchanged, but striker.ballFaced below still goes up.
        if ((!output.isWideBall && !currentBallIsNoBall)){
            bowler.ballDone ++;
            inningsInfo.ballPlayed++;
        }
        striker.ballFaced++;
        var phase4Input = new PresentationPhaseInput();
        // On the player's own turn in an online match, the result is saved for the opponent: -1
        // for a wicket, otherwise the runs. On the opponent's turn, the shown score is that saved
        // value.
        if(!GameController.Controller().IsBotMatch)
        {
            if(minigameInput.isMyTurn)
            {
                phase4Input.ballScore = output.runTaken;
                if(output.wicketType != WicketType.NONE)
                {
                    FirebaseManager.Controller().UpdateLastBallRunData(-1);
                }
                else
                {
                    FirebaseManager.Controller().UpdateLastBallRunData(output.runTaken);
                }
            }
            else
            {
                phase4Input.ballScore = output.runTaken;
                phase4Input.ballScore = FirebaseManager.Controller().RetriveData.miscData.lastScoreData;
            }
        }
        else
        {
            phase4Input.ballScore = output.runTaken;
        }
        phase4Input.isWideBall = output.isWideBall;
        phase4Input.wicketType = output.wicketType;
        phase4Input.isNoBall  =  currentBallIsNoBall;
        phase4Input.isNonstriker = false ;
        phase4Input.batsman = striker;
        phase4Input.nonstriker = nonStriker;
        phase4Input.bowler = bowler;
        phase4Input.matchBallPlayed = minigameInput.inningsInfo.ballPlayed;
        phase4Input.noCommentary = output.noCommentary;
        phase4Input.batsmanPavilionOnly = false;
        phase4Input.isMyTurn = minigameInput.isMyTurn;
        phase4Controller.StartPhaseFour(phase4Input);

        if(GamesparksManager.SparkManager().IsMyTurn())
        {
            GollyUIController.gollyUIController.UpdateGollyUI(GetMinigameUIInput(),false);  
            
        }

        // The bot's game ends once its ball counter reaches 6.
        if (GameController.Controller().IsBotMatch && GollyUIController.gollyUIController.BallBot == 6)
        {
            GollyUIController.gollyUIController.BotEndGame(GetMinigameUIInput());
           
        }

        if(!GamesparksManager.SparkManager().IsMyTurn())
        {
            FirebaseManager.Controller().SeenFinished(true);
        }
    }

    /// <summary>
    /// Phase three callback when the fielding side appeals. An LBW appeal is judged from where the
    /// ball finished. Any other appeal is judged as a run-out by distance from the line. Distances
    /// under 2.0 also go to the third umpire; for example, 1.5 gives out and third umpire, while
    /// 2.5 gives out with no third umpire.
    /// </summary>
    public void PhaseThreeCompletedAppealing(PhaseThreeAppealing appealOutput)
    {
        phase3Controller.gameObject.SetActive(false);
        appealController.gameObject.SetActive(true);
        appealOutput.isOut = appealOutput.appealFor != WicketType.LBW ? RunoutDecision(appealOutput.distanceFromLine): BallHittingWicket();
        appealOutput.isThirdUmpire = appealOutput.distanceFromLine<2.0f;
        appealController.StartAppealing(appealOutput);
    }

    /// <summary>
    /// Used after an appeal is resolved as out. Phase four runs in pavilion-only mode, and unlike
    /// PhaseThreeCompleted no runs, wickets or ball counts are updated here.
    /// </summary>
    public void SendBatsmanToPavilion(PhaseThreeOutput output)
    {
        appealController.gameObject.SetActive(false);
        phase4Controller.gameObject.SetActive(true);
        var phase4Input = new PresentationPhaseInput();
        phase4Input.batsmanPavilionOnly = true;
        phase4Input.ballScore = output.runTaken;
        phase4Input.isWideBall = output.isWideBall;
        phase4Input.wicketType = output.wicketType;
        phase4Input.isNoBall  =  currentBallIsNoBall;
        phase4Input.batsman = striker;
        phase4Input.nonstriker = nonStriker;
        phase4Input.bowler = bowler;
        phase4Input.isNonstriker = output.isNonstriker ;
        phase4Input.matchBallPlayed = minigameInput.inningsInfo.ballPlayed;
        phase4Input.isMyTurn = minigameInput.isMyTurn;
        phase4Controller.StartPhaseFour(phase4Input);
    }

    /// <summary>
    /// Out when the ball's final position is between -0.17 and 0.11 on z and below 0.58 on y. For
    /// example, z = 0.05 and y = 0.3 is out, while y = 0.7 is not.
    /// </summary>
    private bool BallHittingWicket(){
        Vector3 zone = RunTimeData.instance.ZoneController.FinalBallPosition;
        var batsmanRadius = 0.17f;
        var wicketHeight = 0.58f;
        bool isWicket = zone.z > -batsmanRadius && zone.z < 0.11f && zone.y < wicketHeight;
        return isWicket;
    }

    /// <summary>
    /// Returns true for any distance above 1.0. For example, 0.8 is not out and 1.2 is out.
    /// </summary>
    private bool RunoutDecision(float distanceFromLine){
        if(distanceFromLine > 2.0){
            return true;
        }
        else{
            if(distanceFromLine > 1.0){
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Phase four callback. Dots and wickets are counted only when the player is bowling, and a dot
    /// needs a legal delivery with zero runs.
    /// </summary>
    public void PhaseFourComplete(BallResult ballResult){
        botUsedSuperStack = true;
        RunTimeData.instance.Ball.FirstHitSetScore = true;
        if(!minigameInput.isBattingMinigame){
            if(ballResult.isWicket){
                numOfWicketTaken ++;
            }
            else if(ballResult.isLegalDelivery && ballResult.run == 0){
                numOfDots++;
            }
        }
        NotifyInvoker(ballResult);
    }

    /// <summary>
    /// The invoker gets -1 for a wicket, otherwise the run count. The minigame view is closed if
    /// the invoker will not play another ball, or if a legal delivery leaves ballPlayed % 6 equal
    /// to 5 (for example, 5 or 11). Otherwise the camera returns to phase one, using the spinner
    /// angle when needed.
    /// </summary>
    public void NotifyInvoker(BallResult ballResult){
        phase4Controller.gameObject.SetActive(false);
        appealController.gameObject.SetActive(false);
        if(!invoker.willPlayNextBall(ballResult.isWicket?-1:ballResult.run) || (ballResult.isLegalDelivery && minigameInput.inningsInfo.ballPlayed %6 == 5)){
            cameraManager.DeactivateMinigame();
            minigameUIController.disableSpeedSlider();
            minigameUIController.DisappearTimingMeter();
            minigameCamera.enabled = false;
            
        }
        else{
            cameraManager.ActivatePhaseOne(minigameInput.bowler.bowlerType == BowlerType.SPINNER);
        }
        ballResult.totalPlayedBall = GetMinigameUIInput().inningsInfo.ballPlayed;
        invoker.BattingMinigameCompleted(ballResult);
    }

    /// <summary>
    /// The power adjustment uses the striker's power stat with zero contact bonus. The wicket can
    /// only fall when the ball is neither a free hit nor a no-ball, and the no-ball flag was
    /// already set in the shot decision step.
    /// </summary>
    public ShotPhaseInput GeneratePhase3Input(Minigame.ShotData output){
        int contact = 0;
        var updatedShotData = minigamePowerAdjust.GetShotPower(striker.power+contact,output);
        return new ShotPhaseInput{
            slog = output.isSlog,
            leave = output.isLeave,
            angle = updatedShotData.achievedShotAngle,
            power = updatedShotData.achievedPower,
            powerMeter = output.powerMeter,
            altitude = updatedShotData.achievedAltitude,
            isWicketActive = !currentBallFreeHit && !currentBallIsNoBall,
            timingState = output.timingState,
        };


    }
    /// <summary>
    /// Builds a fresh snapshot of the current players and innings state each time. It is read by
    /// the HUD, the online UI and NotifyInvoker's total ball count.
    /// </summary>
    private MinigameUiInput GetMinigameUIInput()
    {
        MinigameUiInput input = new MinigameUiInput();
        input.striker = striker;
        input.nonStriker = nonStriker;
        input.bowler = bowler;
        input.inningsInfo = inningsInfo;
        input.isFreeHit = currentBallFreeHit;
        input.isMyTurn = minigameInput.isMyTurn;
        return input;
    }

    public int GetCombos()
    {
        return 0;
 
    }

    public bool IsBattingMinigame(){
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
    /// The rating value is not used. The call only marks that the field setup panel should be
    /// refreshed on the next StartMinigame.
    /// </summary>
    public void SetFieldingTeamRating(float teamRating){
        isInningsStarted = true;
    }

    public string GetStrikerName(){
        return striker.name;
    }

    public string GetBowlerName(){
        return bowler.name;
    }

    /// <summary>
    /// The custom field setup panel is shown only while the player is bowling. The flag is then
    /// cleared, so the panel is refreshed once per innings start.
    /// </summary>
    private void UpdateFieldSetupUI(){
        if(minigameInput.isBattingMinigame){
            minigameUIController.customFieldSetupController.gameObject.SetActive(false);
        }
        else{
            minigameUIController.customFieldSetupController.gameObject.SetActive(true);
        }
        isInningsStarted = false;
    }

    /// <summary>
    /// Applies only to PVP bot matches on the bot's turn, and at most once per controller, because
    /// botSSUsedOnce is only reset in Start. Range(0,100) returns an integer from 0 to 99, so
    /// values 0 to 9 give a 10% chance.
    /// </summary>
    private void SuperStackChanceForBot(bool isMyturn)
    {
        if(GameController.Controller().IsPVP && GameController.Controller().IsBotMatch && !isMyturn && !botSSUsedOnce)
        {
            int _random = UnityEngine.Random.Range(0,100);
            if( _random < 10)
            {
                botSSUsedOnce = true;
                botUsedSuperStack = false;
            }
        }
    }
}
