/*
 * Moves a character with a NavMeshAgent between the start, display and end transforms and plays
 * idle animations once it arrives. WalkToSpotLight walks it to the display spot. On arrival,
 * IdleAnimation turns it to face the camera and starts a repeating random idle.
 * WalkAwayFromSpotLight walks it to the end spot while a second coroutine moves it back to start
 * and deactivates it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class PlayerCreationNewModel : MonoBehaviour
{
    private NavMeshAgent agent;
    private Animator animator;
    public Transform start;
    public Transform display;
    public Transform end;
    public Transform theCamera;

    /// <summary>
    /// Set by WalkToSpotLight; it picks the range of idle variants.
    /// </summary>
    bool isMale;

    private void Awake()
    {
        agent = transform.GetComponent<NavMeshAgent>();
        animator = transform.GetComponent<Animator>();
    }

    // Start is called before the first frame update
    private void Start()
    {

    }

    public void WalkToSpotLight(bool ismale)
    {
        isMale = ismale;
        StartCoroutine(WalkingToLocation(display.position));
    }

    IEnumerator ResetToStartLocation()
    {
        yield return Waitings.WAIT_TWO;
        transform.position = start.position;
        gameObject.SetActive(false);
    }

    public void WalkAwayFromSpotLight()
    {
        StartCoroutine(WalkingToLocation(end.position));
        StartCoroutine(ResetToStartLocation());
    }

    public void IdleAnimation()
    {
        agent.speed = 0;

        int rand = 0;
        if (isMale)
        {
            // Random.Range with ints excludes the upper bound, so male variants are 0 to 7 and
            // female variants 8 to 10.
            rand = Random.Range(0, 8);
        }
        else
        {
            rand = Random.Range(8, 11);
        }
        transform.LookAt(theCamera);
        animator.SetFloat("selectionIdleFloat", rand);
        animator.SetTrigger("selectionIdle");
       agent.SetDestination(transform.position);
        // A new random idle plays every 5 seconds, starting after 5; WalkingToLocation cancels it,
        // so these repeats do not run during a walk.
        InvokeRepeating("PlayIdleAnimation", 5, 5);
    }

    IEnumerator WalkingToLocation(Vector3 location)
    {
        CancelInvoke("PlayIdleAnimation");
        agent.speed = 2;
        transform.LookAt(location);
        agent.SetDestination(location);
        animator.SetFloat("walkSpeed", 1);
        animator.SetTrigger("walk");
        yield return new WaitForEndOfFrame();
        // Waits until the character is within 0.2 units of the target; a target the agent never
        // reaches keeps this loop running.
        while (Vector3.Distance(transform.position, location) > 0.2f)
        {
            yield return new WaitForEndOfFrame();
        }

        IdleAnimation();
    }

    private void PlayIdleAnimation()
    {
        int rand = 0;
        if (isMale)
        {
            rand = Random.Range(0, 8);
        }
        else
        {
            rand = Random.Range(8, 11);
        }
        animator.SetFloat("selectionIdleFloat",  rand);
        animator.SetTrigger("selectionIdle");
    }
}
