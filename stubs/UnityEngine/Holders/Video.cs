// Stand-in for Unity's video (UnityEngine.Video.VideoPlayer): a plain holder; Play reaches the loop point on the
// next frame, as if the video had been seen to its end.

namespace UnityEngine.Video
{
    public partial class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        int plays;

        public bool isPlaying { get; private set; }
        public bool isPrepared { get; private set; }

        /// <summary>
        /// Prepared at once here; Unity prepares asynchronously.
        /// </summary>
        public void Prepare() { isPrepared = true; }
        public void Play()
        {
            isPrepared = isPlaying = true;
            int play = ++plays;
            EngineLoop.Post(() =>
            {
                if (!this || play != plays || !isPlaying) return;
                isPlaying = false;
                loopPointReached?.Invoke(this);
            });
        }
        public void Stop() { isPlaying = false; }
    }
}
