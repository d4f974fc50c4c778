/*
 * Plays the closing presentation of a delivery in the batting minigame and then reports the result
 * to the parent controller. Given a PresentationPhaseInput, it picks a wicket, boundary or
 * ordinary-run sequence and drives celebrations, camera moves, audio and UI through coroutines
 * that yield shared Waitings delays. StartPhaseFour is the entry point. It fetches scene objects
 * from RunTimeData on its first call, stores the input and branches. Every branch it starts ends
 * in PresentationComplete, either after ProcessNotOut or through CommonWalkToPavilion and
 * CommonOutEnding. That method resets players, stumps and fielders before NotifyInvoker hands a
 * BallResult to PhaseFourComplete.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PhaseFourController : MonoBehaviour
{
  /// <summary>
  /// Parent component that receives the BallResult through PhaseFourComplete once the presentation
  /// has finished.
  /// </summary>
  private BattingMinigameController controller;
  /// <summary>
  /// Replaced on each StartPhaseFour; every branch reads it, and CommonOutEnding and the boundary
  /// routines write to it.
  /// </summary>
  private PresentationPhaseInput input;
  private CameraAnimationManager cameraManager;
  private Striker batsman;
  private NewBatsman nonStrikerBatsman;
  private Bowler bowler;
  private Ball ball;
  private FielderManager fielderManager;
  private StampController stamps;
  /// <summary>
  /// The bowler's own Fielder component, used as the catcher in a caught-and-bowled.
  /// </summary>
  private Fielder bowlerAsFielder;
  private FielderPseudoCutScene cutscene;
  /// <summary>
  /// Maps a batsman name to the last 50-run milestone celebrated, so each milestone is celebrated
  /// once per name.
  /// </summary>
  private Dictionary<string, int> celebrationCounts = new Dictionary<string, int>();
  public ParticleSystem celebrationParticle;
  public GameObject presentationPanel;
  public Text outcomeText;
  private Animator outcomeAnim;
  private IAudioController audioController;
  private IPresentation presentationUI;
  private MinigameUIController uiController;
  private PhaseTwoController phaseTwo;
  /// <summary>
  /// Resolves its components once. The phase-two controller is looked up as the parent's second
  /// child, so it depends on sibling order.
  /// </summary>
  void Awake()
  {
    audioController = AudioController.GetAudioController();
    presentationUI = presentationPanel.GetComponent<IPresentation>();
    outcomeAnim = outcomeText.GetComponent<Animator>();
    controller = (BattingMinigameController )transform.parent.GetComponent("BattingMinigameController");
    cutscene = GetComponent<FielderPseudoCutScene>();
    phaseTwo = (PhaseTwoController )transform.parent.GetChild(1).GetComponent("PhaseTwoController");
  }
  /// <summary>
  /// Guarded by batsman being null, so RunTimeData is read only on the first call. Later
  /// replacements of those RunTimeData objects are not picked up here.
  /// </summary>
  void InitiateData(){
    if(batsman == null) {
      batsman = RunTimeData.instance.Batsman;
      nonStrikerBatsman = RunTimeData.instance.NonStriker;
      bowler = RunTimeData.instance.Bowler;
      stamps = RunTimeData.instance.StampController;
      cameraManager = RunTimeData.instance.cameraAnimManager;
      fielderManager = RunTimeData.instance.FielderManager;
      bowlerAsFielder = (Fielder)bowler.GetComponent("Fielder");
      uiController = MinigameUIController.uiController;
      ball = RunTimeData.instance.Ball;
    }
  }
  /// <summary>
  /// This runs before InitiateData, so on the very first call batsman is still null and the
  /// special-shot effect is not touched.
  /// </summary>
  public void StartPhaseFour(PresentationPhaseInput inputData)
  {
      if(batsman != null) {
        batsman.DeactivateSpecialShotEffect();
      }
      InitiateData();
      input = inputData;
      UpdateMinigameUI();
      // A pavilion-only input skips the wicket and run presentations and goes straight to the
      // camera transition and the common ending.
      if(inputData.batsmanPavilionOnly) {
        StartCoroutine(CommonWalkToPavilion());
      }
      else if (IsOut()){
        ProcessOut();
      }else{
        StartCoroutine(ProcessNotOut(input.noCommentary));
      }
      // This runs as soon as the branch has been started, not after it finishes, because the
      // branch coroutines keep running on later frames.
      phaseTwo.RemoveSling();
      ChaterAppController.chaterAppController.ActivatePanel();
      GamesparksManager.SparkManager().BotEmojiRecive();
  }
  void UpdateMinigameUI() {
      // score is the ball score for a not-out delivery and -1 for any wicket. text is the
      // batsman's name in the batting minigame and the bowler's otherwise.
      int score = input.wicketType == WicketType.NONE? input.ballScore:-1;
      string text = controller.IsBattingMinigame()?input.batsman.name:input.bowler.name;
  }
  void ProcessOut(){
    audioController.PlayMinigameFielderChatter(true);
    // Disables the pitch camera animator and the minigame UI; PresentationComplete re-enables the
    // animator at the end.
    CommonOutReset();
    if(IsBowled()){
      StartCoroutine(BowledOutRoutine());
    }else if (IsCaughtAndBowled()){
      CaughtAndBowledRoutine();
    }else if (IsCaught()){
      CaughtOutRoutine();
    }else if (IsLBW()){
      StartCoroutine(LBWRoutine());
    }else{
      StartCoroutine(CommonWalkToPavilion());
    }
  }
  bool IsLBW()
  {
    return input.wicketType == WicketType.LBW;
  }
  bool IsOut(){
    return input.wicketType != WicketType.NONE;
  }
  bool IsCaughtAndBowled(){
    return input.wicketType == WicketType.CAUGHT_BOWLED;
  }
  bool IsBowled(){
    return input.wicketType == WicketType.BOWLED;
  }
  bool IsCaught(){
    return input.wicketType == WicketType.CAUGHT;
  }
  bool IsRunOut(){
    return input.wicketType == WicketType.RUN_OUT;
  }
  void CaughtAndBowledRoutine(){
    bowlerAsFielder.CelebrateCatch();
    StartCoroutine(CatchCelebrationRoutine(bowlerAsFielder));
  }
  /// <summary>
  /// Every fielder celebrates in place. Time.timeScale is forced back to 1 so the scaled waits
  /// below run at normal speed after any slow motion.
  /// </summary>
  IEnumerator BowledOutRoutine(){
    ball.IsDead = true;
    ball.DisableSpecialParticle();
    bowler.celebrate();
    FieldersGoAndCelebrate(bowlerAsFielder);
    batsman.PlayAfterOutShock();
    Time.timeScale = 1;
    yield return Waitings.WAIT_POINT_FIVE;
    PlayOutAudio();
    yield return Waitings.WAIT_TWO;
    Time.timeScale = 1;
    cameraManager.StopRotateAroundPlayer();
    yield return Waitings.END_OF_FRAME;
    StartCoroutine(CommonWalkToPavilion());
    yield return 0;
  }
  void CaughtOutRoutine(){
    // The catcher is the fielder flagged IamTheMan, or the first fielder if none is flagged.
    Fielder catchFielder = FindCelebratingFielder();
    catchFielder.CelebrateCatch();
    bowler.celebrate();
    StartCoroutine(CatchCelebrationRoutine(catchFielder));
  }
  /// <summary>
  /// After a 3-second celebration, the dynamic camera holder turns to face the batsman before the
  /// pavilion transition starts.
  /// </summary>
  IEnumerator LBWRoutine(){
    bowler.celebrate();
    FieldersGoAndCelebrate(bowlerAsFielder);
    PlayOutAudio();
    yield return new WaitForSeconds(3.0f);
    cameraManager.StopRotateAroundPlayer();
    Vector3 direction = batsman.transform.position - cameraManager.getDynamicCameraHolder().position;
    Vector3 desiredForward = direction.normalized;
    Quaternion desiredRotation = Quaternion.LookRotation(desiredForward);
    // targetPos is captured once from the current position, so the position Lerp in the loop keeps
    // the holder where it is and only the rotation changes.
    Vector3 targetPos = cameraManager.getDynamicCameraHolder().position;
    // Each frame the rotation covers deltaTime*3 of the remaining angle. At 60 fps that is 5%, so
    // a 90-degree gap falls under the 10-degree exit threshold after about 43 frames. The target
    // is recomputed each frame in case the batsman moves.
    while(Quaternion.Angle(cameraManager.getDynamicCameraHolder().rotation,desiredRotation) > 10) {
      cameraManager.getDynamicCameraHolder().position = Vector3.Lerp(cameraManager.getDynamicCameraHolder().position,targetPos,Time.deltaTime * 3);
      direction = (batsman.transform.position - cameraManager.getDynamicCameraHolder().position).normalized;
      desiredForward = direction.normalized;
      desiredRotation = Quaternion.LookRotation(desiredForward);
      cameraManager.getDynamicCameraHolder().rotation = Quaternion.Lerp(cameraManager.getDynamicCameraHolder().rotation,desiredRotation,Time.deltaTime * 3);
      yield return Waitings.END_OF_FRAME;
    }
    yield return Waitings.END_OF_FRAME;
    StartCoroutine(CommonWalkToPavilion());
  }
  /// <summary>
  /// Time.timeScale is set to 1 first so the 0.6, 0.3 and 1.6 second scaled waits play at real
  /// speed. The fielders start celebrating only after the camera has stopped orbiting.
  /// </summary>
  IEnumerator CatchCelebrationRoutine(Fielder celebrationFielder){
    Time.timeScale = 1;
    PlayOutAudio();
    yield return new WaitForSeconds(0.6f);
    cameraManager.StopRotateAroundPlayer();
    yield return Waitings.END_OF_FRAME;
    yield return Waitings.WAIT_POINT_ONE;
    yield return new WaitForSeconds(0.3f);
    yield return new WaitForSeconds(1.6f);
    Time.timeScale = 1;
    cameraManager.StopRotateAroundPlayer();
    yield return Waitings.END_OF_FRAME;
    FieldersGoAndCelebrate(bowlerAsFielder);
    StartCoroutine(CommonWalkToPavilion());
    yield return 0;
  }
  /// <summary>
  /// Starts the camera transition with argument 0 and waits before ending, so the ending runs one
  /// WAIT_ONE after this coroutine starts.
  /// </summary>
  IEnumerator CommonWalkToPavilion()
  {
    cameraManager.StartTransitionCamera(0f);
    yield return Waitings.WAIT_ONE;
    CommonOutEnding();
  }

  void CommonOutReset() {
    cameraManager.ReturnToDefaultFOV();
    cameraManager.pitchCameraAnimator.enabled = false;
    uiController.disableMinigameUI();
  }
  void CommonOutEnding() {
    presentationUI.Reset();
    cameraManager.StopRotateAroundPlayer();
    // NotifyInvoker reports run 0 for any wicket, so this only affects the report when wicketType
    // is NONE. For example, a pavilion-only input with no wicket reports run -1.
    input.ballScore = -1;
    PresentationComplete();
  }
  /// <summary>
  /// Chooses between the non-striker and the striker from isNonstriker. It shows that player's out
  /// info with the bowler and starts that player's walk off.
  /// </summary>
  void WalkToPavillionInfos() {
    if(input.isNonstriker) {
      presentationUI.ShowOut(input.nonstriker,input.bowler);
      nonStrikerBatsman.walkToPavillion();
    }else {
      presentationUI.ShowOut(input.batsman,input.bowler);
      batsman.walkToPavillion();
    }
  }
  Fielder FindCelebratingFielder(){
    Fielder[] fielders = fielderManager.getAllFielders();
    for(int i=0; i<fielders.Length; i++) {
      if(fielders[i].IamTheMan){
        return fielders[i];
      }
    }
    // Fallback when no fielder is flagged. An empty fielder array makes this index throw.
    return fielders[0];
  }
  void FieldersGoAndCelebrate(Fielder fielder) {
    Fielder[] fielders = fielderManager.getAllFielders();
    for(int i=0; i<fielders.Length; i++) {
      // Each fielder is given its own current position, so the celebration happens where it
      // stands.
      fielders[i].GoAndCelebrate(fielders[i].transform.position);
    }
  }
  /// <summary>
  /// Played on a dot ball from PresentationNormal.
  /// </summary>
  void CelebrationForOneRun(){
    Fielder[] fielders = fielderManager.getAllFielders();
    for(int i=0; i<fielders.Length; i++) {
      fielders[i].CelebrationForOneRun(fielders[i].transform.position);
    }
  }
  void StopChassingBall()
  {
    Fielder[] fielders = fielderManager.getAllFielders();
    foreach(Fielder fielder in fielders)
    {
      fielder.StopFielding();
    }
  }
  /// <summary>
  /// Yielding on the nested coroutine makes PresentationComplete wait until the chosen presentation
  /// has fully played.
  /// </summary>
  IEnumerator ProcessNotOut(bool noCommentary)
  {
    if (IsBoundary())
    {
      bowler.walkToStartPosition();
      yield return StartCoroutine(PresentationFour());
      AnalyticsManager.Controller().FourRuns();
      // The HIT_FOUR or HIT_SIX event is credited only on the local player's turn; analytics are
      // recorded on every turn.
      if(input.isMyTurn) {
        GameController.Controller().DataManager.EventManager.EventCompleted(CoreData.Event.HIT_FOUR,1);
      }
    }
    else if (IsOverBoundary())
    {
      bowler.walkToStartPosition();
      yield return StartCoroutine(PresentationSix());
      AnalyticsManager.Controller().SixRuns();
      if(input.isMyTurn) {
        GameController.Controller().DataManager.EventManager.EventCompleted(CoreData.Event.HIT_SIX,1);
      }
    }
    else
    {
      bowler.walkToStartPosition();
      yield return StartCoroutine(PresentationNormal(noCommentary));
    }
    PresentationComplete();
  }
  /// <summary>
  /// Milestones are runTaken / 50. At 73 runs the first call stores 1 and returns true. At 88 the
  /// value is still 1, so it returns false. At 104 it is 2, which is stored, and it returns true. A
  /// name seen for the first time always stores 1, even above 100, so a batsman first checked at
  /// 120 gets another celebration on the next call.
  /// </summary>
  bool CelebrationAvailable()
  {
    if(input.batsman.runTaken < 50) {
      return false;
    }
    if(celebrationCounts.ContainsKey(input.batsman.name)) {
      int count = input.batsman.runTaken / 50;
      int prevMilestone = celebrationCounts[input.batsman.name];
      if(prevMilestone == count) {
        return false;
      }else {
        celebrationCounts[input.batsman.name] = count;
        return true;
      }
    }else {
      celebrationCounts.Add(input.batsman.name,1);
      return true;
    }
  }
  bool IsBoundary()
  {
    return input.ballScore == 4;
  }
  bool IsOverBoundary()
  {
    // Any score of 5 or more is presented as a six.
    return input.ballScore >= 5;
  }
  void RBWCommenatry(){
  }
  /// <summary>
  /// Scores 0 to 3 each get their own UI and commentary. Any other value still plays the runs sound
  /// and the camera transition but shows nothing.
  /// </summary>
  IEnumerator PresentationNormal(bool noCommentary)
  {
    if(!noCommentary) {
      RBWCommenatry();
    }
    audioController.PlayMinigameSounds(MinigameSounds.RUNS);
      if(input.ballScore == 0) {
        presentationUI.ShowNoRun();
        CelebrationForOneRun();
        audioController.PlayZeroCommentary();
      }
      else if(input.ballScore == 1) {
        audioController.PlayOneCommentary();
        presentationUI.ShowOne();
        AnalyticsManager.Controller().OneRun();
      }
      else if(input.ballScore == 2) {
        audioController.PlayOneCommentary();
        presentationUI.ShowTwo();
        AnalyticsManager.Controller().TwoRuns();
      }
      else if(input.ballScore == 3) {
        audioController.PlayOneCommentary();
        presentationUI.ShowThree();
      }
    cameraManager.StartTransitionCamera(1);
    yield return new WaitForSeconds(1.85f);
    presentationUI.Reset();
    yield return 0;
  }

  /// <summary>
  /// Shows the "Wide Ball" text through the animator's "show" trigger and holds it for two
  /// WAIT_ONE_POINT_FIVE waits before clearing it.
  /// </summary>
  IEnumerator wideBallRoutine(){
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
  /// <summary>
  /// Clears any outcome text after one WAIT_ONE, then switches to the dynamic camera and holds
  /// before stopping the orbit.
  /// </summary>
  IEnumerator NoBallRoutine(){
    presentationUI.ShowStackableRuns();
    audioController.PlayMinigameSounds(MinigameSounds.RUNS);
    yield return Waitings.WAIT_ONE;
    outcomeText.text = string.Empty;
    cameraManager.SwitchToDynamicCamera();
    cameraManager.ReturnToDefaultFOV();
    yield return Waitings.WAIT_POINT_FIVE;
    yield return new WaitForSeconds(3.5f);
    cameraManager.StopRotateAroundPlayer();
  }
  IEnumerator PresentationFour()
  {
    presentationUI.ShowStackableRuns();
    batsman.CelebrationFour();
    audioController.PlayFourCommentary();
    // Increments the four count on the input's batsman object directly.
    input.batsman.four++;
    yield return Waitings.WAIT_FOUR;
    uiController.disableMinigameUI();
    cameraManager.ReturnToDefaultFOV();
    // Fielders leave their celebration and get the "notOutB" trigger before the four sprite
    // appears.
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
  /// Follows the same order as PresentationFour, but the first wait is the shorter
  /// WAIT_POINT_SEVEN.
  /// </summary>
  IEnumerator PresentationSix()
  {
    presentationUI.ShowStackableRuns();
    batsman.celebrationSix();
    audioController.PlaySixCommentary();
    input.batsman.six++;
    yield return Waitings.WAIT_POINT_SEVEN;
    uiController.disableMinigameUI();
    cameraManager.ReturnToDefaultFOV();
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
  /// Leaves playerTransform unset, unlike the other camera configs.
  /// </summary>
  RotateAroundConfig BuildUmpireConfig()
  {
    RotateAroundConfig config = new RotateAroundConfig();
    config.radius = 2.0f;
    config.initialAngle = 45f;
    config.angularSpeed = 18.0f;
    config.offset = Vector3.up;
    config.positionOffset = Vector3.up;
    config.moveSpeed = 10;
    return config;
  }
  RotateAroundConfig BuildBatsmanCelebrationConfig()
  {
    RotateAroundConfig config = new RotateAroundConfig();
    config.playerTransform = batsman.transform;
    config.radius = 4.0f;
    config.angularSpeed = 90.0f;
    config.offset = Vector3.up;
    config.positionOffset = new Vector3(0,0.5f,0);
    config.moveSpeed = 10;
    return config;
  }
  /// <summary>
  /// The particle system plays for the whole routine and is stopped only after the 3.5-second
  /// celebration hold.
  /// </summary>
  IEnumerator PresentationRoutineCelebration()
  {
    uiController.disableMinigameUI();
    celebrationParticle.Play();
    batsman.Celebrate();
    bowler.walkToStartPosition();
    Time.timeScale = 1;
    yield return Waitings.WAIT_ONE;
    cameraManager.StartTransitionCamera(2.5f);
    presentationUI.ShowCelebration(input.batsman);
    yield return new WaitForSeconds(3.5f);
    Time.timeScale = 1;
    cameraManager.StopRotateAroundPlayer();
    celebrationParticle.Stop();
    presentationUI.Reset();
  }

  /// <summary>
  /// A wide or a no-ball makes the delivery illegal. For example, a no-ball scored as 2 with no
  /// wicket reports run 2, isWicket false and isLegalDelivery false.
  /// </summary>
  void NotifyInvoker()
  {
    BallResult result = default(BallResult);
    result.run = input.wicketType == WicketType.NONE? input.ballScore:0;
    result.isWicket = input.wicketType != WicketType.NONE;
    result.isWide = input.isWideBall;

    result.isNonstrikerOut = input.isNonstriker;
    if(result.isWide || input.isNoBall) {
      result.isLegalDelivery = false;
    }else {
      result.isLegalDelivery = true;
    }
    FirebaseManager.Controller().UpdateSuperStackDataFalse();
    controller.PhaseFourComplete(result);
  }

  /// <summary>
  /// Restores the pitch camera animator disabled in CommonOutReset and resets both stump sets.
  /// NotifyInvoker goes last so the parent gets control back with the scene already reset.
  /// </summary>
  void PresentationComplete()
  {
    batsman.resetAnim();
    ((Behaviour)cameraManager.pitchCameraAnimator).enabled = true;
    bowler.actAsBowler();
    bowler.ResetBowler();
    fielderManager.ResetFielders();
    stamps.ResetStamp();
    RunTimeData.instance.BowlerStampController.ResetStamp();
    NotifyInvoker();
  }

  void PlayOutAudio() {
  }
  void PlayFourAudio() {
    //Play audio related to boundry shot
    audioController.PlayMinigameSounds(MinigameSounds.FOUR_EFFECT);
    audioController.PlayMinigameSounds(MinigameSounds.BOUNDARY);
  }
  void PlaySixAudio() {
    //Play audio related to boundry shot
    audioController.PlayMinigameSounds(MinigameSounds.SIX_EFFECT);
    audioController.PlayMinigameSounds(MinigameSounds.BOUNDARY);

  }

  /// <summary>
  /// With angularSpeed 0 the camera holds still at the angle from fielderAngleCalculation, 2 units
  /// from the catcher.
  /// </summary>
  RotateAroundConfig BuildCatchConfig(Transform playerTransform)
  {
    RotateAroundConfig config = new RotateAroundConfig();
    config.playerTransform = playerTransform;
    config.radius = 2;
    config.angularSpeed = 0;
    config.initialAngle = fielderAngleCalculation(playerTransform);
    config.offset = new Vector3(0,2,0);
    config.positionOffset = new Vector3(0, 1.5f, 0);
    config.moveSpeed = 50.0f;
    return config;
  }
  /// <summary>
  /// Orbits at 20 while starting 90 degrees further round than BuildCatchConfig, on a wider radius
  /// and from higher up.
  /// </summary>
  RotateAroundConfig BuildCatchConfigRotation(Transform playerTransform)
  {
    RotateAroundConfig config = new RotateAroundConfig();
    config.playerTransform = playerTransform;
    config.radius = 3;
    config.angularSpeed = 20;
    config.initialAngle = fielderAngleCalculation(playerTransform) + 90;
    config.offset = new Vector3(0, 1.5f, 0);
    config.positionOffset = new Vector3(0, 4.5f, 0);
    config.moveSpeed = 50.0f;
    return config;
  }
  /// <summary>
  /// Vector3.Angle is unsigned, from 0 to 180. With a 30-degree gap, a fielder at positive z gets
  /// 60 and one at zero or negative z gets 120, so results range from -90 to 270.
  /// </summary>
  float fielderAngleCalculation(Transform transform){
    float angle = 0;
    float inBetAngle = Vector3.Angle(transform.forward, stamps.middleStamp.forward);
    if(transform.position.z > 0){
      angle = 90 - inBetAngle;
    }else{
      angle = 90 + inBetAngle;
    }
    return angle;
  }
  RotateAroundConfig BuildBowledConfig()
  {
    RotateAroundConfig config = new RotateAroundConfig();
    // Centred on the middle stump at a fixed angle of 75, since angularSpeed is 0.
    config.playerTransform = stamps.middleStamp;
    config.radius = 2;
    config.angularSpeed = 0.0f;
    config.initialAngle = 75;
    config.offset = new Vector3(0, 1.5f, 0);
    config.positionOffset = new Vector3(0, 3, 0);
    config.moveSpeed = 100.0f;
    return config;
  }
  RotateAroundConfig BuildWalkPavilionConfig(Transform batsmanTransform)
  {
    RotateAroundConfig config = new RotateAroundConfig();
    config.playerTransform = batsmanTransform;
    config.radius = 4.0f;
    // The negative angular speed orbits the walking batsman in the opposite direction to the other
    // configs, while yVelocity raises the camera.
    config.angularSpeed = -78;
    config.offset = new Vector3(0, 1.5f, 0);
    config.positionOffset = new Vector3(0, 3.0f, 0);
    config.yVelocity = 0.5f;
    config.moveSpeed = 10;
    return config;
  }
  RotateAroundConfig BuildWalkPavilionRotStopConfig()
  {
    RotateAroundConfig config = new RotateAroundConfig();
    // Follows the non-striker when the non-striker is the one out, otherwise the striker.
    config.playerTransform = input.isNonstriker?nonStrikerBatsman.transform:batsman.transform;
    config.radius = 5.0f;
    config.angularSpeed = 0;
    config.initialAngle = 180;
    config.offset = new Vector3(0, 1.5f, 0);
    config.positionOffset = new Vector3(0, 3.2f, 0);
    config.yVelocity = 0.5f;
    config.moveSpeed = 10;
    return config;
  }
  /// <summary>
  /// Each fielder needs an Animator component; one without it makes SetTrigger throw.
  /// </summary>
  void FielderActivity(){
    Animator animator;
    Fielder[] fielders = fielderManager.getAllFielders();
    foreach (Fielder fielder in fielders) {
      animator = fielder.GetComponent<Animator>();
      animator.SetTrigger("notOutB");
      fielder.StopCelebration();
    }
  }
}
