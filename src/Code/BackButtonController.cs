/*
 * Routes the Escape key to the most recently added subscriber held on a stack. Subscribers push
 * themselves when a panel opens and pop themselves when it closes. This class only peeks, so the
 * subscriber's BackPressed must do the pop.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackButtonController : MonoBehaviour
{
    public static BackButtonController backController;

    private Stack<IBackButtonSubscriber> subscribers;

    private void Awake()
    {
        // Only the first instance is published; later ones still build their own stack and persist
        // across scenes.
        if (backController == null)
        {
            backController = this;
        }

        this.subscribers = new Stack<IBackButtonSubscriber>();
        DontDestroyOnLoad(this.gameObject);
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && this.subscribers.Count > 0)
        {
            this.subscribers.Peek().BackPressed();
        }
    }

    public void AddSubscriber(IBackButtonSubscriber subscriber)
    {
        // Contains scans the whole stack, so an entry anywhere in it is not pushed again.
        if (!this.subscribers.Contains(subscriber))
        {
            this.subscribers.Push(subscriber);
        }
    }

    public void PopBackButtonSubscriber()
    {
        if (this.subscribers.Count > 0)
        {
            // Popping an empty stack is ignored instead of throwing InvalidOperationException.
            this.subscribers.Pop();
        }
    }
}
