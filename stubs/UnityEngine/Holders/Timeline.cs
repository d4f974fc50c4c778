// Stand-in for Unity's timeline (UnityEngine.Playables.PlayableDirector, UnityEngine.Timeline.TimelineClip):
// plain holders of what they are told; no timeline is played.
namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    public class PlayableDirector : Behaviour
    {
        public PlayState state { get; private set; }
        public void Play() { state = PlayState.Playing; }
        public void Stop() { state = PlayState.Paused; }
    }
}

namespace UnityEngine.Timeline
{
    public class TimelineClip { }
}
