// Stand-in for Unity's animation (Animator, AnimatorStateInfo, RuntimeAnimatorController): plain holders of what
// they are told. Clips are art and are not rebuilt; the start program's scene table names a clip's animation event
// on its animator (AddEvent).
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    public struct AnimatorClipInfo { }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state, float normalizedTime, float length)
        {
            this.state = state;
            this.normalizedTime = normalizedTime;
            this.length = length;
        }
        public float normalizedTime { get; }
        public float length { get; }
        public bool IsName(string name) { return state != null && (name == state || name == "Base Layer." + state); }
    }

    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        readonly HashSet<string> triggers = new HashSet<string>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly List<KeyValuePair<string, string>> events = new List<KeyValuePair<string, string>>();
        string state;
        float stateProgress, stateSince = Time.time, speedValue = 1f;
        const float StateLength = 1f;

        [field: SerializeField] public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        [field: SerializeField] public bool applyRootMotion { get; set; }
        public float speed
        {
            get { return speedValue; }
            set { stateProgress += (Time.time - stateSince) * speedValue; stateSince = Time.time; speedValue = value; }
        }

        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name) hash = (hash ^ c) * 16777619;
            lock (names) names[(int)hash] = name;
            return (int)hash;
        }
        static string NameOf(int hash)
        {
            lock (names) return names.TryGetValue(hash, out string name) ? name : hash.ToString();
        }

        // A clip's animation event, as the scene table names it: on this trigger, state or bool, the clip calls the
        // method on the animator's object when it ends.
        public void AddEvent(string triggerOrState, string method) { events.Add(new KeyValuePair<string, string>(triggerOrState, method)); }

        void Raise(string name)
        {
            foreach (KeyValuePair<string, string> e in events)
                if (e.Key == name)
                    foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                        if (b.GetType().GetMethod(e.Value, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) != null)
                            b.Invoke(e.Value, StateLength);
        }

        // Unity plays an animator's default state when its object is set active; the table names that state's events by this name.
        public const string DefaultState = "Default";
        internal void Activated() { Raise(DefaultState); }

        // A trigger or a played state starts a new state: its normalized time runs from 0 at the animator's speed.
        void Enter(string name, string newState)
        {
            if (newState != null) state = newState;
            stateProgress = 0f;
            stateSince = Time.time;
            Raise(name);
        }

        public void SetTrigger(string name) { triggers.Add(name); Enter(name, null); }
        public void SetTrigger(int id) { SetTrigger(NameOf(id)); }
        public void ResetTrigger(string name) { triggers.Remove(name); }
        public void ResetTrigger(int id) { ResetTrigger(NameOf(id)); }
        public void SetBool(string name, bool value)
        {
            bools[name] = value;
            if (value) Raise(name);
        }
        public void SetBool(int id, bool value) { SetBool(NameOf(id), value); }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
        public bool GetBool(int id) { return GetBool(NameOf(id)); }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public void SetFloat(int id, float value) { SetFloat(NameOf(id), value); }
        public void Play(string stateName) { Enter(stateName, stateName); }
        public void Play(int stateNameHash) { Play(NameOf(stateNameHash)); }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            float progress = stateProgress + (Time.time - stateSince) * speedValue;
            return new AnimatorStateInfo(state, progress / StateLength, StateLength);
        }
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[1]; }
    }
}
