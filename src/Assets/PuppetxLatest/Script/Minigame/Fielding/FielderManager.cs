/*
 * Positions a fixed number of fielders from a generated or chosen field setup and, for each
 * delivery, decides which of them chase the ball. ResetFielders must run before each ball: it
 * clears the static state shared on Fielder and moves every fielder to its slot. ActivateFielding
 * is a coroutine started with the shot angle. It widens an angular window until some fielder falls
 * inside it, sends those fielders after the ball, and either lets the bowler field or sends him to
 * his stamp. It then waits for the ball to go dead and stores the BallOutCome. Throw, appeal and
 * run-out state set during play is read back through the public accessors.
 */
using System.Collections;
using System.Collections.Generic;
using Minigame;
using UnityEngine;
using UnityEngine.UI;

public class FielderManager : MonoBehaviour, ICustomFSUser {
    /// <summary>
    /// Hashed once so OpenFS can trigger the setup panel's animator without a string lookup each
    /// time.
    /// </summary>
    private static readonly int visible      = Animator.StringToHash("visible");
    public FieldingConfig       fieldConfig;
    public BallOutCome          outcome;               //ball outcome of this ball
    public GameObject           fielderCollections;    //collection of all fielders
    public Button               customFsButton;        //fielding-setup open button
    public CustomFieldSetupController fsController;    //custom fielding setup controller
    public GameObject           fieldSetupObject;      //balance pass field-setup controller
    public Minimap              miniMap;               //minimap controller
    /// <summary>
    /// Sizes the fielders array in Awake, and is also the number of positions ResetFielders and
    /// FieldSetUpReset read from the setup, so a setup must supply at least this many.
    /// </summary>
    public int                  numberOfFielders;      //4(powerplay)/6(non-powerplay)

    /// <summary>
    /// Filled in Awake from the children of fielderCollections, skipping child 0; the indexes held
    /// in fielderInRange and closeFielders point into this array.
    /// </summary>
    private Fielder[]                fielders;
    private Fielder                  bowlerAsFielder;
    private Ball                     ballController;        //ball controller object
    private Animator                 fsControllerAnimator; //reference to field setup animator
    /// <summary>
    /// Rebuilt by every ActivateFielding call and still read afterwards by GetPossibleFieldingPoint
    /// and GetNearestFielderToGuard.
    /// </summary>
    private List<int>                fielderInRange    = new List<int>();            //select fielders in range
    private List<int>                closeFielders     = new List<int>();            //fielder quick to react
    /// <summary>
    /// This default is overwritten by Initiate, which DummyInitiate already calls in Awake.
    /// </summary>
    private float                    fielderRunningSpeed = 8.8f;
    private IFieldSetup              fieldSetupKK;          //balance pass fielding setup
    private FieldingBalancing        fieldingBalance;       //fielding settings controller
    private FieldSetupOutput         fielderPoss;           //fielder positions
    private ConfigFielderManager     config;
    private StampController          targetStamp;           //Target Stamp to throw
    /// <summary>
    /// Shot angle of the latest delivery, fed into the next generated setup; Awake sets it to 45
    /// before any shot.
    /// </summary>
    private int                      lastShotAngle;         //for kk Improviment
    private float                    distanceatAppeal;      //distance from stamp to nearest batsman
    private bool                     isNonstrikerRunout;    //appeal a non-striker run-out
    private bool                     ballThrownToKeeperEnd; //is ball thrown to keeper end?
    /// <summary>
    /// Set by the SetBallMissed coroutine once a throw's estimated travel time has passed; cleared
    /// by each new throw and by ResetFielders.
    /// </summary>
    private bool                     ballMissedTheStamp;    //has ball missed the stamp after thrown with target
    private bool                     appealingOut;          //is batsman appealed for wicket
    public float FielderRunningSpeed {
        get => fielderRunningSpeed;
        set => fielderRunningSpeed = value;
    }

    public float DistanceAtAppeal => distanceatAppeal;
    public bool  IsNonstrikerRunout => isNonstrikerRunout;

    public bool AppealingOut {
        get => appealingOut;
        set => appealingOut = value;
    }

    #region Interface functions

    /// <summary>
    /// Wires up the setup UI and collects fielders, then applies a default config through
    /// DummyInitiate so fieldConfig and config exist before Start calls ResetFielders.
    /// </summary>
    private void Awake() {
        fieldingBalance = new FieldingBalancing();
        fieldSetupKK    = fieldSetupObject.GetComponent<IFieldSetup>();
        lastShotAngle   = 45;
        customFsButton.onClick.AddListener(() => {
            OpenFS();
        });
        fsControllerAnimator = fsController.GetComponent<Animator>();
        //InitFielders
        fielders = new Fielder[numberOfFielders];
        // Starts at child 1, so child 0 is never a fielder. With 7 children and numberOfFielders
        // 4, children 1-4 fill slots 0-3 and children 5-6 are deactivated.
        for (int i = 1; i < fielderCollections.transform.childCount; i++) {
            if (i - 1 < numberOfFielders) {
                fielders[i - 1] =  fielderCollections.transform.GetChild(i).GetComponent<Fielder>();
            } else {
                fielderCollections.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        DummyInitiate();
    }

    // Start is called before the first frame update
    private void Start() {
        // Runs after Awake, so config from DummyInitiate or an earlier Initiate is already set
        // when ResetFielders reads config.isPowerPlay.
        ballController = RunTimeData.instance.Ball;
        ResetFielders();
        bowlerAsFielder = RunTimeData.instance.Bowler.GetComponent<Fielder>(); //assigning bowler as one of fielder
    }

    public Fielder[] getAllFielders() {
        return fielders;
    }

    #endregion

    #region FielderManager functions

    /// <summary>
    /// Replaces the config and takes the running speed from it; fielders only receive the new
    /// fieldConfig on the next ResetFielders or ApplyFieldSetup.
    /// </summary>
    public void Initiate(ConfigFielderManager config) {
        this.config    = config;
        fieldConfig    = config.fieldConfig;
        fielderRunningSpeed = fieldConfig.runningSpeed;
    }

    public void ResetFielders() {
        // Stops pending coroutines on this component, including a SetBallMissed timer or bowler
        // run from the last ball, so they cannot act on the new one.
        StopAllCoroutines();
        // These Fielder statics are shared by all fielders, so they are cleared once per ball
        // here; minChaseTime starts very large so any real chase time is lower.
        Fielder.fielderInAction = null;
        Fielder.catchMissed     = false;
        Fielder.minChaseTime    = 50000;
        Fielder.minChaseFielder = null;
        Fielder.forceMiss       = false;
        ballThrownToKeeperEnd   = false;
        isNonstrikerRunout      = false;
        appealingOut            = false;
        // With no bowler-chosen fielding the setup is generated from the powerplay flag and the
        // last shot angle; otherwise the chosen type and index select a stored layout and its gap
        // regions are recomputed.
        BowlerFielding fieldSetup = RunTimeData.instance.GetBowlerFielding();
        if (fieldSetup == null) {
            if (config.isPowerPlay) {
                // Powerplay setups are requested with isPacer true, the others with isPacer false;
                // neither is aggressive.
                FieldSetupInput setup = new FieldSetupInput {
                    isPowerPlay  = true,
                    isAggressive = false,
                    shotAngles   = lastShotAngle,
                    isPacer      = true
                };
                fielderPoss = fieldSetupKK.GetFieldSetup(setup);
            } else {
                FieldSetupInput setup = new FieldSetupInput {
                    isPowerPlay  = false,
                    isAggressive = false,
                    shotAngles   = lastShotAngle,
                    isPacer      = false
                };
                fielderPoss = fieldSetupKK.GetFieldSetup(setup);
            }
        } else {
            Vector2[] newFP;
            // Any type other than Aggressive or Defensive falls through to the normal layouts.
            if (fieldSetup.type == BowlerFielding.Aggressive) {
                newFP                 = fieldSetupKK.GetAggresiveSetup(fieldSetup.index);
            } else if (fieldSetup.type == BowlerFielding.Defensive) {
                newFP = fieldSetupKK.GetDefensiveSetup(fieldSetup.index);
            } else {
                newFP = fieldSetupKK.GetNormalSetup(fieldSetup.index);
            }

            fielderPoss.fielderPositions = newFP;
            fielderPoss.gapRegions       = fieldSetupKK.FindingGapRegions(newFP);
        }
        Vector2[] fp = fielderPoss.fielderPositions;
        for (int i = 0; i < fielders.Length; i++) {
            // Setup coordinates lie on the ground plane: Vector2 x maps to world x and Vector2 y
            // to world z, at a fixed height of 0.34. A position (12, -30) puts the fielder at (12,
            // 0.34, -30).
            Vector3 fieldPos = new Vector3(fp[i].x, 0.34f, fp[i].y);
            fielders[i].InitiateAtPosition(fieldPos, fieldConfig);
        }
        distanceatAppeal = 0;
        targetStamp      = null;
        ballMissedTheStamp = false;
    }

    /// <summary>
    /// Coroutine: callers run it with StartCoroutine and can read outcome once it has finished.
    /// </summary>
    public IEnumerator ActivateFielding(float shotAngle) {
        lastShotAngle = (int)shotAngle;
        int startAngle = 45;
        //finding fielder in range
        fielderInRange.Clear();
        closeFielders.Clear();
        FieldingRange range;
        // The window starts at 45 degrees either side of the shot and grows by 15 each pass until
        // at least one fielder is inside. A shot at 100 first checks 55 to 145, then 40 to 160.
        do {
            range = CalculateFieldingRange(shotAngle, startAngle);
            fielderInRange = GetFieldersInRange(range);
            startAngle += 15;
        } while (fielderInRange.Count == 0); //safety if ball lands directly at fielder

        bool spilFieldingActive = IsSlipFieldingActivated(shotAngle); //ball theta lies between 240deg-300deg
        // Above 13 units per second, close fielders are not activated directly; they go through
        // CloseFielderFieldingDecision so only one of them attempts the ball.
        bool ballMovingFast = IsBallSpeedIsHigh();
        // Uses the final widened window, so the bowler faces the same range test as the fielders.
        bool bowlerFielding = ActivateBowlerAsFielder(range);
        //Activating Fielding by Fielders
        for (int j = 0; j < fielderInRange.Count; j++) {
            if (ballMovingFast && fielders[fielderInRange[j]].IsCloseFielder()) {
                closeFielders.Add(fielderInRange[j]);
            } else {
                fielders[fielderInRange[j]].ActivateFielding();
            }
        }
        //close  fielders adjustments
        if (Fielder.forceMiss == false && closeFielders.Count > 0) {
            // wkFielding is passed false, so the angle-based branch picks which close fielder
            // attempts the ball.
            CloseFielderFieldingDecision(ballMovingFast, false);
        }
        //guarding decision
        if (bowlerFielding) { //if bowler is fielding
            //Getting nearest Fielders to the stamp
            Fielder f3 = GetNearestFielderToGuard(RunTimeData.instance.BowlerStampController.MiddleStampPosition);
        }
        //other fielders activity
        OtherFieldersActivity(fielderInRange);

        //Evaluation is done when ball is not fieldable and either it stops or dead
        while (ballController.IsBallFieldAble()) {
            //has they missed the guarding stamp(assuming Target Stamps is Stack correctly)
            if (ballController.IsStopped == false && RunTimeData.instance.StampController.StampBroken)
                break;
            // Checked once per frame; the loop exits early when the ball is still moving and the
            // keeper-end stamp is already broken.
            yield return Waitings.END_OF_FRAME;
        }
        //wait till ball stops or go dead
        while (RunTimeData.instance.Ball.IsDead == false) {
            yield return Waitings.END_OF_FRAME;
        }
        // outcome is assigned only here, after the ball is dead.
        outcome = GetBallOutCome();
    }

    public void ReadyFielders() {
        for (int i = 0; i < fielders.Length; i++)
            fielders[i].ReadyFielding();
    }

    /// <summary>
    /// Sets appealingOut and makes the bowler and every fielder appeal.
    /// </summary>
    public void ApealForWicket() {
        bowlerAsFielder.ApealForWicket();
        appealingOut = true;
        for (int i = 0; i < fielders.Length; i++)
            fielders[i].ApealForWicket();
    }

    /// <summary>
    /// Returns the position of the fielder, not the interception point, whose optimum target point
    /// at fielderRunningSpeed lies nearest the ball's current position. The bowler is compared last
    /// and wins only if strictly nearer. Returns Vector3.zero when fielderInRange is empty and the
    /// bowler's point is 4000 or more away.
    /// </summary>
    public Vector3 GetPossibleFieldingPoint() {
        float dist = 4000;
        Vector3 point    = ballController.transform.position;
        Vector3 bestLoc = Vector3.zero;
        for (int i = 0; i < fielderInRange.Count; i++) {
            Vector3 bp       = ballController.OptimumTargetPoint(fielders[fielderInRange[i]].transform.position, fielderRunningSpeed);
            float   distance = Utility.GetDistance(bp, point);
            if (distance < dist) {
                dist    = distance;
                bestLoc = fielders[fielderInRange[i]].transform.position;
            }
        }
        Vector3 potentialFieldingPoint = ballController.OptimumTargetPoint(bowlerAsFielder.transform.position, fielderRunningSpeed);
        float   distanceForBowler      = Utility.GetDistance(potentialFieldingPoint, point);
        if (distanceForBowler < dist) bestLoc = bowlerAsFielder.transform.position;
        return bestLoc;
    }

    /// <summary>
    /// Records the throw target; a throw to StampController marks the keeper end, and that flag
    /// stays set until ResetFielders.
    /// </summary>
    public void BallThrownToPosition(StampController targetStamp, Vector3 ballForce) {
        if (targetStamp == RunTimeData.instance.StampController)
            ballThrownToKeeperEnd = true;
        ballMissedTheStamp = false;
        this.targetStamp   = targetStamp;
        // Vertical force is dropped so the estimate uses ground speed only. A throw over 20 units
        // with horizontal force 25 takes 0.8 s; with the 0.5 s grace, the ball counts as having
        // missed the stamp after 1.3 s.
        ballForce.y        = 0;
        //time for the ball to reach the stamp plus some grace time
        float travelTime = Utility.GetDistance(ballController.transform.position, targetStamp.MiddleStampPosition) / ballForce.magnitude;
        travelTime += 0.5f;
        StartCoroutine(SetBallMissed(travelTime));
    }

    /// <summary>
    /// Takes the batsman nearest a stamp at the moment of appeal and also sets appealingOut.
    /// </summary>
    public void SetDistanceAtAppeal(NearestBatsman nearestBatsman) {
        distanceatAppeal   = nearestBatsman.distanceFromStamp;
        isNonstrikerRunout = nearestBatsman.isNonstriker;
        appealingOut       = true;
    }

    public bool BallMissedTheStampAfterThrow() {
        return ballMissedTheStamp;
    }

    /// <summary>
    /// True when no throw has been made this ball, or when the throw went to guardingStamp.
    /// </summary>
    public bool BallThrownToStamp(StampController guardingStamp) {
        return targetStamp == null || (targetStamp != null && targetStamp == guardingStamp);
    }

    public Vector2 GetGapRegion() {
        return fielderPoss.gapRegions[0];
    }

    /// <summary>
    /// Rebuilds fielderPoss from the given positions, recomputes gaps, moves the fielders and
    /// refreshes the minimap; unlike ResetFielders, it leaves Fielder statics and throw flags
    /// untouched.
    /// </summary>
    public void ApplyFieldSetup(Vector2[] fielderPositions) {
        fielderPoss                  = new FieldSetupOutput();
        fielderPoss.fielderPositions = fielderPositions;
        fielderPoss.gapRegions       = fieldSetupKK.FindingGapRegions(fielderPositions);
        FieldSetUpReset();
        miniMap.ShowFieldSetup();
    }

    public bool IsBallThrownToKeeperEnd() {
        return ballThrownToKeeperEnd;
    }

    public void EaseFielders() {
        for (int i = 0; i < fielders.Length; i++)
            fielders[i].LookIdlyAtBall();
    }

    #endregion

    #region Helper functions
    //initiating in awake, so done else where otherwise may get error
    private void DummyInitiate() {
        // Running speed comes from fieldingBalance's config for the argument 10f; the setup flags
        // stay off until a later Initiate call replaces this config.
        ConfigFielderManager config = new ConfigFielderManager {
            fieldConfig               = fieldingBalance.GetFieldingConfig(10f),
            isPowerPlay               = false,
            getNewSetup               = false,
            isFieldSelectionAvailable = false
        };
        Initiate(config);
    }

    //reset of only field setup
    private void FieldSetUpReset() {
        Vector2[] fp = fielderPoss.fielderPositions;
        for (int i = 0; i < fielders.Length; i++) {
            Vector3 fieldPos = new Vector3(fp[i].x, 0.34f, fp[i].y);
            fielders[i].InitiateAtPosition(fieldPos, fieldConfig);
        }
        distanceatAppeal = 0;
    }

    /// <summary>
    /// When both flags are true every close fielder waits. Otherwise the fielder whose direction
    /// from the ball is nearest in angle to the ball's ground velocity fields, and the rest wait.
    /// With velocity (10, 0), a fielder offset (5, 1) is about 11 degrees off and beats one at (0,
    /// 5), which is 90 degrees off.
    /// </summary>
    private void CloseFielderFieldingDecision(bool ballMovingFast, bool wkFielding) {
        int closeFielderCount = closeFielders.Count;
        if (ballMovingFast && wkFielding == true) {
            for (int i = 0; i < closeFielderCount; i++)
                fielders[closeFielders[i]].ActivateSlipWait();
        } else {
            //calculating angle between ball velocity and ball and fielder
            float   angle     = 360;
            // Vector2.Angle never exceeds 180, so the first close fielder always replaces the 360
            // start and this index does not stay -1 while closeFielders is non-empty.
            int     fielderPos = -1;
            Vector2 ballDir   = new Vector2(ballController.GetCurrentVelocity().x, ballController.GetCurrentVelocity().z);
            Vector3 v3 = Vector3.zero;
            Vector2 v2 = Vector2.zero;
            for (int i = 0; i < closeFielderCount; i++) {
                v3     = fielders[closeFielders[i]].transform.position - ballController.transform.position;
                v2.x   = v3.x;
                v2.y   = v3.z;
                float currAngle = Vector2.Angle(v2, ballDir);
                if (currAngle < angle) {
                    angle      = currAngle;
                    fielderPos = i;
                }
            }
            for (int i = 0; i < closeFielderCount; i++) {
                if (fielderPos == i)
                    fielders[closeFielders[i]].ActivateSlipFielding();
                else
                    fielders[closeFielders[i]].ActivateSlipWait();
            }
        }
    }

    /// <summary>
    /// True for shot angles strictly between 240 and 300 degrees.
    /// </summary>
    private bool IsSlipFieldingActivated(float shotAngle) {
        return shotAngle > 240 && shotAngle < 300;
    }

    private bool IsBallSpeedIsHigh() {
        return ballController.GetCurrentVelocity().magnitude > 13f;
    }

    //Find the nearest Fielder to a stamp from the fielder out of function's call
    private Fielder GetNearestFielderToGuard(Vector3 stampPos) {
        // Skips fielders already in range, so the result is one that is not chasing the ball;
        // returns null when none is left to choose.
        float  distance = 5000;
        Fielder currFielder = null;
        for (int i = 0; i < fielders.Length; i++) {
            if (fielderInRange.Contains(i)) continue;
            float fieldDist = Utility.GetDistance(fielders[i].transform.position, stampPos);
            if (fieldDist < distance) {
                distance    = fieldDist;
                currFielder = fielders[i];
            }
        }
        return currFielder;
    }

    private void OtherFieldersActivity(List<int> fielderInRange) {
        for (int i = 0; i < fielders.Length; i++) {
            if (!fielderInRange.Contains(i))
                fielders[i].LookIdlyAtBall();
        }
    }

    private float GetDistanceFromStamp(Fielder fielder) {
        return Utility.GetDistance(RunTimeData.instance.StampController.MiddleStampPosition, fielder.transform.position);
    }

    /// <summary>
    /// Wraps both ends into 0 to 360. A shot at 330 with deviation 45 gives min 285 and max 15, so
    /// max can be below min; a shot at 20 gives min 335.
    /// </summary>
    private FieldingRange CalculateFieldingRange(float shotAngle, int deviation) {
        FieldingRange fieldRange = new FieldingRange();
        fieldRange.minAngle = shotAngle - deviation;        //min
        fieldRange.maxAngle = (shotAngle + deviation) % 360; //max
        if (fieldRange.minAngle < 0) {
            fieldRange.minAngle = 360 + fieldRange.minAngle;
        }
        return fieldRange;
    }

    private List<int> GetFieldersInRange(FieldingRange range) {
        List<int> fieldersInRange = new List<int>();
        for (int i = 0; i < fielders.Length; i++) {
            if (fielders[i].IsWithinRange(range)) {
                fieldersInRange.Add(i);
            }
        }
        return fieldersInRange;
    }

    /// <summary>
    /// Re-initiates the bowler at his current spot so he takes the current fieldConfig, then he
    /// either fields inside the window or runs to the bowler's stamp. The run is a coroutine on
    /// this component, so StopAllCoroutines in ResetFielders also stops it.
    /// </summary>
    private bool ActivateBowlerAsFielder(FieldingRange range) {
        bowlerAsFielder.InitiateAtPosition(bowlerAsFielder.transform.position, fieldConfig);
        if (bowlerAsFielder.IsWithinRange(range)) {
            bowlerAsFielder.ActivateFielding();
            return true;
        }
        StartCoroutine(bowlerAsFielder.RunToStampRoutine(RunTimeData.instance.BowlerStampController));
        return false;
    }
    //get current ball outcome
    private BallOutCome GetBallOutCome() {
        // -3 replaces the ball's score under the same condition that ends the fieldable loop
        // early: ball still moving and keeper-end stamp broken.
        int scoreThisball = 0;
        scoreThisball = RunTimeData.instance.Ball.ScoreThisBall;
        if (ballController.IsStopped == false && RunTimeData.instance.StampController.StampBroken)
            scoreThisball = -3;
        return new BallOutCome(scoreThisball);
    }
    //coroutine to set ballMissedTheStamp to true
    private IEnumerator SetBallMissed(float waitTime) {
        yield return new WaitForSeconds(waitTime);
        ballMissedTheStamp = true;
    }

    /// <summary>
    /// Shows the panel through its animator, then enables selection half a second later through
    /// name-based Invoke, so renaming TryNewFS breaks this call.
    /// </summary>
    private void OpenFS() {
        fsControllerAnimator.SetTrigger(visible);
        Invoke("TryNewFS", 0.5F);
    }
    private void TryNewFS() {
        fsController.EnableFieldSetupSelection(this);
    }
    #endregion
}
