/*
 * Moves a batsman with a NavMeshAgent between two end points read from minigameTransform, and
 * drives Animator triggers to match. StartTakingRuns picks the direction from whichever end is
 * nearer and sets per-run flags. Update then checks the distance to the agent's destination every
 * frame: inside 5 units it may dive, inside 3 it places the bat, and inside 0.1 it completes the
 * run. ResetAnim disables the agent and snaps back to the scene pose, so EnableRunning or
 * walkToPavillion re-enables it before the next move. walkTo and walkToPavillion reuse the same
 * agent for walking.
 */
using UnityEngine;
using UnityEngine.AI;

public class NewBatsman : MonoBehaviour
{
    protected Animator animator;
    protected NavMeshAgent agent;
    /// <summary>
    /// The two ends of a run, seeded in Awake from the non-striker start and end points; each run
    /// heads for whichever of the two is farther away.
    /// </summary>
    protected Vector3 runDestination;
    protected Vector3 runStartPosition;

    /// <summary>
    /// Captured in Awake so that ResetAnim can return the batsman to the pose it was placed with in
    /// the scene.
    /// </summary>
    protected Vector3 startPosition;
    protected Quaternion startRotation;

    public MinigameTransform minigameTransform;


    /// <summary>
    /// Update reads these flags every frame; StartRunningBetweenWicket clears batPlacedForRunEnd
    /// and diveTaken and sets waitingToGoNonstriker at the start of each run.
    /// </summary>
    protected bool runningBetweenWicket;
    protected bool willJumpAtEnd;
    protected bool walking;
    protected bool batPlacedForRunEnd;

    /// <summary>
    /// The end the current run left from; CancelCurrentRun heads back to it and HalfPitchCovered
    /// measures progress against it.
    /// </summary>
    protected Vector3 currentRunSource = new Vector3();

    private bool diveTaken;

    protected int runCount;
    public bool isStriker;
    /// <summary>
    /// Lets the first frame that reaches the destination call CompleteRun once, so the following
    /// frame ends the run.
    /// </summary>
    private bool waitingToGoNonstriker = true;

    /// <summary>
    /// Trigger names are hashed once and shared by all instances, so SetTrigger does no string
    /// lookups.
    /// </summary>
    protected static readonly int animNonStriking = Animator.StringToHash("nonStriking");
    protected static readonly int animRun = Animator.StringToHash("run");
    protected static readonly int animWalkProud = Animator.StringToHash("walkProud");
    protected static readonly int animAfterOutOne = Animator.StringToHash("afterOut1");
    protected static readonly int animAfterOutTwo = Animator.StringToHash("afterOut2");
    protected static readonly int animSuperShotLeg = Animator.StringToHash("superShotLeg");
    protected static readonly int animSuperShotOff = Animator.StringToHash("superShotOff");
    protected static readonly int animWalkSad = Animator.StringToHash("walkSad");
    protected static readonly int animCelebrate = Animator.StringToHash("celebrate");
    protected static readonly int animReset = Animator.StringToHash("reset");
    protected static readonly int animIdleAfterMiss = Animator.StringToHash("idleAfterMiss");

    protected static readonly int animRunPlacingBat = Animator.StringToHash("runPlacingBat");
    protected static readonly int animDive = Animator.StringToHash("dive");

    void Awake()
    {
        animator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();

        startPosition = transform.position;
        startRotation = transform.rotation;

        // minigameTransform must be assigned before Awake runs, because its points are read here.
        runStartPosition = minigameTransform.nonStrikerStart;
        runDestination = minigameTransform.nonStrikerEnd;

        animator.SetTrigger(animNonStriking);
    }

    public bool IsRunning()
    {
        return false;
    }

    public void EnableRunning(float runningSpeed)
    {
        agent.enabled = true;
        animator.speed = 1;
        agent.speed = runningSpeed;
    }

    public void JumpAtEnd()
    {
        willJumpAtEnd = true;
    }

    public void DontJumpAtEnd()
    {
        willJumpAtEnd = false;
    }

    public void StartTakingRuns(int runCount)
    {
        this.runCount = runCount;
        StartRunningBetweenWicket();
    }

    public Vector3 GetRunDestination()
    {
        // A disabled agent has no meaningful destination, so the current position stands in as the
        // place the batsman is heading.
        if (agent.enabled)
            return agent.destination;
        else
            return transform.position;
    }

    public void ResetAnim()
    {
        animator.SetTrigger(animNonStriking);
        agent.enabled = false;
        transform.position = startPosition;
        transform.rotation = startRotation;

    }

    public void walkToPavillion()
    {
        animator.speed = 1;
        animator.SetTrigger(animWalkSad);

        if (!agent.enabled)
        {
            agent.enabled = true;
        }

        agent.speed = 2f;
        // The target is 50 units along +z from wherever the batsman is standing when the call is
        // made.
        agent.SetDestination(transform.position + new Vector3(0,0,50));
    }
    private void StartRunningBetweenWicket()
    {
        animator.SetTrigger(animRun);
        // Heads for the far end. For example, standing on nonStrikerStart gives a start distance
        // of 0, so StartOddRun runs toward nonStrikerEnd.
        if (IsCloserToOppositeEnd())
        {
            StartEvenRun();
        }
        else
        {
            StartOddRun();
        }

        runningBetweenWicket = true;
        batPlacedForRunEnd = false;
        diveTaken = false;
        waitingToGoNonstriker = true;
    }

    private bool IsCloserToOppositeEnd()
    {
        return Utility.GetDistance(transform.position, runDestination) < Utility.GetDistance(transform.position, runStartPosition);
    }

    private void StartEvenRun()
    {
        agent.SetDestination(runStartPosition);
        currentRunSource = runDestination;
        transform.LookAt(runStartPosition);
    }

    private void StartOddRun()
    {
        agent.SetDestination(runDestination);
        currentRunSource = runStartPosition;
        transform.LookAt(runDestination);
    }

    void Update()
    {
        if (walking)
        {
            // The 0.1 tolerance counts as arrival; an exact match is unlikely with agent movement.
            if(Utility.GetDistance(agent.destination, transform.position)<0.1f)
            {
                walking = false;
                Debug.LogError("at walking");
                animator.SetTrigger(animNonStriking);
            }
        }
        if (runningBetweenWicket)
        {
            if (Utility.GetDistance(agent.destination, transform.position) < 0.1f)
            {
                // Arrival takes two frames: the first calls CompleteRun, and the next clears
                // runningBetweenWicket if the batsman is still within 0.1.
                if (waitingToGoNonstriker)
                {
                    CompleteRun();
                    waitingToGoNonstriker = false;
                }
                else
                {
                    runningBetweenWicket = false;
                }
            }
            else if (willJumpAtEnd)
            {
                // Because this branch comes before the bat check, a batsman set to jump never
                // places the bat. Diving sets batPlacedForRunEnd, which stops both checks for the
                // rest of the run.
                if (Utility.GetDistance(agent.destination, transform.position) < 5f && !batPlacedForRunEnd)
                {
                    DiveToCompleteRun();
                }
            }
            else if (Utility.GetDistance(agent.destination, transform.position) < 3f && !batPlacedForRunEnd)
            {
                PlaceBatOnGround();
            }
        }
    }

    private void CompleteRun()
    {
        // A dive has its own animation, so the non-striking idle is triggered only when no dive
        // was taken.
        if (!diveTaken)
        {
            animator.SetTrigger(animNonStriking);
        }
    }

    public void walkTo(Vector3 targetPosition)
    {
        animator.SetTrigger(animWalkProud);
        walking = true;
        agent.SetDestination(targetPosition);
    }


    public void DiveToCompleteRun()
    {
        if (!diveTaken)
        {
            batPlacedForRunEnd = true;
            animator.SetTrigger(animDive);
            // Speeds the agent up for the dive. The speed stays at 8 until EnableRunning or
            // walkToPavillion sets it again.
            agent.speed = 8;
            willJumpAtEnd = false;
            diveTaken = true;
        }
    }

    private void PlaceBatOnGround()
    {
        batPlacedForRunEnd = true;
        animator.SetTrigger(animRunPlacingBat);
    }

    public void CancelCurrentRun()
    {
        transform.LookAt(currentRunSource);
        agent.SetDestination(currentRunSource);
    }

    public bool HalfPitchCovered()
    {
        // True once the batsman is closer to the destination than to the end it left from, which
        // means past the midpoint.
        return Utility.GetDistance(transform.position, currentRunSource) > Utility.GetDistance(transform.position, agent.destination);
    }

    public bool JumpAble()
    {
        // Uses the same 5-unit limit that Update uses to start a dive.
        return Utility.GetDistance(transform.position, agent.destination) < 5;
    }

    public void AppealPhaseDestination(Vector3 destination)
    {
        agent.SetDestination(destination);
    }
}
