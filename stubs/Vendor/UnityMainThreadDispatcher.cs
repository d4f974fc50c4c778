// Stand-in for the UnityMainThreadDispatcher package: Enqueue runs the coroutine on the main thread from the next frame.
using System.Collections;
using UnityEngine;

public class UnityMainThreadDispatcher : MonoBehaviour
{
    static UnityMainThreadDispatcher instance;

    public static UnityMainThreadDispatcher Instance()
    {
        // Creates the object when none exists; the package throws instead.
        if (instance == null)
        {
            instance = new GameObject("UnityMainThreadDispatcher").AddComponent<UnityMainThreadDispatcher>();
            DontDestroyOnLoad(instance.gameObject);
        }
        return instance;
    }

    public void Enqueue(IEnumerator action)
    {
        EngineLoop.Post(() => StartCoroutine(action));
    }
}
