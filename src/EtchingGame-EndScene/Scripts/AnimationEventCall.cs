/*
 * Exposes an animation event hook that fires an inspector-wired UnityEvent.
 */
using UnityEngine;
using UnityEngine.Events;

public class AnimationEventCall : MonoBehaviour
{
    public UnityEvent OnAnimationEventCall;

    public void AnimationEvent()
    {
        OnAnimationEventCall.Invoke();
    }
}
