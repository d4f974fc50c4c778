/*
 * Runs the wicketkeeper. It switches the animator between a keeper controller and a fielder
 * controller, and it places the keeper behind the middle stump at a distance chosen by bowler
 * type. ActivateGrabBall slides the keeper along the z axis toward the ball with both hands
 * reaching by IK, and it briefly enables the Fielder component to take the ball. Other routines
 * throw the ball back at the stumps and appeal to the umpire. ResetKeeper clears all of this and
 * teleports back to the pose recorded in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class WicketKeeper : MonoBehaviour {

    /// <summary>
    /// Trigger names are hashed once, so SetTrigger avoids a string lookup on each call.
    /// </summary>
    static readonly int animReady = Animator.StringToHash("ready");
    static readonly int animApeal = Animator.StringToHash("apeal");
    static readonly int animStamping = Animator.StringToHash("stamping");
    static readonly int animReset = Animator.StringToHash("reset");
    static readonly int animThrow = Animator.StringToHash("throw");
    static readonly int animCheer = Animator.StringToHash("cheer");
    static readonly int animRun = Animator.StringToHash("run");
    static readonly int afterGrab = Animator.StringToHash("afterGrab");

    Animator animator;
    bool grabingBall;
    Vector3 startPosition;
    Quaternion startRotation;
    Ball ball;
    Fielder wkAsFielder;
    NavMeshAgent agent;


    public RuntimeAnimatorController fielderController;
    public RuntimeAnimatorController wkController;

    Vector3 stampPosition;
    Vector3 grabPosition;
    float distanceAtAppeal;
    bool guardingTheStamp;
    bool interactionStarted;

    bool appealingOut;
    FielderIk ikSolver;
    public MinigameTransform minigameTransform;

    public float moveSpeed = 5;

    public float distanceFromWicket = 2;
    float throwSpeed = 15;

    public bool GuardingTheStamp {
        get { return guardingTheStamp; }
    }

    public bool AppealingOut {
        get { return appealingOut; }

        set { appealingOut = value; }
    }

    public float DistanceAtAppeal {
        get { return distanceAtAppeal; }
    }

    // Use this for initialization
    void Awake() {
        animator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        // The starting pose is recorded before anything moves the keeper; ResetKeeper returns to
        // it.
        startPosition = transform.position;
        startRotation = transform.rotation;
        wkAsFielder = GetComponent<Fielder>();
        ikSolver = GetComponent<FielderIk>();
    }

    void Start() {
        stampPosition = RunTimeData.instance.StampController.MiddleStampPosition;
        ball = RunTimeData.instance.Ball;

        // Start runs after Awake, so the animator, agent and ikSolver are already cached when the
        // reset uses them.
        ResetKeeper();
    }

    internal void readyForCatching() {
        animator.SetTrigger(animReady);
    }

    public void ActAsWicketKeeper() {
        animator.runtimeAnimatorController = wkController;
        animator = GetComponent<Animator>();

        // The Fielder component stays disabled while keeping. GrabBallRoutine enables it only for
        // the moment of a grab.
        wkAsFielder.enabled = false;
    }

    public void ActAsFielder() {
        animator.runtimeAnimatorController = fielderController;
        animator = GetComponent<Animator>();

        wkAsFielder.enabled = true;
    }

    #region EVENTS

    public void ApealForWicket() {
        appealingOut = true;
        transform.LookAt(RunTimeData.instance.Umpire.transform);
        animator.SetTrigger(animApeal);
    }

    bool AttemptedRunning() {
        return !RunTimeData.instance.Batsman.IsRunning();
    }

    #endregion

    #region RAYCAST

    void ballCollided() {
        ball.isCollidedWithFielder = true;
        ball.StopBall();
        grabingBall = false;
    }
    #endregion

    IEnumerator ThrowBallToStamp() {
        transform.LookAt(RunTimeData.instance.StampController.MiddleStampPosition);
        animator.SetTrigger(animThrow);
        yield return Waitings.WAIT_POINT_SEVEN;

        Vector3 throwDestination = RunTimeData.instance.StampController.MiddleStampPosition;
        // The aim point is jittered by 0 to 1 unit in x and in z past the middle stump.
        throwDestination += new Vector3(Random.Range(0, 1f), 0, Random.Range(0, 1f));
        Vector3 launchPosition = ball.transform.position;
        Vector3 launchGroundPosition = launchPosition;
        // The ground reference is the launch point dropped to the target's height. It goes with
        // throwSpeed to Utility.GetBallVelocityToThrow.
        launchGroundPosition.y = throwDestination.y;

        Vector3 ballForce = Utility.GetBallVelocityToThrow(launchPosition, throwDestination, launchGroundPosition, throwSpeed);
        ball.releasedFromPlayerHand();

        ball.SetVelecity(ballForce);
        ball.SetDeadAtPosition(throwDestination);
    }

    public void ResetKeeper() {
        guardingTheStamp = false;
        animator.SetTrigger(animReset);
        grabingBall = false;
        interactionStarted = false;
        ikSolver.DeactivateInteraction();
        appealingOut = false;
        distanceAtAppeal = 0;
        // The agent is given the start as its destination, so it does not keep heading for an
        // older target after the teleport below.
        if (agent.enabled) {
            agent.SetDestination(startPosition);
        }

        transform.position = startPosition;

        transform.rotation = startRotation;
        // Stops any running grab or throw routine so it cannot move the keeper after the reset.
        StopAllCoroutines();
    }

    public void Initiate(Minigame.BowlerType bowlerType) {
        agent.enabled = true;

        // The default of 5 is always replaced by one of the two branches.
        float standDistance = 5f;
        if (bowlerType == Minigame.BowlerType.PACER) {
            standDistance = minigameTransform.standingDistancePacer;
        } else {
            standDistance = minigameTransform.standingDistanceSpinner;
        }

        Vector3 standPosition = transform.position;
        // Only x changes. With the middle stump at x 0 and a standing distance of 3, the keeper is
        // placed at x 3 and keeps his own y and z.
        standPosition.x = RunTimeData.instance.StampController.MiddleStampPosition.x + standDistance;
        agent.SetDestination(standPosition);

        // Both the agent destination and the transform are set, so the keeper appears there at
        // once instead of walking.
        transform.position = standPosition;
        transform.rotation = startRotation;
    }

    public void ActivateGrabBall(Ball ball) {
        grabingBall = true;
        this.ball = ball;

        StartCoroutine(GrabBallRoutine());
    }

    IEnumerator GrabBallRoutine() {
        // Waits one frame before the IK reach starts.
        yield return 0;
        ikSolver.ReachToTargetBothHands(ball.transform);


        // Starts large so the first distance check always counts as getting closer.
        float previuosDist = 5000f;
        while (Utility.GetDistance(ball.transform.position, transform.position) > .4f) {
            grabPosition = transform.position;
            // Only z follows the ball; x and y stay the keeper's own.
            grabPosition.z = ball.transform.position.z;
            // The lerp factor is a fraction of the remaining gap. At moveSpeed 5 and 60 frames per
            // second, the keeper covers about 8 percent of the gap each frame.
            transform.position = Vector3.Lerp(transform.position, grabPosition, moveSpeed * Time.deltaTime);
            agent.SetDestination(grabPosition);
            // A dead ball ends the routine with no grab, and the IK interaction stays active.
            if (ball.IsDead) {
                yield break;
            }

            // If the ball is farther than it was last frame, it is moving away. The loop then
            // stops, and the grab happens from the closest point reached.
            if (Utility.GetDistance(ball.transform.position, transform.position) > previuosDist) {
                break;
            } else {
                previuosDist = Utility.GetDistance(ball.transform.position, transform.position);
            }
            yield return Waitings.END_OF_FRAME;
        }

        ikSolver.FreezeRightNow();
        ball.StopBall();
        // Fielder is enabled only long enough to call grabThisBall, and it is disabled again after
        // one more frame.
        wkAsFielder.enabled = true;
        wkAsFielder.grabThisBall(ball);
        // The ball is marked live again after being stopped.
        ball.IsDead = false;
        ikSolver.DeactivateInteraction();
        yield return Waitings.END_OF_FRAME;
        // Faces the world origin before the after-grab animation.
        transform.LookAt(Vector3.zero);
        animator.SetTrigger(afterGrab);
        wkAsFielder.enabled = false;
    }

    public void celebrate() {
        animator.SetTrigger(animCheer);
    }

}
