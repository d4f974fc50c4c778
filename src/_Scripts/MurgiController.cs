using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class MurgiController : MonoBehaviour
{
    NavMeshAgent agent;
    Animator animator;
    public float wanderRadius = 3f;

    private void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
    }

    public void StartingBehavior(Vector3 destination)
    {
        StartCoroutine(WanderingRoutine(destination));
    }

    IEnumerator WanderingRoutine(Vector3 destination)
    {
        Vector3 target = destination + new Vector3(Random.Range(-wanderRadius, wanderRadius), 0, Random.Range(-wanderRadius, wanderRadius));
        agent.speed = 1.5f;
        agent.SetDestination(target);
        animator.SetTrigger("walk");

        while (Vector3.Distance(transform.position, target) > 0.5f)
        {
            yield return Waitings.END_OF_FRAME;
        }

        animator.SetTrigger("idle");
        yield return Waitings.WAIT_THREE;
        gameObject.SetActive(false);
    }
}
