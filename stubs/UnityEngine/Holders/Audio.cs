// Stand-in for Unity's audio (AudioSource, AudioClip, AudioMixerGroup, AudioMixerSnapshot): plain holders of what
// they are told; nothing is heard.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public bool UnloadAudioData() { return true; }
    }

    public class AudioSource : Behaviour
    {
        bool playing, paused;
        [field: SerializeField] public AudioClip clip { get; set; }
        [field: SerializeField] public float volume { get; set; } = 1f;
        [field: SerializeField] public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        /// <summary>
        /// Stays true after Play until Stop is called, since no clip ever ends here; in Unity it
        /// turns false when a non-looping clip finishes.
        /// </summary>
        public bool isPlaying { get { return playing && !paused; } }

        public void Play() { playing = clip != null; paused = false; }
        public void Stop() { playing = paused = false; }
        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }
        public void PlayOneShot(AudioClip clip) { }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object { }

    public class AudioMixerSnapshot : Object
    {
        public void TransitionTo(float timeToReach) { }
    }
}
