/*
 * Drives one cricket fielder: it places them at a field spot, chases the ball along a NavMeshAgent
 * path, and attempts catches, dives, ground stops and stumpings. Each behaviour is a coroutine
 * that ends by starting the next one. BallChaseRoutine is the hub: each frame MoveToNextPosition
 * picks a target from the ball's predicted samples, then ordered tests decide whether to keep
 * running, wait, or commit to a catch or stop. Fielders coordinate only through static fields:
 * fielderInAction marks the single fielder who has claimed the ball, catchMissed lets waiting
 * fielders resume after that claimer fails, and forceMiss gates every success roll.
 * InitiateAtPosition must run after Awake and before any routine, because the routines read
 * fieldConfig and angleFromBatsman.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class Fielder : MonoBehaviour
{
    private const float IK_REACT_DISTANCE   = 1.00f; // The IK will take effect if ball is in this distance
    /// <summary>
    /// Used two ways: StandingCatch stops closing in once the ball is nearer than this, and
    /// GoingForCatch adds it as the extra reach a jump gives.
    /// </summary>
    private const float JUMP_CATCH_DISTANCE = 0.2f ;
    /// <summary>
    /// Besides its use as a distance in StampingRoutine and DiveFielding, MoveToNextPosition
    /// compares a travel time in seconds against this same 0.1 value.
    /// </summary>
    private const float BALL_STOP_DISTANCE  = 0.1f ; // If the distance becomes lesser than this the ball is about to stop
    
    /// <summary>
    /// Animator parameter names are hashed once into static ints, so the per-frame SetTrigger and
    /// SetFloat calls pass ints instead of strings.
    /// </summary>
    private static readonly int animVelocity       = Animator.StringToHash("velocity");
    private static readonly int animApeal          = Animator.StringToHash("apeal");
    private static readonly int animReadyWalk      = Animator.StringToHash("readyWalk");
    private static readonly int animReady          = Animator.StringToHash("ready");
    private static readonly int animStandStill     = Animator.StringToHash("standStill");
    private static readonly int animRandomValue    = Animator.StringToHash("randomValue");
    private static readonly int animCelebrateCatch = Animator.StringToHash("celebrateCatch");
    private static readonly int animRunTree        = Animator.StringToHash("runTree");
    private static readonly int animStamping       = Animator.StringToHash("stamping");
    private static readonly int animIdleType       = Animator.StringToHash("idleType");
    private static readonly int animTeamCeleb      = Animator.StringToHash("teamCeleb");
    private static readonly int animJump           = Animator.StringToHash("jump");
    private static readonly int animThrow          = Animator.StringToHash("throw");
    private static readonly int animWalk           = Animator.StringToHash("walk");
    private static readonly int animGroundField    = Animator.StringToHash("ground_field");
    private static readonly int animAfterGrab      = Animator.StringToHash("afterGrab");
    private static readonly int animJumpHopeless   = Animator.StringToHash("jumpHopeless");
    private static readonly int animJumpHopelessLeft   = Animator.StringToHash("jumpHopelessLeft");
    private static readonly int animJumpHopelessRight = Animator.StringToHash("jumpHopelessRight");
    
    /// <summary>
    /// Floats read by the slip-catch animation: the signed sideways offset and the height of the
    /// catch point, both written in SlipCatchRoutine.
    /// </summary>
    private static readonly int floatSlipXDiff     = Animator.StringToHash("slipXDiff");
    private static readonly int floatSlipPointHeight = Animator.StringToHash("slipPointHeight");
    private static readonly int animSlipCatch       = Animator.StringToHash("slipCatch");
    private static readonly int animBeforePlay0        = Animator.StringToHash("beforePlay0");
    private static readonly int animBeforePlay1        = Animator.StringToHash("beforePlay1");
    private static readonly int animBeforePlay2        = Animator.StringToHash("beforePlay2");
    private static readonly int standCatch           = Animator.StringToHash("standCatch");
    private static readonly int notOutB           = Animator.StringToHash("notOutB");


    /// <summary>
    /// A fielder claims the ball by writing itself here together with IamTheMan; any other fielder
    /// that sees a different non-null value takes the SomeoneIsFielding branch and waits.
    /// </summary>
    public static Fielder     fielderInAction = null; // Static inorder to have only one object for all fielder
    /// <summary>
    /// Written by MoveToNextPosition: the smallest current time-to-target across all fielders and
    /// its owner. The owner rewrites the time every frame, even when it grows.
    /// </summary>
    public static float       minChaseTime;
    public static Fielder     minChaseFielder;
    /// <summary>
    /// Set when a claiming fielder fails or lets go. Fielders in WaitForOtherFielderToField read it
    /// through FielderMissFielded and resume chasing.
    /// </summary>
    public static bool        catchMissed = false;
    /// <summary>
    /// Every Awake sets this to true. While it stays true, every success roll in this class is
    /// false, and BallChaseRoutine skips its diving-catch, standing-catch, dive and ground-field
    /// branches.
    /// </summary>
    public static bool        forceMiss = true;

    /// <summary>
    /// Speed passed to Utility.GetBallVelocityToThrow when computing the return throw.
    /// </summary>
    private float       throwSpeed = 12f;
    
    private Ball        ball;
    private Striker     batsman;
    private Vector3     batsmanPosition;
    private Animator    animator;
    private NavMeshAgent agent;
    private FielderManager fielderManager;

    /// <summary>
    /// Newest chase time first, capped at five entries by the Update…MinChaseTime methods; ground
    /// and air times are kept apart.
    /// </summary>
    private List<float> lastChaseTimesGround = new List<float>();
    private List<float> lastChaseTimesCatch = new List<float>();

    private Minigame.FieldingConfig fieldConfig;
    /// <summary>
    /// Set and cleared together with fielderInAction in the chase and catch routines; ResetFielder
    /// and InitiateAtPosition clear only this flag.
    /// </summary>
    public bool IamTheMan = false;

    public bool debug       = false;
    /// <summary>
    /// goingForCatch means some predicted air point is reachable. Once set by
    /// GetSuitableCatchingPosition, it stays true until BallChaseRoutine,
    /// WaitForOtherFielderToField, WaitingForStandingCatch, ProcessCatchMiss or ResetFielder clears
    /// it.
    /// </summary>
    private bool goingForCatch = false;
    /// <summary>
    /// True only when GoingForCatch found the point reachable on foot without a jump.
    /// </summary>
    private bool normalCatchPossible = false;

    public Transform rightHand;
    /// <summary>
    /// Last chosen catch point. GetSuitableCatchingPosition returns it again on later frames while
    /// goingForCatch stays true, even if no new point qualified.
    /// </summary>
    private Vector3 catchPosition;
    /// <summary>
    /// Field angle in degrees, 0 to 360, measured from +z at the world origin; set once in
    /// InitiateAtPosition.
    /// </summary>
    private float angleFromBatsman;
    private GameObject debugObj;


    void Awake()
    {
        animator    = GetComponent<Animator>();
        agent       = GetComponent<NavMeshAgent>();
        // Each fielder's Awake resets the shared flag, so it is true after any fielder loads.
        forceMiss   = true;
    }


    // Use this for initialization
    void Start()
    {
        batsman         = RunTimeData.instance.Batsman;
        ball            = RunTimeData.instance.Ball;
        // Fixed reference point used for facing at setup, ReadyFielding, IsSlipFielder and
        // IsCloseFielder; it does not follow the batsman object.
        batsmanPosition = new Vector3(5,0,-0.5f);
        fielderManager = RunTimeData.instance.FielderManager;
    }

    public void InitiateAtPosition(Vector3 assignedPosition, Minigame.FieldingConfig fieldConfig)
    {
        this.fieldConfig = fieldConfig;
        animator.SetFloat(animVelocity, 0);
        // Positions are flattened to the ground before placing, so the angle below is a horizontal
        // angle.
        assignedPosition.y      = 0;
        transform.position      = assignedPosition;
        transform.LookAt(batsmanPosition);
        // Setting the destination to the spot just placed keeps the agent standing there instead
        // of walking to an older target.
        agent.SetDestination(assignedPosition);
        // Vector3.Angle gives 0 to 180, and the x>0 side is mirrored to 180 to 360. Example:
        // (-1,0,0) gives 90, and (1,0,0) gives 360-90=270.
        angleFromBatsman = Vector3.Angle(new Vector3(0, 0, 1), assignedPosition);
        if (assignedPosition.x > 0)
        {
            angleFromBatsman = 360 - angleFromBatsman;
        }
        IamTheMan = false;
        ResetFielder();
    }


    public void ResetFielder()
    {
        // The integer overload of Random.Range excludes its upper bound, so the result is 0, 1 or
        // 2 and the default case is never reached.
        switch (Random.Range(0, 3))
        {
            case 0:
                animator.SetTrigger(animBeforePlay0);
                break;
            case 1:
                animator.SetTrigger(animBeforePlay1);
                break;
            case 2:
                animator.SetTrigger(animBeforePlay2);
                break;
            default:
                animator.SetTrigger(animBeforePlay0);
                break;
        }
        // Clears only this fielder's flags; the static fielderInAction and catchMissed are left as
        // they are.
        IamTheMan = false;
        goingForCatch = false;
        normalCatchPossible = false;
    }

    public void ActivateFielding()
    {
        // Stopping this fielder's coroutines first means a running SlipWaitRoutine or celebration
        // cannot keep steering the agent alongside the chase.
        StopAllCoroutines();
        StartCoroutine(BallChaseRoutine());
    }


    public void ActivateSlipWait()
    {
        // Unlike ActivateFielding, this does not stop coroutines already running.
        StartCoroutine(SlipWaitRoutine());
    }


    IEnumerator SlipWaitRoutine()
    {
        // Waits one frame before reading the ball position.
        yield return null;
        Vector3 lookAtPos = ball.transform.position;
        // Each frame, faces the ball on the ground plane. The loop ends when the ball is dead or
        // no longer fieldable.
        while (ball.IsBallFieldAble())
        {
            lookAtPos = ball.transform.position;
            lookAtPos.y = 0;
            transform.LookAt(lookAtPos);

            if (ball.IsDead)
            {
                break;
            }
            // Takes over only when nobody, this fielder included, has claimed the ball. It keeps
            // tracking the ball for another half second before chasing.
            if (!IamTheMan && fielderInAction == null)
            {
                float accum = 0;
                while (accum < 0.5f)
                {
                    accum += Time.deltaTime;
                    lookAtPos = ball.transform.position;
                    lookAtPos.y = 0;
                    transform.LookAt(lookAtPos);
                    yield return Waitings.END_OF_FRAME;
                }

                StartCoroutine(BallChaseRoutine());
                yield break;
            }
            yield return Waitings.END_OF_FRAME;
        }
    }


    public void ActivateSlipFielding()
    {
        // Claims the ball and clears catchMissed before choosing a catch, so other fielders wait
        // on this attempt.
        IamTheMan = true;
        fielderInAction = this;
        catchMissed = false;

        int count = ball.sampleDataAir.Count;

        Vector3 optimumPoint = transform.position + new Vector3(0,2,0);
        bool success = false;

        // The starting value above is overwritten here. It survives only as
        // FindOptimumPointForSlipFielding's own fallback when there are no samples.
        optimumPoint = FindOptimumPointForSlipFielding();

        // The catch can succeed only if the chosen point is within 2.2 of the fielder and the roll
        // beats groundCatchMissRate. Farther points still play the attempt, with success false.
        if (Utility.GetDistance(transform.position, optimumPoint) < 2.2f)
        {
            success = !forceMiss && Random.Range(0f, 1f) > fieldConfig.groundCatchMissRate;
        }

        // Tries the tighter catch window first, then the wider hopeless-jump window. Otherwise it
        // drops the claim and chases like any other fielder.
        if (IsWithinCatchRange(optimumPoint))
        {
            StartCoroutine(SlipCatchRoutine(optimumPoint, success));
        }else if (IsWithinJumpHopelessRange(optimumPoint))
        {
            StartCoroutine(SlipJumpHopeless(optimumPoint));
        }
        else
        {
            IamTheMan = false;
            fielderInAction = null;
            StartCoroutine(BallChaseRoutine());
        }
    }


    /// <summary>
    /// Walks the ball's predicted samples in order and stops at the first sample that is not closer
    /// than the last, returning the first local nearest point. Example: distances 5, 3, 2, 2.5
    /// return the 2 sample. A tie also stops the walk. With no samples it returns a point 2 above
    /// the fielder.
    /// </summary>
    Vector3 FindOptimumPointForSlipFielding()
    {
        Vector3 position = transform.position + new Vector3(0,2,0);
        float minDist = 4000; // some random high value

        // Uses the ground samples when the drop point is nearer the ball than this fielder is, and
        // the airborne samples otherwise.
        if (BallWillDropInfrontOfMe())
        {
            int ballSampleCount = ball.sampleData.Count;
            // I'll be initiated in a file where ball.sampleData would be calculated
            for (int i = 0; i < ballSampleCount; i++)
            {
                float dist = Utility.GetDistance(transform.position, ball.sampleData[i].position);
                if (dist < minDist)
                {
                    minDist = dist;
                    position = ball.sampleData[i].position;
                }
                else
                {
                    break;
                }
            }
        }
        else
        {
            float currentDist = Utility.GetDistance(transform.position, ball.transform.position);
        
            int ballSampleCount = ball.sampleDataAir.Count;
            // I'll be initiated in a file where ball.sampleData would be calculated
            for (int i = 0; i < ballSampleCount; i++)
            {
                float dist = Utility.GetDistance(transform.position, ball.sampleDataAir[i].position);

                if (dist < minDist)
                {
                    minDist = dist;
                    position = ball.sampleDataAir[i].position;
                }
                else
                {
                    break;
                }
            }
        }
        
        return position;
    }


    /// <summary>
    /// True when the fielder is farther from the ball than the ball is from its drop point.
    /// Example: the ball is 8 from its drop point and 10 from the fielder, so it lands before
    /// reaching them.
    /// </summary>
    bool BallWillDropInfrontOfMe()
    {
        float distanceToBallsDrop;
        Vector3 directionToGround = ball.transform.position - ball.GetDroppingPoint();
        distanceToBallsDrop = directionToGround.magnitude;
        float distToMe = (ball.transform.position - transform.position).magnitude;
        return distToMe > distanceToBallsDrop;
    }

    /// <summary>
    /// Accepts a point no higher than 2.2 whose z offset from the fielder is within 1. The x offset
    /// is not tested here.
    /// </summary>
    bool IsWithinCatchRange(Vector3 optimumPoint)
    {
        if (optimumPoint.y > 2.2f)
        {
            return false;
        }
        float height = transform.position.z - optimumPoint.z;
        if (Mathf.Abs(height) > 1f)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same test as IsWithinCatchRange with looser limits: height 2.4 and z offset 1.5.
    /// </summary>
    bool IsWithinJumpHopelessRange(Vector3 optimumPoint)
    {
        if (optimumPoint.y > 2.4f)
        {
            return false;
        }
        float height = transform.position.z - optimumPoint.z;
        if (Mathf.Abs(height) > 1.5f)
        {
            return false;
        }
        return true;
    }

    IEnumerator SlipJumpHopeless(Vector3 optimumPoint)
    {
        // The claim is dropped before the animation, so other fielders may chase while this one
        // jumps.
        IamTheMan = false;
        fielderInAction = null;

        // The magnitude is the full 3D distance to the point; GetXDiffSign only supplies the side.
        float xDiff = Utility.GetDistance(transform.position, optimumPoint);
        int sign = GetXDiffSign(transform.position, optimumPoint);
        xDiff *= sign;
        if (optimumPoint.y > 3f)
        {
            animator.SetTrigger(animStandStill);
        }
        else
        {
            // Offsets within ±0.3 play the straight jump. A negative offset uses the Right trigger
            // and a positive one uses Left.
            if (xDiff < -0.3f)
            {
                animator.SetTrigger(animJumpHopelessRight);
            }
            else if (xDiff > 0.3f)
            {
                animator.SetTrigger(animJumpHopelessLeft);
            }
            else
            {
                animator.SetTrigger(animJumpHopeless);
            }
        }

        // Two half-second waits give one second for the jump before this fielder rejoins the
        // chase.
        yield return Waitings.WAIT_POINT_FIVE;
        yield return Waitings.WAIT_POINT_FIVE;
        StartCoroutine(BallChaseRoutine());
    }

    /// <summary>
    /// True while the ball is still closer to its starting point than the optimum point is, meaning
    /// it has not yet travelled the optimum point's distance.
    /// </summary>
    bool YetToPassOptimumPoint(Vector3 startPoint, Vector3 optimumPoint)
    {
        return Utility.GetDistance(startPoint, optimumPoint) > Utility.GetDistance(startPoint, ball.transform.position);
    }

    /// <summary>
    /// Plays a sideways jump for offsets beyond ±0.6, or the slip-catch blend otherwise. It waits
    /// until the ball has travelled as far as the optimum point, then applies the outcome rolled in
    /// ActivateSlipFielding.
    /// </summary>
    IEnumerator SlipCatchRoutine(Vector3 optimumPoint, bool success)
    {
        float xDiff = Utility.GetDistance(transform.position, optimumPoint);
        int sign = GetXDiffSign(transform.position, optimumPoint);
        xDiff *= sign;
        bool jumpedToCatch = false;
        Vector3 startPoint = ball.transform.position;
        if (xDiff < -0.6f)
        {
            jumpedToCatch = true;
            while (YetToPassOptimumPoint(startPoint, optimumPoint))
            {
                yield return Waitings.END_OF_FRAME;
            }
            animator.SetTrigger(animJumpHopelessRight);
        }else if (xDiff > 0.6f)
        {
            jumpedToCatch = true;
            while (YetToPassOptimumPoint(startPoint, optimumPoint))
            {
                yield return Waitings.END_OF_FRAME;
            }
            animator.SetTrigger(animJumpHopelessLeft);
        }
        else
        {
            // The blend floats are set before the trigger so the animation starts with them. The
            // sideways offset is zeroed once the ball reaches the point.
            animator.SetFloat(floatSlipPointHeight, optimumPoint.y);
            animator.SetFloat(floatSlipXDiff, xDiff);
            animator.SetTrigger(animSlipCatch);
            while (YetToPassOptimumPoint(startPoint, optimumPoint))
            {
                yield return Waitings.END_OF_FRAME;
            }
            animator.SetFloat(floatSlipPointHeight, optimumPoint.y);
            animator.SetFloat(floatSlipXDiff, 0);
        }
        
        
        
        if (success)
        {
            bool droppedAfterCatch = false;
            // StopBall runs before Dropped is read, so a ball that touched the ground before this
            // moment still counts as dropped.
            ball.StopBall();
            if (ball.Dropped)
            {
                droppedAfterCatch = true;
            }
            // After a jump the ball is taken into the hand at once. Every success path grabs again
            // after half a second.
            if (jumpedToCatch)
            {
                grabThisBall(ball);
            }
            
            yield return Waitings.WAIT_POINT_FIVE;
            grabThisBall(ball);
            // A ball that had already bounced is not a catch. The claim is released, catchMissed
            // is set, and the ball is knocked loose.
            if (droppedAfterCatch)
            {
                IamTheMan = false;
                fielderInAction = null;
                catchMissed = true;
                // Halves the ball's velocity and adds an upward impulse of 3, so the ball pops up
                // from the hands.
                ball.RigidBody.velocity = ball.RigidBody.velocity/2;
                ball.RigidBody.AddForce(new Vector3(0,3,0), ForceMode.Impulse);
                yield return Waitings.WAIT_ONE;
                StartCoroutine(BallChaseRoutine());
            }
            else
            {
                // Clean catch: the Dropped flag is cleared and the ball is marked dead, which ends
                // the chase loops of every fielder.
                ball.Dropped = false;
                animator.SetTrigger(animStandStill);
                ball.IsDead = true;
            }

        }
        else
        {
            // Failed roll: the claim is released and catchMissed is set so waiting fielders
            // resume. This fielder rejoins the chase one second later.
            IamTheMan = false;
            fielderInAction = null;
            catchMissed = true;
            ball.RigidBody.velocity = ball.RigidBody.velocity/2;
            ball.RigidBody.AddForce(new Vector3(0,3,0), ForceMode.Impulse);
            yield return Waitings.WAIT_ONE;
            StartCoroutine(BallChaseRoutine());
        }
    }

    /// <summary>
    /// Returns the sign of the y component of the cross product of two world positions, both taken
    /// from the origin. A zero result counts as +1.
    /// </summary>
    int GetXDiffSign(Vector3 dir1, Vector3 dir2)
    {
        Vector3 cross = Vector3.Cross(dir1, dir2);
        return cross.y < 0 ? -1 : 1;
    }

    /// <summary>
    /// A normal range is inclusive at both ends. When minAngle is not below maxAngle, the range
    /// wraps through 0. Example: min 330, max 30 accepts 350 and 10 but rejects 180. Equal bounds
    /// also fall to the second branch, which accepts every angle.
    /// </summary>
    public bool IsWithinRange(FieldingRange range)
    {
        if (range.minAngle < range.maxAngle)
        {
            return range.maxAngle >= angleFromBatsman && range.minAngle <= angleFromBatsman;
        }
        return angleFromBatsman >= range.minAngle || angleFromBatsman <= range.maxAngle;
    }

    public void grabThisBall(Ball ball)
    {
        // The ball is made kinematic so physics stops moving it. It is then parented to the hand
        // at local zero, so it follows the hand animation until released.
        ball.RigidBody.isKinematic                  = true;
        ball.RigidBody.interpolation                = RigidbodyInterpolation.None;
        ball.transform.SetParent(rightHand);
        ball.transform.localPosition                = new Vector3(0, 0, 0);
    }


    public void ApealForWicket()
    {
        transform.LookAt(RunTimeData.instance.Umpire.transform);
        animator.SetTrigger(animApeal);
    }

    public void ReadyFielding()
    {
        // Fielders more than 10 from the fixed reference point use the walking ready animation.
        float distanceFromWicket = Utility.GetDistance(transform.position, batsmanPosition);
        if (distanceFromWicket > 10)
        {
            animator.SetTrigger(animReadyWalk);
        }
        else
        {
            animator.SetTrigger(animReady);
        }
    }
    

    public void LookIdlyAtBall()
    {
        animator.SetTrigger(animStandStill);
        StartCoroutine(IdleLookAtBall());
    }

    public void CelebrateCatch()
    {
        animator.SetTrigger(animStandStill);
    }

    public void GoAndCelebrate(Vector3 celebrationPoint)
    {
        // The integer Random.Range(0, 4) adds 0 to 3, so the value is 2 to 5.
        float distanceFromCenter = 2 + Random.Range(0, 4);

        StartCoroutine(GoAndCelebrateRoutine(celebrationPoint, distanceFromCenter));
    }


    public void GoAppealCelebration(Vector3 celebrationPoint, bool isWalking = false)
    {
        if (isWalking)
        {
            // A walking approach caps agent speed at 2 before the run starts.
            agent.speed = 2;
        }
        float distanceFromCenter = 2 + Random.Range(0, 4);
        StartCoroutine(GoAppealCelebrationRoutine(celebrationPoint, distanceFromCenter));
    }

    public void StopCelebration()
    {
        StartCoroutine(StoppingCelebration());
    }

    IEnumerator StoppingCelebration()
    {
        // Stops the agent by pointing it at its own position.
        agent.SetDestination(transform.position);
        yield return Waitings.END_OF_FRAME;
    }
   



    /* when this function returns true, the level shall move fielders accordingly */
    public bool IsSlipFielder()
    {
        // The slip arc is the 240–300 degree band, limited to fielders within 10 of the reference
        // point.
        return angleFromBatsman < 300 && angleFromBatsman > 240 && Utility.GetDistance(transform.position, batsmanPosition) < 10;
    }

    public bool IsCloseFielder()
    {
        return Utility.GetDistance(transform.position, batsmanPosition) < 10;
    }


    public IEnumerator RunToStampRoutine(StampController guardingStamp)
    {
        // Sends the fielder to the stump and watches for the throw's outcome. It hands over to
        // ReadyForStampingRoutine on arrival, or marks the ball dead after a direct hit or a
        // missed throw at this stump.
        animator.SetTrigger(animRunTree);

        // The standing point is 0.5 along z from the middle stump, on the side opposite the ball's
        // current z.
        Vector3 standingPoint = GetStandingPoint(guardingStamp.MiddleStampPosition);
        agent.SetDestination(standingPoint);
        while (ball.IsBallFieldAble())
        {
            yield return Waitings.END_OF_FRAME;

            // The destination is re-issued only while the ball still moves.
            if (!ball.IsStopped)
            {
                agent.SetDestination(standingPoint);
                animator.SetFloat(animVelocity, agent.velocity.magnitude);
            }
            Vector3 lookAtPos = ball.transform.position;
            lookAtPos.y = 0;
            transform.LookAt(lookAtPos);

            animator.SetFloat(animVelocity, agent.velocity.magnitude);

            if (ReachedTheStampToGuard(guardingStamp.MiddleStampPosition))
            {
                StartCoroutine(ReadyForStampingRoutine(guardingStamp));
                yield break;
            }

            // A stopped ball with the stump already broken counts as a hit. The appeal distance is
            // recorded only when the nearest batsman is short of their run destination.
            if (ThrowWasAHit(guardingStamp))
            {
                ball.IsDead = true;
                NearestBatsman nBatsman = getNearestBatsmanFromWicket();
                if (nBatsman.distanceFromStamp > 0)
                {
                    fielderManager.SetDistanceAtAppeal(nBatsman);
                }
                yield break;
            }

            // Ends the run only when the throw was aimed at this stump and missed it.
            if (fielderManager.BallThrownToStamp(guardingStamp) && fielderManager.BallMissedTheStampAfterThrow())
            {
                ball.IsDead = true;
                agent.SetDestination(transform.position);
                animator.SetFloat(animVelocity, 0);
                yield break;
            }
        }

        // Reached once the ball stops being fieldable: the fielder halts where they stand.
        agent.SetDestination(transform.position);
        animator.SetFloat(animVelocity, 0);
    }


    IEnumerator StampingRoutine(StampController guardingStamp)
    {
        // Cuts the ball to speed 3 so it can be gathered, then waits until the ball is within 0.1,
        // hits the stump, dies, or starts moving away.
        ReduceBallSpeed();
        // A large initial value, so the first frame can never count as moving away.
        float       previousDest = 5000;

        bool directHit = false;

        while (Utility.GetDistance(ball.transform.position, transform.position) > BALL_STOP_DISTANCE)
        {
            if (ThrowWasAHit(guardingStamp))
            {
                directHit = true;
                break;
            }

            if (ball.IsDead)
            {
                yield break;
            }

            // A distance growing again means the ball passed its closest approach; it is gathered
            // there.
            if (Utility.GetDistance(ball.transform.position, transform.position) > previousDest)
            {
                break;
            }
            previousDest = Utility.GetDistance(ball.transform.position, transform.position);
            yield return Waitings.END_OF_FRAME;
        }

        // After a direct hit the ball stays where it is; otherwise it is stopped and put in the
        // hand.
        if (!directHit)
        {
            ball.StopBall();
            grabThisBall(ball);
            ball.transform.localPosition = Vector3.zero;
        }


        NearestBatsman nearestBatsman = getNearestBatsmanFromWicket();
        // Runs the stumping only while the nearest batsman is short of their destination. The
        // distance is measured again after the 0.1 s wait, so the appeal uses the later position.
        if (nearestBatsman.distanceFromStamp > 0)
        {
            transform.LookAt(guardingStamp.MiddleStampPosition);

            animator.SetTrigger(animStamping);
            yield return Waitings.WAIT_POINT_ONE;
            nearestBatsman = getNearestBatsmanFromWicket();
            fielderManager.SetDistanceAtAppeal(nearestBatsman);
            guardingStamp.BreakStamp();
        }
        else
        {
            animator.SetTrigger(animAfterGrab);
        }

        // Every path that reaches this line ends the delivery.
        ball.IsDead = true;

    }

    IEnumerator ReadyForStampingRoutine(StampController guardingStamp)
    {
        // Marking the stump as guarded makes GetThrowDestination add a random offset to throws at
        // it.
        guardingStamp.Guarded = true;

        animator.SetTrigger(animReady);
        while (ball.IsBallFieldAble())
        {
            yield return Waitings.END_OF_FRAME;

            // When the throw heads to the other stump, this fielder stands still and stops
            // waiting.
            if (ThrownToOtherEnd(guardingStamp))
            {
                animator.SetTrigger(animStandStill);
                yield break;
            }

            // A ball within 1 is gathered and the stumping starts.
            if (Utility.GetDistance(ball.transform.position, transform.position) < 1f)
            {
                StartCoroutine(StampingRoutine(guardingStamp));
                yield break;
            }

            if (!ball.IsStopped)
            {
                Vector3 lookAtPos = ball.transform.position;
                lookAtPos.y = 0;
                transform.LookAt(lookAtPos);
            }

            if (ThrowWasAHit(guardingStamp))
            {
                ball.IsDead = true;
                NearestBatsman nBatsman = getNearestBatsmanFromWicket();
                if (nBatsman.distanceFromStamp > 0)
                {
                    fielderManager.SetDistanceAtAppeal(nBatsman);
                }
                yield break;
            }

            // Unlike RunToStampRoutine, this does not check which stump the throw targeted before
            // treating a miss as the end of play.
            if (fielderManager.BallMissedTheStampAfterThrow())
            {
                ball.IsDead = true;
                agent.SetDestination(transform.position);
                animator.SetFloat(animVelocity, 0);
                yield break;
            }
        }
    }

    public void StopFielding()
    {
        // Zero speed together with its own position as destination freezes the fielder.
        agent.speed = 0;
        agent.SetDestination(transform.position);
        animator.SetTrigger(animIdleType);
    }


    public void CelebrationForOneRun(Vector3 celebrationCenter)
    {
        agent.speed = 0;
        agent.SetDestination(celebrationCenter);

        // The random value is fixed at 0.44 here. idleType receives a whole number 0–2 from the
        // integer Random.Range.
        float rand = 0.44f;
        animator.SetFloat(animRandomValue, rand);
        animator.SetFloat(animIdleType, Random.Range(0, 3));
        animator.SetTrigger(animTeamCeleb);
    }

    IEnumerator GoAndCelebrateRoutine(Vector3 celebrationCenter, float distanceFromCenter)
    {
        // Speed is zeroed before the destination is set, so the fielder celebrates from where they
        // stand.
        agent.speed = 0;
        agent.SetDestination(celebrationCenter);
        float rand = Random.Range(0f, 1f);
        animator.SetFloat(animRandomValue, rand);
        animator.SetFloat(animIdleType, Random.Range(0, 3));
        animator.SetTrigger(animTeamCeleb);
        yield return Waitings.END_OF_FRAME;
    }


    IEnumerator GoAppealCelebrationRoutine(Vector3 celebrationCenter, float distanceFromCenter)
    {
        // Runs toward the point and halts once within distanceFromCenter of the agent's
        // destination.
        agent.SetDestination(celebrationCenter);
        animator.SetTrigger(animRunTree);
        yield return Waitings.END_OF_FRAME;
        while (Vector3.Distance(agent.destination, transform.position) > distanceFromCenter)
        {
            animator.SetFloat(animVelocity, agent.velocity.magnitude);
            yield return Waitings.END_OF_FRAME;
        }
        agent.SetDestination(transform.position);
        animator.SetFloat(animVelocity, 0);
        // Ends with the fielder stopped and the velocity parameter at zero.
        yield return null;
    }


    IEnumerator IdleLookAtBall()
    {
        while (ball.IsBallFieldAble())
        {
            // Faces the ball including its height, unlike the other routines, which flatten the
            // look target.
            transform.LookAt(ball.transform);
            yield return Waitings.END_OF_FRAME;
        }
    }

    IEnumerator BallChaseRoutine()
    {
        // Each start resets the catch flags and restores agent-driven movement and rotation.
        animator.SetTrigger(animRunTree);
        agent.speed = fieldConfig.runningSpeed;
        
        goingForCatch       = false;
        normalCatchPossible = false;

        agent.updatePosition = true;
        agent.updateRotation = true;
        
        yield return Waitings.END_OF_FRAME;

        while (ball.IsBallFieldAble())
        {
            yield return Waitings.END_OF_FRAME;
            // Moves first, so goingForCatch and normalCatchPossible reflect this frame before the
            // tests below use them.
            MoveToNextPosition();

            // A ball that can no longer be chased ends the routine with the fielder stopped.
            if (!ball.IsBallChaseAble())
            {
                agent.SetDestination(transform.position);
                animator.SetFloat(animVelocity, 0);
                yield break;
            }
            // The tests run in a fixed order. First comes yielding to another claimer, then a
            // diving catch, a standing catch reachable on foot, a catch within reach, a dive to
            // save a boundary, and finally a ground stop. The first match starts its routine and
            // ends this one.
            if (SomeoneIsFielding())
            {
                StartCoroutine(WaitForOtherFielderToField());
                yield break;
            }
            else if (!forceMiss && goingForCatch && !normalCatchPossible && WillCatchDiving())
            {
                // A diving catch is tried only when a catch point was found but only with a jump,
                // and the ball reaches the low point within 0.35 s.
                IamTheMan = true;
                fielderInAction = this;
                StartCoroutine(JumpCatch());
                yield break;
            }
            else if (WillAbleToTakeNormalCatch())
            {
                // Claims the catch and moves on to waiting under the ball.
                if (SomeoneIsFielding())
                {
                    StartCoroutine(WaitForOtherFielderToField());
                }
                else
                {
                    IamTheMan = true;
                    fielderInAction = this;
                    StartCoroutine(WaitingForStandingCatch());
                }

                yield break;
            }
            else if (!forceMiss && WillCatch())
            {
                if (SomeoneIsFielding())
                {
                    StartCoroutine(WaitForOtherFielderToField());
                }
                else
                {
                    IamTheMan = true;
                    fielderInAction = this;
                    StartCoroutine(StandingCatch());
                }

                yield break;
            }
            else if (!forceMiss && WillFieldDiving())
            {
                // A boundary-saving dive is claimed here unless another fielder holds the ball.
                if (SomeoneIsFielding())
                {
                    StartCoroutine(WaitForOtherFielderToField());
                }
                else
                {
                    IamTheMan = true;
                    fielderInAction = this;
                    StartCoroutine(DiveFielding());
                }

                yield break;
            }
            else if (!forceMiss && WillField())
            {
                // The ground stop claims without re-checking, because the SomeoneIsFielding test
                // at the top of this frame already passed.
                IamTheMan = true;
                fielderInAction = this;
                StartCoroutine(NormalFielding());
                yield break;
            }
        }
    }

    
    IEnumerator WaitingForStandingCatch()
    {
        float distanceFromBall = Utility.GetDistance(ball.transform.position, transform.position);
        float ikDist = distanceFromBall - BALL_STOP_DISTANCE;
        float currentIkDist = 0;
        float ikWeight = 0;

        // Keeps moving under the ball each frame until it is in reach for a catch. A bounce drops
        // the claim and restarts the chase.
        while (ball.IsBallFieldAble())
        {
            if (ball.Dropped)
            {
                goingForCatch = false;
                normalCatchPossible = false;
                IamTheMan = false;
                fielderInAction = null;
                StartCoroutine(BallChaseRoutine());
                Debug.Log("Waiting for standing catch then ball chase routin");
                yield break;
            }

            if (agent.velocity.magnitude < 0.02f)
            {
                currentIkDist = Utility.GetDistance(ball.transform.position, transform.position) - BALL_STOP_DISTANCE;
                currentIkDist = Mathf.Max(currentIkDist, 0);
                ikWeight = (ikDist - currentIkDist) / ikDist;
            }


            MoveToNextPosition();

            // With the ball still airborne and within 1, the catch attempt begins.
            if (!forceMiss && WillCatch())
            {
                StartCoroutine(StandingCatch());
                yield break;
            }

            yield return Waitings.END_OF_FRAME;
        }
    }

    private bool WillAbleToTakeNormalCatch()
    {
        // True only when GoingForCatch found the point reachable on foot.
        return goingForCatch && normalCatchPossible;
    }


    IEnumerator WaitForOtherFielderToField()
    {
        float randomDistance = Random.Range(2, 5);
        // The catch flags are cleared so this fielder does not act on an old catch plan while
        // waiting.
        goingForCatch = false;
        normalCatchPossible = false;

        // Waits while another fielder holds the ball and it can still be chased. It leaves early
        // once that fielder is marked as having missed.
        while (!BallIsFreeToBeFielded() && ball.IsBallChaseAble())
        {
            if (FielderMissFielded())
            {
                break;
            }
            yield return Waitings.END_OF_FRAME;
        }

        // After a miss, this fielder re-enters the chase after 0.2 s. Otherwise it stops where it
        // is.
        if (FielderMissFielded() && ball.IsBallFieldAble())
        {
            yield return Waitings.WAIT_POINT_TWO;
            StartCoroutine(BallChaseRoutine());
        }
        else
        {
            agent.SetDestination(transform.position);
            animator.SetFloat(animVelocity, 0);
            animator.SetTrigger(animRunTree);
        }
    }


    IEnumerator JumpCatch()
    {
        animator.SetTrigger(animJump);

        // The outcome is rolled up front from jumpCatchMissRate.
        bool success = !forceMiss && Random.Range(0f, 1f) > fieldConfig.jumpCatchMissRate;

        Vector3 destination = ball.GetDroppingPoint();
        agent.speed = 0.5f;
        // Aims 2 past the drop point, along the line from the fielder through it, at speed 0.5.
        // Example: a fielder at (0,0,0) with the drop at (4,0,0) is sent to (6,0,0).
        agent.SetDestination(destination + (destination - transform.position).normalized * 2);
        
        // The outcome is applied 0.05 s before the ball's predicted landing.
        yield return new WaitForSeconds(ball.GetAirTime() - 0.05f);
        if (success)
        {
            ball.DisableTrailRenderer();
            grabThisBall(ball);
            // One second for the catch animation before the ball is marked dead.
            yield return Waitings.WAIT_ONE; //time to play animation

            ProcessBallCollisionAfterCatch();
        }
        else
        {
            StartCoroutine(ProcessCatchMiss());
        }
    }


    IEnumerator StandingCatch()
    {
        // Slows the ball to speed 3 and rolls the result before waiting for the ball to arrive.
        ReduceBallSpeed();
        bool success = !forceMiss && Random.Range(0f, 1f) > fieldConfig.groundCatchMissRate;
        animator.SetTrigger(standCatch);
        yield return Waitings.END_OF_FRAME;
        
        // until we come close to the ball
        float previousDist = 5000f;
        // Stops waiting when the ball stops getting closer or comes within 0.2. Example: distances
        // 0.9, 0.5, 0.3 and then 0.35 end the loop at 0.35.
        while (Utility.GetDistance(ball.transform.position, transform.position) < previousDist)
        {
            previousDist = Utility.GetDistance(ball.transform.position, transform.position);
            if (Utility.GetDistance(ball.transform.position, transform.position) < JUMP_CATCH_DISTANCE)
            {
                break;
            }
            yield return Waitings.END_OF_FRAME;
        }
        
        if (success)
        {
            // Stops the ball, faces it on the ground plane and takes it into the hand, then marks
            // it dead half a second later.
            ball.StopBall();
            Vector3 lookAtPos = ball.transform.position;
            lookAtPos.y = 0;
            transform.LookAt(lookAtPos);
            grabThisBall(ball);
            yield return Waitings.WAIT_POINT_FIVE; //time to play animation
            
            ProcessBallCollisionAfterCatch();
        }
        else
        {
            // A miss faces the ball and hands over to ProcessCatchMiss.
            Vector3 lookAtPos = ball.transform.position;
            lookAtPos.y = 0;
            transform.LookAt(lookAtPos);
            StartCoroutine(ProcessCatchMiss());
            yield return Waitings.WAIT_ONE;
        }
    }

    IEnumerator ProcessCatchMiss()
    {
        // Releases the ball with zero velocity and marks the catch missed, so waiting fielders
        // resume. It then restarts the ball's position tracking.
        ball.releasedFromPlayerHand();
        agent.speed = 0;
        yield return Waitings.END_OF_FRAME;
        
        Vector3 randForce = Vector3.zero;
        randForce.x = 0;
        randForce.z = 0;
        randForce.y = 0;
        ball.SetVelecity(randForce);
        // This fielder drops its claim and its catch plan.
        catchMissed = true;
        IamTheMan = false;
        fielderInAction = null;
        goingForCatch = false;
        ball.StartUpdatePositionInfo();
        yield return Waitings.END_OF_FRAME;
        // Recomputes the ball's predicted positions from its new state, one frame after tracking
        // restarts.
        ball.DecidePositionsDifferentHeight(false);
        animator.SetTrigger(notOutB);
        // Holds the fielder for 3.5 s of the miss animation before chasing again at speed 1.
        yield return Waitings.WAIT_THREE_POINT_FIVE;
        agent.speed = 1f;
        StartCoroutine(BallChaseRoutine());
        
    }


    IEnumerator DiveFielding()
    {
        animator.SetTrigger(animJump);
        // Dive approach at speed 10 with the outcome rolled from diveMissRate.
        agent.speed = 10;
        bool success = !forceMiss && Random.Range(0f, 1f) > fieldConfig.diveMissRate;

        // The loop ends only when the ball is within 0.1 or crosses the boundary.
        while (true)
        {
            float distance = Utility.GetDistance(transform.position, ball.transform.position);
            if (distance < BALL_STOP_DISTANCE)
            {
                if (success)
                {
                    // A successful dive reverses the ball at speed 3. The claim is released and
                    // catchMissed is set, so every fielder, this one included, can chase the
                    // rebound.
                    Vector3 force = ball.GetCurrentVelocity().normalized * -3;
                    ball.SetVelecity(force);
                    IamTheMan = false;
                    fielderInAction = null;
                    catchMissed = true;
                }
                break;
            }

            if (ball.IsCrossedBoundary())
            {
                break;
            }
            yield return Waitings.END_OF_FRAME;
        }
        
        // After a successful dive the fielder waits 1.5 s in total, then chases at speed 5.
        if (success)
        {
            yield return Waitings.WAIT_POINT_FIVE;
            transform.LookAt(ball.transform);
            yield return Waitings.WAIT_ONE;
            agent.speed = 5;
            StartCoroutine(BallChaseRoutine());
        }
    }


    IEnumerator NormalFielding()
    {
        ReduceBallSpeed();
        animator.SetTrigger(animGroundField);
        yield return Waitings.WAIT_POINT_TWO;
        // The ball is held until the current state on layer 0 is 43% through, a point inside the
        // pickup animation.
        while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 0.43f)
        {
            yield return Waitings.END_OF_FRAME;
        }
        grabThisBall(ball);
        yield return Waitings.WAIT_POINT_TWO;
        // 0.2 s after the grab, the ball is stopped in the hand and marked dead.
        ProcessBallCollisionAfterField();
    }


    IEnumerator ThrowBallRoutine()
    {
        // Throws at the middle stump nearer to this fielder.
        StampController nearestStamp = GetNearestStamp();
        
        Vector3 throwDest = GetThrowDestination(nearestStamp.MiddleStampPosition, nearestStamp.Guarded);
        transform.LookAt(throwDest);
        animator.SetTrigger(animThrow);
        // Half a second of throw animation before the ball leaves the hand.
        yield return Waitings.WAIT_POINT_FIVE;
        
        Vector3 launchPosition = ball.transform.position;
        // A point above or below the launch position at the target's height, passed to the
        // velocity calculation.
        Vector3 launchGroundPosition = new Vector3(launchPosition.x, launchPosition.y, launchPosition.z);
        launchGroundPosition.y = throwDest.y;

        Vector3 ballForce = Utility.GetBallVelocityToThrow(
            launchPosition,
            throwDest,
            launchGroundPosition,
            throwSpeed);
        // Releases the ball with interpolation on, waits a frame, then puts it back at the
        // captured launch position before setting its velocity.
        ball.releasedFromPlayerHand();
        ball.RigidBody.interpolation = RigidbodyInterpolation.Interpolate;
        yield return Waitings.END_OF_FRAME;
        ball.transform.position = launchPosition;
        ball.SetVelecity(ballForce);
		ball.EnableTrailRenderer();
        yield return Waitings.END_OF_FRAME;
        // Informs FielderManager of the target stump and launch velocity after the first frame of
        // flight.
        fielderManager.BallThrownToPosition(nearestStamp, ballForce);

    }
    
    /* =========   All Useful Conditions  ========  */

    bool BallIsTooFastToField()
    {
        // Ball speed above 22 counts as too fast.
        return ball.GetCurrentVelocity().magnitude > 22;
    }

    bool ShouldFieldStandingClose()
    {
        float distanceFromWicket = Utility.GetDistance(
        transform.position, RunTimeData.instance.StampController.MiddleStampPosition);
        // Near the striker's stump (within 6) with a ball faster than 12.
        return distanceFromWicket < 6 && ball.GetCurrentVelocity().magnitude > 12;
    }

    bool ballIsMovingAway()
    {
        // Compares the newest ground chase time with the one before it. The list must hold at
        // least two entries.
        return lastChaseTimesGround[0] > lastChaseTimesGround[1];
    }

    bool ThrownToOtherEnd(StampController guardingStamp)
    {
        // The throw is to the other end whenever FielderManager does not report it thrown to this
        // stump.
        return !fielderManager.BallThrownToStamp(guardingStamp);
    }

    bool ThrowWasAHit(StampController guardingStamp)
    {
        // A hit needs both a stopped ball and a broken stump.
        return ball.IsStopped && guardingStamp.StampBroken;
    }

    bool ReachedTheStampToGuard(Vector3 stampPos)
    {
        return Utility.GetDistance(transform.position, stampPos) < 1;
    }

    bool BallIsFreeToBeFielded()
    {
        // Free means nobody has claimed the ball and it can still be chased.
        return fielderInAction == null && ball.IsBallChaseAble();
    }

    bool WillField()
    {
        // A ground stop needs a bounced ball within 1 on the ground plane, ignoring height.
        return ball.Dropped && GetGroundDistance(ball.transform.position, transform.position) < 1;
    }

    float GetGroundDistance(Vector3 pos1, Vector3 pos2)
    {
        pos1.y = 0;
        pos2.y = 0;
        return Utility.GetDistance(pos1, pos2);
    }

    bool WillFieldDiving()
    {
        // The only dive condition is an imminent boundary.
        if (BallAboutToCrossBoundary())
        {
            return true;
        }
        return false;
    }

    bool BallAboutToCrossBoundary()
    {
        // Considered only when the ground path has 1 to 29 samples; its last sample is taken as
        // the boundary crossing.
        if (ball.sampleData.Count > 0 && ball.sampleData.Count < 30)
        {
            // Dives when that point is within 6 and the ball gets there first. Example: 4 away at
            // agent speed 5 takes 0.8 s; a ball arriving in 0.6 s returns true.
            float timeToFieldBall = GetFielderTimeToReachPoint(ball.sampleData[ball.sampleData.Count - 1].position);
            float timeToReachBall = ball.sampleData[ball.sampleData.Count - 1].time;
            float distance = Utility.GetDistance(transform.position, ball.sampleData[ball.sampleData.Count - 1].position);

            if (distance < 6 && timeToReachBall < timeToFieldBall)
            {
                return true;
            }
        }

        return false;
    }

    bool WillCatch()
    {
        // A catch needs an airborne ball within 1 in full 3D distance.
        return (!ball.Dropped && Utility.GetDistance(ball.transform.position, transform.position) < 1);
    }

    bool WillCatchDiving()
    {
        if (ball.Dropped)
        {
            return false;
        }
        // Only the low prediction's timing is checked for a diving catch.
        return (ball.futurePosLow.timeToReach < 0.35f);
    }

    bool SomeoneIsFielding()
    {
        // Another fielder, not this one, holds the claim.
        return fielderInAction != null && fielderInAction != this;
    }

    bool WillStopChasing()
    {
        return ball.IsCrossedBoundary();
    }


    bool FielderMissFielded()
    {
        // Seen from a fielder that is not the claimer: catchMissed means the claimer has let the
        // ball go.
        return !IamTheMan && catchMissed;
    }

    bool GoingForCatch(Vector3 ballDropPoint, float airTime)
    {
        // Lower bound on travel time: the larger of accelerating from rest, sqrt(2d/a), and
        // running at top speed, d/speed. If that fits in the air time it is a normal catch.
        // Otherwise, for air time of at least 0.5, a jump is assumed to take 0.4 s and add 0.2 of
        // reach. Example: d=8, a=1, speed 8 gives max(4, 1)=4. With air time 2 the on-foot test
        // fails, but (2-0.4)*8+0.2=13 exceeds 8.
        float fielderMaxDist = Vector3.Distance(transform.position, ballDropPoint);
        float timeReachMaxAccSpeed = Mathf.Sqrt(2 * fielderMaxDist / agent.acceleration);
        float timeReachStableSpeed = Vector3.Distance(transform.position, ballDropPoint) / agent.speed;
        
        float minTimeToReach = Mathf.Max(timeReachMaxAccSpeed, timeReachStableSpeed);
        
        if (minTimeToReach <= airTime)
        {
            normalCatchPossible = true;
            return true;
        }
        
        // Too little air time for any jump.
        if (airTime < 0.5f)
        {
            return false;
        }
        
        float jumpingTime = 0.4f;
        float distThroughMovement = (airTime - jumpingTime) * agent.speed;
        float totalCoverableDist = distThroughMovement + JUMP_CATCH_DISTANCE;
        if (totalCoverableDist > fielderMaxDist)
        {
            normalCatchPossible = false;
            return true;
        }
        // A false result leaves normalCatchPossible as the last call set it.
        return false;
    }
        

    void UpdateMinChaseTime(Vector3 moveTarget)
    {
        // Bounced balls feed the ground list and airborne balls the catch list.
        float chaseTime = GetFielderTimeToReachPoint(moveTarget);
        
        if (ball.Dropped)
        {
            UpdateGroudFieldingMinChaseTime(chaseTime);
        }
        else 
        {
            UpdateCatchingMinChaseTime(chaseTime);
        }
    }


    void UpdateCatchingMinChaseTime(float chaseTime)
    {
        // The newest time goes in front; the sixth, oldest entry is dropped.
        lastChaseTimesCatch.Insert(0, chaseTime);
        if (lastChaseTimesCatch.Count > 5)
        {
            lastChaseTimesCatch.RemoveAt(5);
        }
    }
    
    
    void UpdateGroudFieldingMinChaseTime(float chaseTime)
    {
        lastChaseTimesGround.Insert(0, chaseTime);
        if (lastChaseTimesGround.Count > 5)
        {
            lastChaseTimesGround.RemoveAt(5);
        }
    }
    
    Vector3 GetClosestPointToMove()
    {
        // Unlike FindOptimumPointForSlipFielding, this scans every airborne sample, keeping the
        // nearest one below height 2. It returns the fielder's own position when none qualify.
        float preDist = 2000;
        Vector3 position = transform.position;
        Vector3 currPosition = transform.position;
        for (int i = 0; i < ball.sampleDataAir.Count; i++)
        {
            float dist = Utility.GetDistance(ball.sampleDataAir[i].position, currPosition);
            if (ball.sampleDataAir[i].position.y < 2 && dist < preDist)
            {
                preDist = dist;
                position = ball.sampleDataAir[i].position;
            }
        }

        return position;
    }

    Vector3 GetStandingPoint(Vector3 stampPosition)
    {
        if (ball.transform.position.z > 0)
        {
            return stampPosition + new Vector3(0, 0, -0.5f);
        }
        return stampPosition + new Vector3(0, 0, 0.5f);
    }


    StampController GetNearestStamp()
    {
        // A tie goes to the bowler's end.
        float disFromFirstStamp     = Utility.GetDistance(transform.position, RunTimeData.instance.StampController.MiddleStampPosition);
        float disFromSecondStamp    = Utility.GetDistance(transform.position, RunTimeData.instance.BowlerStampController.MiddleStampPosition);

        if (disFromFirstStamp < disFromSecondStamp)
        {
            return RunTimeData.instance.StampController;
        }
        else
        {
            return RunTimeData.instance.BowlerStampController;
        }
    }


    float getNearestBatsmanDistanceFromWicket()
    {
        // Picks the batsman nearer this fielder and returns how far they still are from their run
        // destination.
        if (Utility.GetDistance(transform.position, RunTimeData.instance.Batsman.transform.position) < Utility.GetDistance(transform.position, RunTimeData.instance.NonStriker.transform.position))
        {
            return Utility.GetDistance(RunTimeData.instance.Batsman.GetRunDestination(), RunTimeData.instance.Batsman.transform.position);
        }
        else
        {
            return Utility.GetDistance(RunTimeData.instance.NonStriker.GetRunDestination(), RunTimeData.instance.NonStriker.transform.position);
        }
    }


    NearestBatsman getNearestBatsmanFromWicket()
    {
        // Same choice as getNearestBatsmanDistanceFromWicket, also recording whether the
        // non-striker was chosen. A distance of 0 means that batsman is exactly at their
        // destination.
        NearestBatsman nearestBatsman = default(NearestBatsman);
        if (Utility.GetDistance(transform.position, RunTimeData.instance.Batsman.transform.position) < Utility.GetDistance(transform.position, RunTimeData.instance.NonStriker.transform.position))
        {
            nearestBatsman.distanceFromStamp = Utility.GetDistance(RunTimeData.instance.Batsman.GetRunDestination(), RunTimeData.instance.Batsman.transform.position);
            nearestBatsman.isNonstriker      = false;
        }
        else
        {
            nearestBatsman.distanceFromStamp = Utility.GetDistance(RunTimeData.instance.NonStriker.GetRunDestination(), RunTimeData.instance.NonStriker.transform.position);
            nearestBatsman.isNonstriker      = true;
        }
        return nearestBatsman;
    }


    void StopChasingAfterBoundary()
    {
        // Walks after the ball at speed 3.
        animator.SetTrigger(animWalk);
        agent.SetDestination(ball.transform.position);
        agent.speed = 3;
    }

    void ReduceBallSpeed()
    {
        // Sets the speed to exactly 3 in the current direction, which also speeds up a ball slower
        // than 3. A stationary ball stays at zero, because normalizing a zero vector gives zero.
        Vector3 force = ball.GetCurrentVelocity().normalized;
        float friction = 3;
        force *= friction;
        ball.SetVelecity(force);
    }


    void ProcessBallCollisionAfterField()
    {
        ball.StopBall();
        agent.SetDestination(transform.position);
        // Re-centres the held ball in the hand and turns the fielder toward the world origin.
        ball.transform.localPosition = Vector3.zero;
        transform.LookAt(Vector3.zero);
        ball.IsDead = true;
    }

    IEnumerator WaitForBallDeadOrThrow()
    {
        // Gives the batsman two seconds to start running. If they do, the ball is thrown in;
        // otherwise it is marked dead.
        float accum = 0f;
        while (accum < 2f)
        {
            yield return Waitings.END_OF_FRAME;
            accum += Time.deltaTime;
            if (batsman.IsRunning())
            {
                StartCoroutine(ThrowBallRoutine());
                yield break;
            }
        }
        ball.IsDead = true;

    }

    void ProcessBallCollisionAfterCatch()
    {
        ball.StopBall();
        agent.SetDestination(transform.position);
        // Same finish as after a ground stop.
        ball.transform.localPosition = Vector3.zero;

        transform.LookAt(Vector3.zero);
        ball.IsDead = true;
    }

    Vector3 GetThrowDestination(Vector3 middleStampPos, bool guarded)
    {
        // Throws at a guarded stump land up to ±0.5 off in x and z and up to 0.7 high; an
        // unguarded stump is hit dead centre.
        Vector3 randomVec = new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(0, 0.7f), Random.Range(-0.5f, 0.5f));
        return middleStampPos + (guarded ? randomVec : Vector3.zero);
    }

    void MoveToNextPosition()
    {
        Vector3 moveTarget = GetTargetForNextFrame(); // Set moveTarget value
        float fielderTimeToMove = GetFielderTimeToReachPoint(moveTarget);
        // A fielder faster than the shared minimum takes it over. The current owner refreshes the
        // value each frame, so it can rise.
        if (fielderTimeToMove < minChaseTime)
        {
            minChaseTime = fielderTimeToMove;
            minChaseFielder = this;
        }
        if (minChaseFielder == this)
        {
            minChaseTime = fielderTimeToMove;
        }

        agent.SetDestination(moveTarget);
        animator.SetFloat(animVelocity, agent.velocity.magnitude);

        // Claims the ball once an on-foot catch is possible, no one else holds it, and the
        // predicted travel time is under 0.1 s.
        if(!SomeoneIsFielding() && normalCatchPossible && fielderTimeToMove < BALL_STOP_DISTANCE)
        {
            IamTheMan = true;
            fielderInAction = this;
        }

        // The fielder faces its target while still more than 0.3 from the agent's destination, and
        // the ball once nearly there. Either target is kept at the fielder's height.
        Vector3 lookAtPoint = Utility.GetDistance( transform.position, agent.destination ) > 0.3f ? moveTarget : ball.transform.position;
        lookAtPoint.y = transform.position.y;
        transform.LookAt(lookAtPoint);
    }

    void MoveToSafeDistance(float randomDistance)
    {
        // A point randomDistance from the claiming fielder, on the line from them through this
        // fielder. fielderInAction must be set.
        Vector3 moveTarget, direction = (transform.position - fielderInAction.transform.position);
        
        moveTarget  = direction.normalized * randomDistance;

        agent.SetDestination(fielderInAction.transform.position + moveTarget);
        animator.SetFloat(animVelocity, agent.velocity.magnitude);

        Vector3 lookAtPoint = agent.destination;
        if (agent.velocity.magnitude < 0.02f)
        {
            lookAtPoint = ball.transform.position;
        }
        lookAtPoint.y = transform.position.y;
        transform.LookAt(lookAtPoint);
    }


    private Vector3 GetTargetForNextFrame()
    {
        // A bounced ball is chased via the ball's own intercept point; an airborne one via the
        // catch search.
        if (ball.Dropped)
        {
            return ball.OptimumTargetPoint(transform.position, agent.speed);
        }
        return GetSuitableCatchingPosition();
    }


    private float GetFielderTimeToReachPoint(Vector3 position)
    {
        // Straight-line distance over agent speed. A speed of zero gives infinity, or NaN when the
        // distance is also zero.
        return Utility.GetDistance(transform.position, position)/agent.speed;
    }
    
    private Vector3 GetSuitableCatchingPosition()
    {
        // Tries the mid prediction, then high, then low, skipping any that is null. It falls back
        // to the ball's intercept point only when goingForCatch has never been set.
        if (ball.futurePosMid != null && GoingForCatch(ball.futurePosMid.position, ball.futurePosMid.timeToReach))
        {
            goingForCatch = true;
            catchPosition = ball.futurePosMid.position;
        }
        else if (ball.futurePosHigh != null && GoingForCatch(ball.futurePosHigh.position, ball.futurePosHigh.timeToReach))
        {
            goingForCatch = true;
            catchPosition = ball.futurePosHigh.position;
        }
        else if (ball.futurePosLow != null && GoingForCatch(ball.futurePosLow.position, ball.futurePosLow.timeToReach))
        {
            goingForCatch = true;
            catchPosition = ball.futurePosLow.position;
        }
        if (goingForCatch)
        {
            return catchPosition;
        }
        return ball.OptimumTargetPoint(transform.position, agent.speed);
    }

}
