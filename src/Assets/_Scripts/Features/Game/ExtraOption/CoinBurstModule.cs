/*
 * Launches two lists of physics coins. The button only sets the Animator's "active" trigger. The
 * coroutines switch on each coin, enable its collider, hand its Rigidbody to physics and push it
 * with a force for its side. CoinBurstRoutine starts the left list, waits WAIT_ONE, then starts
 * the right list, so both sides then run at the same time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoinBurstModule : MonoBehaviour
{
    public Button button;
    private Animator animator;

    public List<GameObject> coinLeft;
    public List<GameObject> coinRight;

    /// <summary>
    /// Start overwrites both of these from side and upward.
    /// </summary>
    Vector3 forceLeft = new Vector3(300, 500, 0);
    Vector3 forceRight = new Vector3(-300, 500, 0);

    public float upward = 500;
    public float side = 300;
    public float interval = 0.2f;

    readonly int active = Animator.StringToHash("active");

    void Start()
    {
        animator = GetComponent<Animator>();
        button.onClick.AddListener(() =>
        {
            CoinBurstFunction();
        });

        forceLeft = new Vector3(side, upward, 0);
        // The right force is mirrored and uses half the side value: with side 300 and upward 500,
        // left is (300,500,0) and right is (-150,500,0).
        forceRight = new Vector3(-1f * (side / 2), upward, 0);
    }
    public void CoinBurstFunction()
    {
        animator.SetTrigger(active);
    }

    IEnumerator CoinBurstRoutine()
    {
        StartCoroutine(conBurstLeftRoutine());
        yield return Waitings.WAIT_ONE;
        StartCoroutine(conBurstRightRoutine());

        yield return Waitings.END_OF_FRAME;
    }

    IEnumerator conBurstLeftRoutine()
    {
        for (int i = 0; i < coinLeft.Count; i++)
        {
            coinLeft[i].SetActive(true);
            
            coinLeft[i].GetComponent<MeshCollider>().enabled = true;
            // The body must be non-kinematic before AddForce, since kinematic bodies ignore
            // applied forces.
            coinLeft[i].GetComponent<Rigidbody>().isKinematic = false;
            coinLeft[i].GetComponent<Rigidbody>().AddForce(forceLeft);
            yield return Waitings.WAIT_POINT_FIVE;
        }

        yield return Waitings.END_OF_FRAME;
    }
    IEnumerator conBurstRightRoutine()
    {
        for (int i = 0; i < coinRight.Count; i++)
        {
            coinRight[i].SetActive(true);
            coinRight[i].GetComponent<MeshCollider>().enabled = true;
            coinRight[i].GetComponent<Rigidbody>().isKinematic = false;
            coinRight[i].GetComponent<Rigidbody>().AddForce(forceRight);
            yield return Waitings.WAIT_POINT_FIVE;
        }

        yield return Waitings.END_OF_FRAME;
    }

    
}
