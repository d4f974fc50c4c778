/*
 * Runs the bowling side of the minigame: it places the bowler for a pace or spin delivery, plays
 * the bowl animation and computes and launches the ball. Initiate must run first, since it sets
 * the start pose, launch position, bowling hand and the thresholds the lookFor coroutines wait on.
 * SetSpeedAndSpin supplies speed, swing and drop point. DecideBallForce turns these into a
 * velocity, sets pitch bounciness and sends the ImaginaryBall ahead, and DeliverBall then launches
 * the real ball with that velocity. actAsFielder and actAsBowler switch the same object between
 * fielding and bowling setups.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using System.Collections;

public class Bowler : MonoBehaviour {
    public Animator animator;
    private static readonly int animIdle = Animator.StringToHash("idle");
    private static readonly int animBowl = Animator.StringToHash("bowl");
    private static readonly int animPaceball = Animator.StringToHash("paceball");
    private static readonly int animBowlerCelebration = Animator.StringToHash("bowlerCelebrate");
    private static readonly int animWalk = Animator.StringToHash("walk");
    private static readonly int interactionDone = Animator.StringToHash("interactionDone");
    private static readonly int special = Animator.StringToHash("special");
    private static readonly int standStill = Animator.StringToHash("standStill");

    private Vector3 originalPosition;
    private Quaternion originalRotation;

    public RuntimeAnimatorController fielderController;
    public RuntimeAnimatorController bowlerController;
    public Transform leftHand;
    public Transform rightHand;
    private Transform bowlingHand;
    public Vector3 ballForce;

    public Image dropZone;
    private SpecialBallData specialBallData;

    public float ballSpeed = 4.0f;
    public float ballSwing = 5.0f;

    /// <summary>
    /// Bowl-clip normalized time that lookForEnd waits for; it is 0.85 until Initiate sets 0.46 for
    /// a pacer or 0.774 for a spinner.
    /// </summary>
    private float normalizedTime = 0.85f;
    private float interactionStartDelay;
    private float swipeStartDelay;

    private Ball ball;
    private Vector3 lauchPosition;
    private ZoneController zoneController;
    public ImaginaryBall imaginaryBall;

    private NavMeshAgent agent;
    private CapsuleCollider capsuleCollider;
    private Fielder fielder;

    private WaitForEndOfFrame endOfFrame = new WaitForEndOfFrame();
    /// <summary>
    /// Drop point from SetSpeedAndSpin, used as the drop zone's anchored UI position.
    /// </summary>
    private Vector2 randomPosition;

    private void Awake() {
        originalPosition = transform.position;
        originalRotation = transform.rotation;
        animator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        capsuleCollider = GetComponent<CapsuleCollider>();
        fielder = GetComponent<Fielder>();

    }

    private void Start() {
        zoneController = RunTimeData.instance.ZoneController;
        ball = RunTimeData.instance.Ball;
    }

    public Animator GetAnimator() {
        return animator;
    }
    public void BowlingAnimation() {
        transform.position = originalPosition;
        transform.rotation = originalRotation;
        animator.ResetTrigger(animIdle);
        animator.SetTrigger(animBowl);
    }


    /// <summary>
    /// Waits 0.15 s, then frame by frame until normalized time reaches interactionStartDelay (0.32
    /// for a pacer, 0.5 for a spinner). lookForBowlingInteractionStart uses the same threshold
    /// without the initial wait.
    /// </summary>
    public IEnumerator lookForInteractionStart() {
        yield return new WaitForSeconds(0.15f);
        while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime< interactionStartDelay ) {
            yield return endOfFrame;
        }
    }


    public IEnumerator lookForEnd() {
        while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime < normalizedTime) {
            yield return Waitings.END_OF_FRAME;
        }
    }

    /// <summary>
    /// Same pattern with a 0.1 s wait and swipeStartDelay (0.2 for a pacer, 0.35 for a spinner).
    /// </summary>
    public IEnumerator lookForBowlingSwipeStart() {
        yield return new WaitForSeconds(0.1f);
        while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime  < swipeStartDelay) {
            yield return endOfFrame;
        }
    }

    public IEnumerator lookForBowlingInteractionStart() {
         while (animator.GetCurrentAnimatorStateInfo(0).normalizedTime  < interactionStartDelay) {
            yield return endOfFrame;
        }
    }


    public void ResetBowler() {
        transform.position = originalPosition;
        transform.rotation = originalRotation;
    }

    /// <summary>
    /// In fielding mode the NavMeshAgent moves the body, so root motion is off and the collider and
    /// Fielder are on; actAsBowler reverses all of this.
    /// </summary>
    public void actAsFielder() {
        agent.enabled = true;
        capsuleCollider.enabled = true;
        fielder.enabled = true;
        animator.runtimeAnimatorController = fielderController;
        animator.applyRootMotion = false;
        animator.SetTrigger(standStill);
    }

    public void actAsBowler() {
        agent.enabled = false;
        capsuleCollider.enabled = false;
        fielder.enabled = false;
        animator.runtimeAnimatorController = bowlerController;
        animator.applyRootMotion = true;
    }

    /// <summary>
    /// The ball becomes a kinematic child of bowlingHand's first child with no interpolation, so it
    /// follows the hand exactly. bowlingHand is set only by Initiate.
    /// </summary>
    internal void grabThisBall( Ball ball) {
        ball.RigidBody.isKinematic = true;
        ball.RigidBody.interpolation = RigidbodyInterpolation.None;
        ball.transform.SetParent(bowlingHand.GetChild(0));
        ball.transform.localPosition = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// A zero launchPos keeps the launch point chosen by Initiate. The drop zone is scaled and
    /// placed before its world position is read, and it is placed even when hidden. Special ball
    /// data, when present, replaces the drop x and z with its ballPosition x and y, and its speed
    /// replaces ballSpeed.
    /// </summary>
    public void DecideBallForce( bool isMyTurn = true, Vector3 launchPos = default(Vector3) ) {

        if (launchPos != Vector3.zero) {
            lauchPosition = launchPos;
        }

        if (isMyTurn) {
            dropZone.gameObject.SetActive(true);
        }
        dropZone.transform.localScale = new Vector3(1, 1, 1);

        dropZone.rectTransform.anchoredPosition = randomPosition;

        Vector3 dropPos = dropZone.transform.position;
        Vector3 releasePos = new Vector3(lauchPosition.x, dropZone.transform.position.y, lauchPosition.z);
        if (specialBallData != null) {
            dropPos = new Vector3(specialBallData.ballPosition.x, dropZone.transform.position.y, specialBallData.ballPosition.y);
            ballForce = Utility.GetBallVelocityToThrow(lauchPosition, dropPos, releasePos, specialBallData.ballSpeed);
        }
        else {
            ballForce = Utility.GetBallVelocityToThrow(lauchPosition, dropPos, releasePos, ballSpeed);
        }
        // Example: middle stump at x 10 and drop at 7 gives 3, which is under 3.7, so bounciness
        // is a random 0–0.1; a drop at 5 gives 5, so bounciness is 1.
        var xDif = RunTimeData.instance.StampController.MiddleStampPosition.x - dropPos.x;
        if(xDif < 3.7f) {
            zoneController.SetPitchBounciness(UnityEngine.Random.Range(0.0f, 0.1f));
        } else {
            zoneController.SetPitchBounciness(1f);
        }
        doImaginaryBall();
        dropZone.GetComponent<Animator>().SetTrigger(interactionDone);
    }

    private void doImaginaryBall() {
        // The object is activated first because DoBall starts a coroutine, which cannot run on an
        // inactive GameObject.
        imaginaryBall.gameObject.SetActive(true);
        imaginaryBall.DoBall(ballForce, lauchPosition,zoneController, ballSwing);
    }

    /// <summary>
    /// Uses the velocity stored by DecideBallForce, so that call must come first.
    /// </summary>
    internal void DeliverBall(bool isMyTurn = true) {
        doBall();
        if(isMyTurn)
            StartCoroutine(UpdateDropZone(Vector3.Distance(new Vector3(lauchPosition.x, dropZone.transform.position.y, lauchPosition.z), dropZone.transform.position)));
    }

    /// <summary>
    /// Hides the drop zone once the ball's x reaches the zone's x, the ball is hit or the stumps
    /// break. The position is sampled before the frame wait and tested after it.
    /// </summary>
    IEnumerator UpdateDropZone( float totalDistance) {
        dropZone.transform.localScale = new Vector3(1, 1, 1);
        while (dropZone.gameObject.activeInHierarchy) {
            var ballProjection = ball.transform.position;
            ballProjection.y = dropZone.transform.position.y;
            yield return endOfFrame;

            if (ballProjection.x >= dropZone.transform.position.x || ball.IsHit || RunTimeData.instance.StampController.StampBroken) {
                dropZone.gameObject.SetActive(false);
                break;
            }
        }
    }

    /// <summary>
    /// Restores the interpolation that grabThisBall turned off, then places the ball at the launch
    /// point and sets its velocity.
    /// </summary>
    private void doBall() {

        ball.releasedFromPlayerHand();
        ball.RigidBody.interpolation = RigidbodyInterpolation.Interpolate;
        ball.transform.position = lauchPosition;
        ball.EnableTrailRenderer();
        ball.SetVelecity(ballForce);
        ball.Delivered = true;

    }

    /// <summary>
    /// Clears any special ball data, so the next DecideBallForce uses the speed and drop point
    /// given here.
    /// </summary>
    public void SetSpeedAndSpin(Minigame.BallData ballData) {
        ballSpeed = ballData.ballSpeed;
        ballSwing = ballData.ballSwing;
        randomPosition = ballData.dropPoint;
        specialBallData = null;
        ball.ballSwing = ballSwing;

    }

    public void Initiate( Minigame.BowlerType bowlerType) {
        if (bowlerType == Minigame.BowlerType.PACER) {
            originalPosition = zoneController.PaceBowlerPosition;
            originalRotation = zoneController.PaceBowlerRotation;
            normalizedTime = 0.46f;
            interactionStartDelay = 0.32f; // initial bowling animation
            swipeStartDelay = 0.2f;
            animator.SetBool(animPaceball, true);
            bowlingHand = rightHand;
            lauchPosition = zoneController.PaceBallPosition;
        }
        else {
            originalPosition = zoneController.SpinBowlerPosition;
            originalRotation = zoneController.SpinBowlerRotation;
            normalizedTime = 0.774f;
            interactionStartDelay = 0.5f;
            swipeStartDelay = 0.35f;
            animator.SetBool(animPaceball, false);
            bowlingHand = leftHand;
            lauchPosition = zoneController.SpinBallPosition;
        }
        transform.position = originalPosition;
        transform.rotation = originalRotation;

    }

    public void celebrate() {
        animator.SetTrigger(animBowlerCelebration);

    }

    void OnDestroy() {
        Resources.UnloadAsset(bowlerController);
        Resources.UnloadAsset(fielderController);
    }

    public void walkToStartPosition() {

        StopMoving();
    }

    /// <summary>
    /// Holds the agent in place by targeting its own position at zero speed; the agent must be
    /// enabled, as actAsFielder leaves it.
    /// </summary>
    public void StopMoving() {
        agent.SetDestination(transform.position);
        agent.speed = 0;
        animator.SetFloat("idleType", 1.0f);
    }

    public void DisableDropZone() {
        dropZone.gameObject.SetActive(false);
    }
}
