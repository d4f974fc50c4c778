/*
 * Plays a high-five between the fielder flagged IamTheMan and an array neighbour. HighFiveRoutin
 * starts a coroutine that picks the pair and waits 0.4 s. It then places the partner 0.75 units
 * beside the flagged fielder, on the side nearer x = 0. It halts both NavMesh agents, turns the
 * two to face each other and fires highFive on both animators. Start must first cache the fielders
 * from FielderManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class FielderPseudoCutScene : MonoBehaviour
{
    NavMeshAgent agent1;
    NavMeshAgent agent2;

    private Animator theAnimator;
    private Animator closestAnimator;

    private Fielder[] fielders;
    private Fielder theMan;
    private Fielder closestMan;
    private FielderManager fielderManager;

    static readonly int animHighFive = Animator.StringToHash("highFive");
    // Start is called before the first frame update
    void Start()
    {
        fielderManager = RunTimeData.instance.FielderManager;
        fielders = fielderManager.getAllFielders();
    }

    public void HighFiveRoutin() {
        StartCoroutine(GoAndHighFiveRoutine());
    }

    IEnumerator GoAndHighFiveRoutine() {

        GetClosestFielder(fielders);
        theAnimator = theMan.GetComponent<Animator>();
        closestAnimator = closestMan.GetComponent<Animator>();
        agent1 = theAnimator.GetComponent<NavMeshAgent>();
        agent2 = closestAnimator.GetComponent<NavMeshAgent>();


        yield return new WaitForSeconds(0.4f);

        // x > 0 places the partner at x - 0.75, otherwise at x + 0.75; y and z are copied.
        if (theMan.transform.position.x > 0) {
            closestMan.transform.position = new Vector3(theMan.transform.position.x - 0.75f, theMan.transform.position.y, theMan.transform.position.z);
        }
        else {
            closestMan.transform.position = new Vector3(theMan.transform.position.x + 0.75f, theMan.transform.position.y, theMan.transform.position.z);
        }
        
        // Sending each agent to where it already stands halts its path so it does not drag the
        // fielder away.
        agent1.SetDestination(agent1.transform.position);
        agent2.SetDestination(agent2.transform.position);

        theMan.transform.LookAt(closestMan.transform);
        closestMan.transform.LookAt(theMan.transform);
        
        StartAnimation();
    }

    void StartAnimation() {
        theAnimator.SetTrigger(animHighFive);
        closestAnimator.SetTrigger(animHighFive);
        
    }

    void StopAnimation() {
    }

    /// <summary>
    /// The partner is the next fielder in the array, or the previous one when the flagged fielder
    /// is last; array order, not distance, decides it, and only the first flagged fielder counts.
    /// </summary>
    void GetClosestFielder(Fielder[] fielders) {
        int length = fielders.Length;
        for (int i = 0; i < length; i++) {
            if (fielders[i].IamTheMan) {
                theMan = fielders[i];
                if (i >= 0 && i < length - 1) {
                    closestMan = fielders[i + 1];
                    break;
                }
                else if (i == length - 1) {
                    closestMan = fielders[i - 1];
                    break;
                }
            }
           
        }
    }
}
