/*
 * Drives one NavMeshAgent pedestrian. WalkToLocation starts a walk to a point, and the object
 * switches itself off on arrival. A Ball collision interrupts the walk with a reaction, a sound
 * and analytics event chosen by isMale, and, for the male, a feedback overlay, then restarts the
 * same walk. The hit path reuses the mainDestination and isMale values that WalkToLocation stored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class NPCController : MonoBehaviour
{
    NavMeshAgent agent;
    Animator animator;
    /// <summary>
    /// Hash of the "hit" trigger, which is set on the feedback panel's Animator rather than on this
    /// NPC.
    /// </summary>
    int HIT = Animator.StringToHash("hit");
    private Vector3 mainDestination;
    private Vector3 frontSide;
    RunTimeData runTimeData;
    IAudioController audioController;
    Animator feedBackAnimator;
    Transform npcFeedbackPanel;
    Image bgDark;
    private bool isMale;

    private void Awake()
    {
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponent<Animator>();
        runTimeData = RunTimeData.instance;
        // LookAt treats this as a world position, so a hit NPC turns toward the point (1,0,0), not
        // along the x axis.
        frontSide = new Vector3(1, 0, 0);
        audioController = AudioController.GetAudioController();
    }


    private void OnCollisionEnter(Collision collision)
    {
        
        if (collision.collider.GetComponent<Ball>() != null)
        {
            BallHitFunction();
        }
       
    }


    public void WalkToLocation(Vector3 destination, bool isMale)
    {
        mainDestination = destination;
        this.isMale = isMale;
        StartCoroutine(WalkingRoutine(destination));
    }


    IEnumerator WalkingRoutine(Vector3 destination)
    {
        
        agent.speed = 1;
        agent.SetDestination(destination);
        animator.SetTrigger("walk");

        // Polled once per frame; arrival means being within 1 unit of the target, measured in 3D.
        while (Vector3.Distance(transform.position, destination) > 1)
        {
            yield return Waitings.END_OF_FRAME;
        }

        IdleAnimation();
    }


    public void IdleAnimation()
    {
        agent.speed = 0;
        agent.SetDestination(transform.position);
        agent.transform.LookAt(mainDestination);
        animator.SetTrigger("idle");
        // Deactivating the object hides this NPC and stops its coroutines.
        gameObject.SetActive(false);
    }


    public void ReactToHit()
    {
        agent.speed = 0;
        agent.SetDestination(transform.position);
        agent.transform.LookAt(frontSide);
        animator.SetTrigger("react");
    }

    void BallHitFunction()
    {
        if (isMale)
        {
            audioController.PlayMinigameSounds(MinigameSounds.NPCOLDMAN);

        }
        else
        {
            audioController.PlayMinigameSounds(MinigameSounds.NPCOLDWOMAN);
        }
        // Fetched on every hit from RunTimeData; child index 2 of the panel must hold an Animator.
        GetFeedbackPanelComponents();
        StartCoroutine(BallHitRoutine());

        if (isMale)
        {
            AnalyticsManager.Controller().OldManHit();
        }
        else
        {
            AnalyticsManager.Controller().OldWomanHit();
        }
    }

    IEnumerator BallHitRoutine()
    {
        
        ReactToHit();
        if (isMale)
        {
            bgDark.enabled = true;
            feedBackAnimator.gameObject.SetActive(true);
            feedBackAnimator.SetTrigger(HIT);
            yield return Waitings.WAIT_ONE_POINT_FIVE;
            bgDark.enabled = false;
            feedBackAnimator.gameObject.SetActive(false);
        }
        else
        {
            yield return Waitings.WAIT_TWO;
        }
        
    
        // Resumes the walk to the stored goal with the same isMale, so the NPC still disappears on
        // arrival.
        WalkToLocation(mainDestination,isMale);
    }

    void GetFeedbackPanelComponents()
    {
        npcFeedbackPanel = RunTimeData.instance.NPCFeedbackPanel;
        bgDark = npcFeedbackPanel.GetComponent<Image>();
        feedBackAnimator = npcFeedbackPanel.GetChild(2).GetComponent<Animator>();
    }
}
