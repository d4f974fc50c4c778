/*
 * Waits frame by frame until isTest is set from outside, then shows holder and starts two threads.
 * One lowers timerCount by one each second while isTest stays true. The other hands Set to the
 * main-thread dispatcher, so timerText is written only from Unity's main thread. Set copies the
 * count once a second for thirty seconds and hides holder once isTest is false. OnDestroy clears
 * isTest, which ends the counting loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Threading;
using UnityEngine.UI;

public class Dontknow : MonoBehaviour
{
    public bool isTest;
    public GameObject holder;

    private int timerCount;

    public Text timerText;



    // Start is called before the first frame update
    void Start()
    {

        StartCoroutine(StartThreadsWhenTested());
    }
    IEnumerator StartThreadsWhenTested()
    {
        while (!isTest)
        {
            yield return new WaitForEndOfFrame();
            Debug.Log(isTest);
        }

        holder.SetActive(true);

        ThreadStart threadStart = new ThreadStart(Test);
        Thread thread = new Thread(threadStart);
        thread.Start();
        Thread mainThreadCaller = new Thread(new ThreadStart(ExampleMainThreadCall));
        mainThreadCaller.Start();
        
    }

    void Test()
    {
        while (isTest)
        {
            // The count only goes down from its start value, so after three seconds it reads -3.
            timerCount--;
            Thread.Sleep(1000);
            Debug.Log(timerCount);
        }
    }


    void OnDestroy()
    {
        isTest = false;
    }

    IEnumerator Set()
    {
        yield return new WaitForEndOfFrame();
        Debug.Log("Is fucking Called");
        for (int i = 0; i < 30; i++)
        {
            yield return new WaitForSeconds(1);
            timerText.text = timerCount.ToString();
            if (!isTest)
            {
                holder.SetActive(false);
            }
        }
    }

    public void ExampleMainThreadCall()
    {
        UnityMainThreadDispatcher.Instance().Enqueue(Set());
        Debug.Log("This is executed from the main thread");
    }
}
