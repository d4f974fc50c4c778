/*
 * Handles one cricket ball's launch, path prediction and scoring. ApplyForce launches it, then
 * DecidePositionsDifferentHeight records three height crossings and samples both the flight
 * (sampleDataAir) and the ground roll past the predicted landing point (sampleData). While
 * updateBallPositionInfo is set, Update refreshes the landing point, the ground samples and the
 * height points' reach times each frame, and OptimumTargetPoint and OptimumTargetPointOnAir search
 * these samples for intercepts. Collisions mark the first bounce, apply swing and detect pad hits.
 * SetScore either ends the ball at once or totals up to three ricochet scores before a timed
 * death. ResetBall restores everything for the next delivery.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ball : MonoBehaviour {
    private Rigidbody rigidBody;
    private new TrailRenderer trailRenderer;
    private MeshRenderer meshRenderer;
    private Vector3 startPosition;
    private Quaternion startRotation;
    /// <summary>
    /// Radius of the playing field around the world origin, set to 25 in Awake. Points whose x-z
    /// distance from the origin exceeds it end the sampled paths, and a bounce beyond it does not
    /// count as dropped.
    /// </summary>
    private float fieldRadius;
    private float currentShotAngle;
    private bool isHit = false;
    /// <summary>
    /// True once the ball has touched something other than a Fielder inside fieldRadius; from then
    /// on CalculateTimeToLand returns 0.
    /// </summary>
    private bool dropped = false;
    private bool isStopped = false;
    public bool isDead = false;
    private bool isCritical = false;
    /// <summary>
    /// Latches the wide check so CheckForWideBall judges each delivery only once; only ResetBall
    /// clears it.
    /// </summary>
    private bool wideDecided = false;
    private Vector3 droppingPoint;
    private float onAirTime;
    private bool waitingToBeDead = false;
    private Vector3 throwDestination;
    private ZoneController timingIndicator;
    private ParticleSystem superBallParticle;
    private ParticleSystem superBallParticle2;
    private Transform parent;
    private int scoreThisBall;
    public PhysicMaterial normalBallBounce;
    public PhysicMaterial specialBallBounce;
    private SphereCollider sphereCollider;
    /// <summary>
    /// Public flag that makes IsBallChaseAble return false while set; ResetBall clears it.
    /// </summary>
    public bool isCollidedWithFielder;

    public bool HasCrossedBoundary {
        get { return hasCrossedBoundary; }
        set { hasCrossedBoundary = value; }
    }

    private List<GameObject> cubes = new List<GameObject>();

    /// <summary>
    /// One predicted point on the ball's path: where the ball will be, and how many seconds from
    /// the moment of sampling it takes to get there.
    /// </summary>
    public struct SampleData {
        public float time;
        public Vector3 position;
    }

    /// <summary>
    /// Filled in Awake with 210 and 100 default entries. GetFromSampleDataPool serves the first
    /// pool by index, GetFromSampleDataAirPool the second, and each appends a new entry when the
    /// index runs past the end.
    /// </summary>
    private List<SampleData> sampleDataPool = new List<SampleData>();
    private List<SampleData> sampleDataAirPool = new List<SampleData>();
    /// <summary>
    /// sampleData holds the predicted ground roll from the landing point and sampleDataAir the
    /// predicted flight. Both are cleared and refilled whenever the prediction is rebuilt, and both
    /// are ordered from nearest to farthest along the path, which the OptimumTargetPoint searches
    /// rely on.
    /// </summary>
    public List<SampleData> sampleData = new List<SampleData>();
    public List<SampleData> sampleDataAir = new List<SampleData>();

    /// <summary>
    /// Added to the z velocity once per delivery, on the first contact with the ZoneController
    /// object.
    /// </summary>
    public float ballSwing = 0f;
    private bool swingApplied = false;
    private bool delivered = false;

    // Ball Position Info
    public BallPositionInfo futurePosHigh;
    public BallPositionInfo futurePosMid;
    public BallPositionInfo futurePosLow;
    private bool updateBallPositionInfo = false;
    /// <summary>
    /// Horizontal launch velocity captured by DecidePositionsDifferentHeight; Update divides its
    /// magnitude by the current horizontal speed to get deaccelaration.
    /// </summary>
    private Vector3 startingVelocity = Vector3.zero;
    private float deaccelaration;
    public bool hitOnPad = false;

    //Ball trail
    public ParticleSystem ballTrailParticle;

    /// <summary>
    /// Per-ricochet scores that SetScore fills in hit order. lastRichochetScores keeps a copy that
    /// survives ResetRichochetScores, and RichochetScores exposes that copy.
    /// </summary>
    public int[] richochetScores = new int[3];
    int[] lastRichochetScores = new int[3];
    /// <summary>
    /// Lets only the first ricochet score start the countdown. StartCountingDownForRicochetScore
    /// clears it, and only the FirstHitSetScore setter sets it back; ResetBall leaves it alone.
    /// </summary>
    bool firstHitSetScore = true;
    private bool hasCrossedBoundary;

    public int richochetCount;
    public GameObject ballShadow;

    float lastDistance = 500;
    private IAudioController audioController;

    public bool FirstHitSetScore {
        get { return firstHitSetScore; }
        set { firstHitSetScore = value; }
    }

    public Rigidbody RigidBody { get { return rigidBody; } }
    public int ScoreThisBall { get { return scoreThisBall; } }

    public int[] RichochetScores { get { return lastRichochetScores; } }

    public float Deaccelaration{get{return deaccelaration;}}

    /// <summary>
    /// Captures the rest pose used by ResetBall and the components the ball needs. Child order is a
    /// precondition: child 0 must carry the shield MeshRenderer and children 1 and 2 the two
    /// particle systems, otherwise the later calls on these references throw.
    /// </summary>
    void Awake() {
        
        sphereCollider = GetComponent<SphereCollider>();
        rigidBody = GetComponent<Rigidbody>();
        trailRenderer = GetComponent<TrailRenderer>();
        startPosition = this.transform.position;
        startRotation = transform.rotation;
        // The distance from the origin to (25, 0) makes fieldRadius exactly 25.
        fieldRadius = Vector2.Distance(Vector3.zero, new Vector2(25, 0));
        parent = this.transform.parent;
       
        meshRenderer = transform.GetChild(0).GetComponent<MeshRenderer>();
        // The shield stays hidden until ShowBallShield(true) is called.
        meshRenderer.enabled = false;

        superBallParticle = transform.GetChild(1).GetComponent<ParticleSystem>();
        superBallParticle2 = transform.GetChild(2).GetComponent <ParticleSystem>();

        startingVelocity = Vector3.zero;

        CreateSampleDataPool();
    }
    /// <summary>
    /// Records the runs for this ball. In PVP with the opponent's super stack, or when the special
    /// shot is both pressed and available, up to three scores are stored in hit order.
    /// scoreThisBall then becomes their running sum, and death is deferred to RichoChetCountdown.
    /// Otherwise the score replaces scoreThisBall and the ball is dead at once. Example: calls with
    /// 2, 4 and 6 give 2, 6 and 12, and a fourth call is ignored until the count is reset.
    /// </summary>
    public void SetScore(int score) {
        if (GameController.Controller().IsPVP) {
            if (FirebaseManager.Controller().IsOpponentUseSuperStack()) {
                // richochetCount indexes the next free slot, so this guard keeps the write inside
                // the three-element array.
                if (richochetCount < 3) {
                    int scoreofchore = 0;
                        richochetScores[richochetCount] = score;
                        richochetCount++; //0 1 2

                        // Summing all three slots is correct because unused slots still hold 0,
                        // either from initialisation or from ResetRichochetScores.
                        for (int i = 0; i < 3; i++) {
                            scoreofchore += richochetScores[i];
                            lastRichochetScores[i] = richochetScores[i];
                            Debug.Log("lastRichochetScores " + i + ":" + lastRichochetScores[i]);
                        }

                        Debug.Log("current score: " + scoreofchore);
                    scoreThisBall = scoreofchore;
                    StartCountingDownForRicochetScore();
                }
            }
            else if (RunTimeData.instance.SpecialShotButtonPressed && GameController.Controller().IsSpecialShotAvailable) {
                if (richochetCount < 3) {
                    int scoreofchore = 0;
                    richochetScores[richochetCount] = score;
                    richochetCount++; //0 1 2

                    for (int i = 0; i < 3; i++) {
                        scoreofchore += richochetScores[i];
                        lastRichochetScores[i] = richochetScores[i];
                        Debug.Log("lastRichochetScores " + i + ":" + lastRichochetScores[i]);
                    }

                    Debug.Log("current score: " + scoreofchore);
                    scoreThisBall = scoreofchore;
                    StartCountingDownForRicochetScore();
                }
            }
            else {
                scoreThisBall = score;
                isDead = true;
            }
        }
        else if (RunTimeData.instance.SpecialShotButtonPressed && GameController.Controller().IsSpecialShotAvailable) {
            if (richochetCount < 3) {
                int scoreofchore = 0;
                richochetScores[richochetCount] = score;
                richochetCount++; //0 1 2

                for (int i = 0; i < 3; i++) {
                    scoreofchore += richochetScores[i];
                    lastRichochetScores[i] = richochetScores[i];
                }
                scoreThisBall = scoreofchore;
                StartCountingDownForRicochetScore();
            }
        }
        else {
            scoreThisBall = score;
            isDead = true;
        }


        
    }

    /// <summary>
    /// Only the first ricochet starts the countdown; later ones just update the running total that
    /// stays in place when the countdown ends.
    /// </summary>
    void StartCountingDownForRicochetScore() {
        if (firstHitSetScore) {
            StartCoroutine(RichoChetCountdown());
        }
        firstHitSetScore = false;
    }

    /// <summary>
    /// After Waitings.WAIT_FOUR the ball is marked dead and the special particle hidden. After a
    /// further Waitings.WAIT_ONE it is marked dead again and the ricochet slots and count are
    /// cleared, so SetScore can again accept up to three scores.
    /// </summary>
    IEnumerator RichoChetCountdown() {
        yield return Waitings.WAIT_FOUR;
        isDead = true;
        DisableSpecialParticle();
        yield return Waitings.WAIT_ONE;
        IsDead = true;
        ResetRichochetScores();
    }

    public void ResetRichochetScores() {
        richochetScores[0] = 0;
        richochetScores[1] = 0;
        richochetScores[2] = 0;
        richochetCount = 0;
    }
    /// <summary>
    /// Fills both pools with default entries ahead of path sampling; the getters append more if a
    /// path needs more than 210 or 100 points.
    /// </summary>
    void CreateSampleDataPool() {
        // Create 210 sample data pool
        for(int i=0; i<210; i++) {
            sampleDataPool.Add(new SampleData());
        }

        // Create 100 sample data pool for air
        for(int i=0; i<100; i++) {
            sampleDataAirPool.Add(new SampleData());
        }
    }

    /// <summary>
    /// Reads RunTimeData.instance, so it must exist before this Start runs. getCurrentTimingState
    /// and the pad-hit sound depend on these two references.
    /// </summary>
    void Start() {
        
        timingIndicator = RunTimeData.instance.ZoneController;
        audioController = AudioController.GetAudioController();
    }

    public BallTimingState getCurrentTimingState() {
        return timingIndicator.getCurrentTimingState(transform.position);
    }

    public void ShowBallShield(bool show) {
        meshRenderer.enabled = show;
    }

    /// <summary>
    /// Compares first, so the material colour is only written when it actually changes.
    /// </summary>
    public void SetBallShieldColor(Color color) {
        if(meshRenderer.material.color != color) {
            meshRenderer.material.color = color;
        }
    }

    public bool IsHit {
        get { return isHit; }
        set {isHit = value;}
    }

    public bool Delivered {
        get { return delivered; }
        set {delivered = value;}
    }

    public bool IsCritical {
        get { return isCritical; }
        set { isCritical = value; }
    }
    
    /// <summary>
    /// Keeps the shadow under the ball in x and at its own fixed height, and pushes it forward in z
    /// by the ball's height above it, so a higher ball casts a farther shadow. Example: with the
    /// shadow at y 0 and the ball at y 2 and z 3, the shadow goes to z 5.
    /// </summary>
    void FixedUpdate(){
        ballShadow.transform.position = new Vector3(transform.position.x, ballShadow.transform.position.y, transform.position.z + Mathf.Abs(ballShadow.transform.position.y - transform.position.y));
    }


    /// <summary>
    /// Launches the ball as one impulse. The shot angle is turned by 90 degrees and converted to
    /// radians. Its cosine and sine become x and z, rounded to three decimals with banker's
    /// rounding; altitude is the y component, and the whole vector is scaled by power. Example:
    /// angle 0 becomes 90 degrees, the cosine rounds from a tiny residue to 0 and the sine to 1, so
    /// the impulse is (0, altitude, 1) times power.
    /// </summary>
    public void ApplyForce(ShotPhaseInput shotData) {
        currentShotAngle = shotData.angle;
        // Zeroing the velocity first makes the result depend only on this shot, not on the
        // delivery's incoming speed.
        rigidBody.velocity = Vector3.zero;
        int outputAngle = AdjustAngleToField((int)shotData.angle);

        float radian = ConvertToRadiun(outputAngle);
        double x = System.Math.Cos(radian);
        double z = System.Math.Sin(radian);

        x = System.Math.Round(x, 3, System.MidpointRounding.ToEven);
        z = System.Math.Round(z, 3, System.MidpointRounding.ToEven);

        rigidBody.AddForce(new Vector3((float)x, shotData.altitude, (float)z) * shotData.power, ForceMode.Impulse);
        dropped = false;

        if (superBallParticle.gameObject.activeInHierarchy) {
            DisableSpecialParticle();
        }

        // An altitude of exactly 0 selects the flat prediction. Setting updateBallPositionInfo
        // afterwards makes Update keep refreshing the landing point and the reach times.
        DecidePositionsDifferentHeight(shotData.altitude == 0);
        updateBallPositionInfo = true;


        isDead = false;
        isHit = true;

        // The bounce material is chosen per shot from the special-shot flag, which ResetBall
        // clears for the next ball.
        if (RunTimeData.instance.SpecialShotButtonPressed) {
            sphereCollider.material = specialBallBounce;
        } else {
            sphereCollider.material = normalBallBounce;
        }
    }

    public float GetCurrentShotAngle() {
        return currentShotAngle;
    }

    public bool IsDead {
        set { isDead = value; }
        get { return isDead; }
    }

    /// <summary>
    /// deaccelaration is launch horizontal speed divided by current horizontal speed, so it grows
    /// as the ball slows: 20 at launch and 10 now gives 2. A current speed of 0 yields Infinity, or
    /// NaN if the launch speed was also 0.
    /// </summary>
    void Update() {
        if(isHit) {
            Vector3 currentVelocity = rigidBody.velocity;
            currentVelocity.y = 0;
            deaccelaration = startingVelocity.magnitude / currentVelocity.magnitude;
        }

        // Running DecideDroppingPoint each frame also rebuilds sampleData, so ground intercepts
        // follow the live velocity. sampleDataAir is rebuilt only by
        // DecidePositionsDifferentHeight.
        if(updateBallPositionInfo) {
            DecideDroppingPoint();
            UpdatePositionReachintTime();
        }

        CheckForWideBall();
    }

    /// <summary>
    /// Judges a wide once per delivery, while the ball is delivered but not hit, on the first frame
    /// its x lies between the batsman's x and the middle stump's x. On the batsman's lower-z side
    /// the ball is wide when it is at least 0.2 away in z; on the other side it must be at least
    /// 0.75 away. Example: with the batsman at z 0, a ball at z -0.3 is wide and a ball at z 0.5 is
    /// not.
    /// </summary>
    void CheckForWideBall() {
        if(delivered && !isHit) {
            Vector3 position = transform.position;
            if(position.x <= RunTimeData.instance.StampController.MiddleStampPosition.x && wideDecided == false) {
                position = transform.position;
                if(position.x >= RunTimeData.instance.Batsman.transform.position.x) {
                    position = transform.position;
                    if(position.z < RunTimeData.instance.Batsman.transform.position.z) {
                        position = RunTimeData.instance.Batsman.transform.position;
                        if(position.z - transform.position.z >= 0.2f) {
                            RunTimeData.instance.ZoneController.inWideZone = true;
                        } else {
                            RunTimeData.instance.ZoneController.inWideZone = false;
                        }
                    } else {
                        position = transform.position;
                        if(position.z - RunTimeData.instance.Batsman.transform.position.z >= 0.75f) {
                            RunTimeData.instance.ZoneController.inWideZone = true;
                        } else {
                            RunTimeData.instance.ZoneController.inWideZone = false;
                        }
                    }
                    wideDecided = true;
                }
            }
        }
    }

    /// <summary>
    /// Shows both predicted paths with small cubes that have no collider: air samples first, then
    /// ground samples in the same cube list. New cubes are created only when the list is too short;
    /// existing ones are moved.
    /// </summary>
    void DebugSampleData() {
        // Debug sample data air
        for(int i=0; i<sampleDataAir.Count; i++) {
            if(cubes.Count <= i) {
                GameObject g = GameObject.CreatePrimitive(PrimitiveType.Cube);
                g.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                Destroy(g.GetComponent<BoxCollider>());

                cubes.Add(g);
            }

            cubes[i].transform.position = sampleDataAir[i].position;
        }

        // Debug sample data
        for(int i=0; i<sampleData.Count; i++) {
            if(cubes.Count <= i + sampleDataAir.Count) {
                GameObject g = GameObject.CreatePrimitive(PrimitiveType.Cube);
                g.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                Destroy(g.GetComponent<BoxCollider>());

                cubes.Add(g);
            }

            cubes[i + sampleDataAir.Count].transform.position = sampleData[i].position;
        }
    }

    /// <summary>
    /// Each height point's timeToReach is recomputed from the ball's current position and speed, so
    /// it counts down as the ball approaches. A null point, as after ResetBall, is skipped.
    /// </summary>
    void UpdatePositionReachintTime() {
        if(futurePosLow != null) {
            futurePosLow.timeToReach = CalculateTimeToReachPoint(futurePosLow.position);
        }

        if(futurePosMid != null) {
            futurePosMid.timeToReach = CalculateTimeToReachPoint(futurePosMid.position);
        }

        if(futurePosHigh != null) {
            futurePosHigh.timeToReach = CalculateTimeToReachPoint(futurePosHigh.position);
        }
    }

    /// <summary>
    /// Estimates seconds as the Utility.GetDistance from the ball to the point (with the point's
    /// height set to 0) divided by the current speed, so it assumes constant speed. Example: 6
    /// units at speed 12 gives 0.5. A speed of 0 with a nonzero distance gives Infinity.
    /// </summary>
    float CalculateTimeToReachPoint(Vector3 position) {
        float speed = 0;
        speed = rigidBody.velocity.magnitude;
        
        Vector3 p1 = transform.position; p1.y = 0;
        Vector3 p2 = position; p2.y = 0;
        float distanceToTravel = Utility.GetDistance(transform.position, p2);
        // Calculate time to reach to that point
        if(speed > distanceToTravel) {
            return distanceToTravel / speed;
        }

        return distanceToTravel / speed;
    }

    /// <summary>
    /// Snapshots the horizontal launch velocity and asks Utility where the ball crosses heights
    /// 0.3, 0.8 and 1.1, using the flat or arced variant. It then rebuilds the flight samples,
    /// which also rebuilds the landing point and the ground samples.
    /// </summary>
    public void DecidePositionsDifferentHeight(bool flat=false) {
        startingVelocity = rigidBody.velocity;
        startingVelocity.y = 0;

        if(flat == false) {
            futurePosLow = Utility.GetBallPositionTimeAtHeight(0.3f, rigidBody);
            futurePosMid = Utility.GetBallPositionTimeAtHeight(0.8f, rigidBody);
            futurePosHigh = Utility.GetBallPositionTimeAtHeight(1.1f, rigidBody);
        } else {
            futurePosLow = Utility.GetFlatBallPositionTimeAtHeight(0.3f, rigidBody);
            futurePosMid = Utility.GetFlatBallPositionTimeAtHeight(0.8f, rigidBody);
            futurePosHigh = Utility.GetFlatBallPositionTimeAtHeight(1.1f, rigidBody);
        }

        if(flat) {
            CalculateFlatOnAirPositions();
        } else {
            CalculateOnAirPositions();
        }
    }

    /// <summary>
    /// Same sampling as CalculateOnAirPositions, but with the launch angle fixed at 0. The vertical
    /// velocity is therefore zero, and each sample sits 4.9 t squared below the current height,
    /// where t is horizontal distance over horizontal speed. Example: at 10 units per second, the
    /// sample 2 units out has t 0.2 and sits 0.196 below the start.
    /// </summary>
    void CalculateFlatOnAirPositions() {
        sampleDataAir.Clear();
        
        // Caculate dropping point
        DecideDroppingPoint();

        Vector3 velocity = rigidBody.velocity;
        velocity.y = 0;
        float distanceToGo = Utility.GetDistance(transform.position, droppingPoint);

        float angle = 0;
        float verticalVelocity = velocity.magnitude * Mathf.Sin(angle * Mathf.Deg2Rad);
        float horizontalVelocity = velocity.magnitude * Mathf.Cos(angle * Mathf.Deg2Rad);
        Vector2 direction = new Vector2(rigidBody.velocity.x, rigidBody.velocity.z).normalized;

        int count = 0;
        for(float i=0; i<distanceToGo - 0.1f; i+=0.2f) {
            Vector2 horizontalPosition = direction * i;

            float time = i / horizontalVelocity;
            float verticalPosition = verticalVelocity * time - 0.5f * 9.8f * (time * time);

            if(float.IsNaN(verticalPosition)) {
                continue;
            }

            Vector3 finalPosition = transform.position + new Vector3(horizontalPosition.x, verticalPosition, horizontalPosition.y);
            Vector3 temp = new Vector3(finalPosition.x, 0, finalPosition.z);

            if(Utility.GetDistance(temp, Vector3.zero) > fieldRadius) {
                break;
            } else {
                SampleData d = GetFromSampleDataPool(count);
                d.position = finalPosition;
                d.time = time;

                sampleDataAir.Add(d);
                count++;
            }
        }
    }


    /// <summary>
    /// Builds the flight path in 0.2 horizontal steps from the ball to just short of the landing
    /// point. For each step, t is step distance over horizontal speed, and vertical speed times t
    /// minus 4.9 t squared is added to the current height. Sampling stops at the first point
    /// outside fieldRadius. Example: a landing point 1.0 away gives steps 0, 0.2, 0.4, 0.6 and 0.8.
    /// </summary>
    void CalculateOnAirPositions() {
        sampleDataAir.Clear();
        Vector3 velocity = rigidBody.velocity;
        float angle = Utility.getAngleOfVectorFromGround(velocity);
        float verticalVelocity = velocity.magnitude * Mathf.Sin(angle * Mathf.Deg2Rad);
        float horizontalVelocity = velocity.magnitude * Mathf.Cos(angle * Mathf.Deg2Rad);
        Vector2 direction = new Vector2(rigidBody.velocity.x, rigidBody.velocity.z).normalized;

        // Caculate dropping point
        DecideDroppingPoint();

        float distanceToGo = Utility.GetDistance(transform.position, droppingPoint);

        int count = 0;
        for (float i=0; i<distanceToGo - 0.1f; i+=0.2f) {
            Vector2 horizontalPosition = direction * i;
        
            float time = i / horizontalVelocity;
            float verticalPosition = verticalVelocity * time - 0.5f * 9.8f * (time * time);
        
            // A step whose height comes out NaN is skipped instead of adding a NaN point; for
            // example, the first step at zero horizontal speed divides 0 by 0.
            if(float.IsNaN(verticalPosition)) {
                continue;
            }

            Vector3 finalPosition = transform.position + new Vector3(horizontalPosition.x, verticalPosition, horizontalPosition.y);
            Vector3 temp = new Vector3(finalPosition.x, 0, finalPosition.z);
        
            if(Utility.GetDistance(temp, Vector3.zero) > fieldRadius) {
                break;
            } else {
                SampleData d = GetFromSampleDataPool(count);
                d.position = finalPosition;
                d.time = time;
        
                sampleDataAir.Add(d);
                count++;
            }
        }
    }

    // Always decide future data before calling this function
    public void DecideDroppingPoint() {
        // Caculate time needed to hit the ground
        onAirTime = CalculateTimeToLand();
        // Determind the location where the will are going to land
        droppingPoint = WhereBallGoingToLand(onAirTime);

        // UpdatePositionSampleData reads droppingPoint and onAirTime set just above, so this order
        // must stay.
        UpdatePositionSampleData();
    }

    // Do not call this function directly. Call "DecidePositionsDifferentHeight(bool flat)" instead
    public void UpdatePositionSampleData() {
        // Lays out the ground roll from droppingPoint outward along the current horizontal
        // direction in 0.2 steps and stops at the first point outside fieldRadius. Each point's
        // time is onAirTime plus step distance over h. Example: with onAirTime 1.5 and h 10, the
        // point 3 units past the landing point gets time 1.8.
        sampleData.Clear();

        // X = vt cos th
        // z = vt sin th
        Vector3 velocity = rigidBody.velocity;
        float angle = Utility.getAngleOfVectorFromGround(velocity);
        velocity.y = 0;
        float h = velocity.magnitude * Mathf.Cos(angle * Mathf.Deg2Rad);

        int count = 0;
        Vector2 direction = new Vector2(rigidBody.velocity.x, rigidBody.velocity.z).normalized;
        for(float i=0; i<fieldRadius - 0.1f; i+=0.2f) {
            Vector2 horizontalPosition = direction * i;
            float time = i / h;

            Vector3 finalPosition = droppingPoint + new Vector3(horizontalPosition.x, 0, horizontalPosition.y);
            if(Utility.GetDistance(finalPosition, Vector3.zero) > fieldRadius) {
                break;
            }
            time += onAirTime;
            SampleData d = GetFromSampleDataPool(count);
            d.position = finalPosition; d.time = time;

            sampleData.Add(d);

            count++;
        }
    }

    /// <summary>
    /// Returns the pool entry at index, or appends and returns a new default entry when index is
    /// past the end, so any index from 0 upward works.
    /// </summary>
    SampleData GetFromSampleDataPool(int index) {
        if(index >= sampleDataPool.Count) {
            SampleData d = new SampleData();

            sampleDataPool.Add(d);
            return d;
        }

        return sampleDataPool[index];
    }

    SampleData GetFromSampleDataAirPool(int index) {
        if(index >= sampleDataAirPool.Count) {
            SampleData d = new SampleData();

            sampleDataAirPool.Add(d);
            return d;
        }

        return sampleDataAirPool[index];
    }

    // Output is in seconds
    float CalculateTimeToLand() {
        // Solves height(t) = 0 from the ball's current height and vertical speed under
        // Physics.gravity. Once the ball has dropped it reports 0.
        if(!Dropped) {
            // Calculate the distance
            float s = -transform.position.y;
            float u = GetCurrentVelocity().y;
            float a = Physics.gravity.y;

            // Calculate Time to land using formula s = ut + 0.5 * a * t^2
            float th = (float)Mathf.Sqrt(Mathf.Abs(u * u + 2 * a * s));
            float t1 = -(u + th) / a;

            return Mathf.Abs(t1);
        }

        return 0;
    }

    Vector3 WhereBallGoingToLand(float timeToLand) {
        Vector3 position = new Vector3();

        // use formula S = ut + 0.5 * a * t^2
        Vector3 velocity = GetCurrentVelocity();
        position = transform.position + velocity * timeToLand - (0 * Physics.gravity * timeToLand * timeToLand);
        // Flattened to y 0 so the landing point lies on the ground plane where
        // UpdatePositionSampleData lays out the roll.
        position.y = 0;

        return position;
    }

    /// <summary>
    /// Rotates the shot angle by 90 degrees and wraps it below 360: 300 becomes 30. C# keeps the
    /// sign of a negative remainder, so -100 becomes -10.
    /// </summary>
    int AdjustAngleToField(int angle) {
        return (angle + 90) % 360;
    }

    float ConvertToRadiun(int angle) {
        return (Mathf.PI * angle) / 180;
    }

    /// <summary>
    /// Puts the ball back under its original parent in its Awake pose and clears per-delivery
    /// flags. It also hides the trail and particles, drops the three height points and clears the
    /// special-shot flag in RunTimeData, which ApplyForce and SetScore read. The ricochet slots and
    /// firstHitSetScore are not touched here.
    /// </summary>
    public void ResetBall() {
        isCollidedWithFielder = false;
        transform.SetParent(parent);
        rigidBody.isKinematic = false;
        rigidBody.velocity = new Vector3(0, 0, 0);
        rigidBody.freezeRotation = false;
        transform.position = startPosition;
        transform.rotation = startRotation;
        dropped = false;
        IsHit = false;
        isStopped = false;
        trailRenderer.enabled = false;
        ballTrailParticle.gameObject.SetActive(false);
        ballSwing = 0;
        delivered = false;
        swingApplied = false;
        DisableSpecialParticle();
        DisableSuperBallParticle();
        updateBallPositionInfo = false;

        waitingToBeDead = false;
        isDead = false;
        hitOnPad = false;
        isCritical = false;
        wideDecided = false;


        startingVelocity = Vector3.zero;

        futurePosHigh = futurePosMid = futurePosLow = null;

        scoreThisBall = 0;
        HasCrossedBoundary = false;
        RunTimeData.instance.SpecialShotButtonPressed = false;
    }

    /// <summary>
    /// The first contact with anything other than a Fielder, while the ball's x-z position is
    /// inside fieldRadius, marks the first bounce. A contact outside the field leaves dropped
    /// false.
    /// </summary>
    private void OnCollisionEnter(Collision col) {
        if(col.gameObject.GetComponent<Fielder>() == null && dropped == false) {
            float dist = Vector2.Distance((Vector2)Vector3.zero, new Vector2(transform.position.x, transform.position.z));

            if(dist < fieldRadius) {
                dropped = true;
            }
        }

        // Swing is applied once per delivery, as a z velocity change on the first touch of the
        // ZoneController object.
        if (col.gameObject.GetComponent<ZoneController>() != null && swingApplied == false) {
            rigidBody.velocity += new Vector3(0, 0, ballSwing);
            swingApplied = true;
        }

        if(col.gameObject.GetComponent<BattingPad>()!=null) {
            hitOnPad = true;
            DisableSpecialParticle();
            audioController.PlayMinigameSounds(MinigameSounds.BATSMANPAD);
        }
    }

    public Vector3 GetCurrentVelocity() {
        return rigidBody.velocity;
    }

    public bool IsCrossedBoundary() {
        return hasCrossedBoundary;
    }

    /// <summary>
    /// Freezes the ball by making it kinematic and stops prediction updates; ResetBall or
    /// releasedFromPlayerHand makes it dynamic again.
    /// </summary>
    public void StopBall() {
        rigidBody.isKinematic = true;
        isStopped = true;
        trailRenderer.enabled = false;
        ballTrailParticle.gameObject.SetActive(false);
        updateBallPositionInfo = false;
    }

    public bool Dropped {
        set { dropped = value; }
        get { return dropped; }
    }

    public bool IsStopped {
        get { return isStopped; }
    }

    /// <summary>
    /// Re-attaches the ball to its original parent and hands it back to physics.
    /// </summary>
    public void releasedFromPlayerHand() {
        transform.SetParent(parent);
        rigidBody.isKinematic = false;
    }
    public bool isWideBall() {
        return false;
    }

    public void EnableTrailRenderer() {
        ballTrailParticle.gameObject.SetActive(true);
    }
    public void DisableTrailRenderer() {
        ballTrailParticle.gameObject.SetActive(false);
    }

    /// <summary>
    /// If any component is NaN, the whole vector is replaced by a fixed fallback velocity.
    /// </summary>
    public void SetVelecity(Vector3 velocity) {
        if(float.IsNaN(velocity.x) || float.IsNaN(velocity.y) || float.IsNaN(velocity.z)) {
            rigidBody.velocity = new Vector3(10, 2.2f, 0.1f);
        } else {
            rigidBody.velocity = velocity;
        }
    }

    /// <summary>
    /// Random.Range with int arguments excludes the upper bound, so the upward impulse is 4 to 7.
    /// </summary>
    public void ThrowUpwords() {
        rigidBody.AddForce(new Vector3(0, Random.Range(4, 8), 0), ForceMode.Impulse);
    }

    public void EnableSpecialParticle() {
        superBallParticle.gameObject.SetActive(true);
    }
    public void EnableSuperBallParticle() {
        superBallParticle2.gameObject.SetActive(true);
    }
    public bool IsSpecialBallActive() {
        return superBallParticle.gameObject.activeInHierarchy;
    }
    public void DisableSpecialParticle() {
        superBallParticle.gameObject.SetActive(false);
    }

    public void DisableSuperBallParticle() {
        superBallParticle2.gameObject.SetActive(false);
    }

    /// <summary>
    /// Stores the throw destination, flags the ball as waiting to be dead and resets lastDistance
    /// to 500.
    /// </summary>
    public void SetDeadAtPosition(Vector3 throwDestination) {
        waitingToBeDead = true;
        this.throwDestination = throwDestination;
        lastDistance = 500;
    }

    /// <summary>
    /// A ball can be chased until it stops, crosses the boundary or is flagged as collided with a
    /// fielder.
    /// </summary>
    public bool IsBallChaseAble() {
        if(IsStopped || IsCrossedBoundary() || isCollidedWithFielder) {
            return false;
        }
        return true;
    }

    public bool IsBallFieldAble() {
        if(IsDead || IsCrossedBoundary()) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Picks the first ground sample that a chaser at the given speed reaches no later than the
    /// ball, comparing straight-line distance over speed with the sample's time. If none qualifies,
    /// the loop ends on the last sample and that sample is returned; an empty path returns the
    /// chaser's own position. Example: a sample 5 away with time 1.0, at speed 6, gives about 0.83
    /// and is chosen.
    /// </summary>
    public Vector3 OptimumTargetPoint(Vector3 currentPosition, float speed) {
        if(sampleData.Count == 0) {
            return currentPosition;
        }
        int i = 0;
        for(int count = sampleData.Count, j = 0; j<count; j++) {
            i = j;
            float ttr = Vector3.Distance(currentPosition, sampleData[j].position) / speed;
            if(ttr <= sampleData[j].time) {
                break;
            }
        }

        if(i >= sampleData.Count) {
            return currentPosition;
        }

        return sampleData[i].position;
    }

    /// <summary>
    /// Same search over the flight samples, for meeting the ball in the air.
    /// </summary>
    public Vector3 OptimumTargetPointOnAir(Vector3 currentPosition, float speed) {
        if(sampleDataAir.Count == 0) {
            return currentPosition;
        }
        int i = 0;
        for(int count = sampleDataAir.Count, j = 0; j<count; j++) {
            i = j;
            float ttr = Vector3.Distance(currentPosition, sampleDataAir[j].position) / speed;
            if(ttr <= sampleDataAir[j].time) {
                break;
            }
        }

        if(i >= sampleDataAir.Count) {
            return currentPosition;
        }

        return sampleDataAir[i].position;
    }

    /// <summary>
    /// Both reach distances are larger before the first bounce than after it.
    /// </summary>
    public float GetIkReactDistance() {
        if(!dropped) {
            return 1.2f;
        }

        return 0.75f;
    }
    public float GetRadialDistance() {
        if(!dropped) {
            return 1f;
        }

        return 0.65f;
    }

    /// <summary>
    /// Turns on per-frame updates and rebuilds the prediction with the arced variant, because flat
    /// defaults to false.
    /// </summary>
    public void StartUpdatePositionInfo() {
        updateBallPositionInfo = true;
        DecidePositionsDifferentHeight();
    }

    public float GetAirTime() {
        return onAirTime;
    }

    public Vector3 GetDroppingPoint() {
        return droppingPoint;
    }
}
