// Stand-in for the Unity engine's legacy Animation: clips come from the model's view file ("clips": {"name": {"length",
// "wrapMode", "events": [{"time", "functionName", "stringParameter", "intParameter", "floatParameter"}], "active":
// [{"time", "path", "value"}]}}); a playing clip advances in scaled time, sends its events to the object's scripts,
// switches children on and off, and ends after its length unless it loops.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, ClampForever = 8 }
    public enum PlayMode { StopSameLayer }

    public class AnimationEvent
    {
        public float time;
        public string functionName, stringParameter;
        public int intParameter;
        public float floatParameter;
        public bool hasInt, hasFloat;
    }

    public class AnimationClip : Object
    {
        public float length = 1;
        public WrapMode wrapMode;
        public List<AnimationEvent> events = new List<AnimationEvent>();
        public List<Switch> active = new List<Switch>();
        public class Switch { public float time; public string path; public bool value; }
    }

    public class AnimationState
    {
        internal AnimationClip clipData;
        public string name;
        public float time, speed = 1, weight = 1;
        public bool enabled;
        public WrapMode wrapMode;
        public AnimationClip clip { get { return clipData; } }
        public float length { get { return clipData.length; } }
        public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public AnimationClip clip;
        public WrapMode wrapMode;
        static readonly List<Animation> playing = new List<Animation>();

        void Awake()
        {
            View v = gameObject.view;
            if (v != null)
                foreach (var c in v.clips) { c.Value.name = c.Key; AddClip(c.Value, c.Key); if (clip == null) clip = c.Value; }
        }

        public void AddClip(AnimationClip c, string name)
        {
            states[name] = new AnimationState { name = name, clipData = c, wrapMode = c.wrapMode };
        }
        public AnimationState this[string name] { get { return states.TryGetValue(name, out AnimationState s) ? s : null; } }
        public IEnumerator GetEnumerator() { return new List<AnimationState>(states.Values).GetEnumerator(); }

        public bool isPlaying { get { foreach (var s in states.Values) if (s.enabled) return true; return false; } }
        public bool IsPlaying(string name) { return states.TryGetValue(name, out AnimationState s) && s.enabled; }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
        public bool Play(string name, PlayMode mode)
        {
            if (!gameObject.activeInHierarchy || !states.TryGetValue(name, out AnimationState s)) return false;
            foreach (var o in states.Values) if (o != s) o.enabled = false;
            s.enabled = true;
            s.time = 0;
            Fire(s, -1, 0);
            if (!playing.Contains(this)) playing.Add(this);
            return true;
        }
        public void PlayQueued(string name)
        {
            // Only one queued name is kept, so a second call while a clip plays replaces the
            // first, whereas Unity queues each call in turn.
            if (!isPlaying) Play(name); else queued = name;
        }
        string queued;
        /// <summary>
        /// Switches at once with no blending in this stub, unlike Unity, which fades the weights
        /// over 0.3 seconds.
        /// </summary>
        public void CrossFade(string name) { Play(name); }
        public void Stop() { foreach (var s in states.Values) { s.enabled = false; s.time = 0; } }
        public void Rewind() { foreach (var s in states.Values) s.time = 0; }
        /// <summary>
        /// Fire's window (time, time] is empty, so Sample does nothing in this stub, whereas Unity
        /// applies the pose of each enabled state.
        /// </summary>
        public void Sample() { foreach (var s in states.Values) if (s.enabled) Fire(s, s.time, s.time); }

        internal static void Tick()
        {
            foreach (Animation a in playing.ToArray())
            {
                if (a.destroyed || !a.gameObject.activeInHierarchy) { playing.Remove(a); continue; }
                if (!a.enabled) continue;
                foreach (AnimationState s in new List<AnimationState>(a.states.Values))
                {
                    if (!s.enabled) continue;
                    float from = s.time;
                    s.time += Time.deltaTime * s.speed;
                    WrapMode wrap = s.wrapMode != WrapMode.Default ? s.wrapMode : a.wrapMode;
                    if (s.time >= s.length && s.length > 0 && wrap == WrapMode.Loop)
                    {
                        a.Fire(s, from, s.length);
                        s.time -= s.length;
                        from = -1;
                    }
                    a.Fire(s, from, Mathf.Min(s.time, s.length));
                    if (s.time >= s.length && wrap != WrapMode.Loop && wrap != WrapMode.ClampForever) { s.enabled = false; s.time = 0; }
                }
                if (!a.isPlaying && a.queued != null) { string next = a.queued; a.queued = null; a.Play(next); }
                if (!a.isPlaying) playing.Remove(a);
            }
        }

        /// Runs what the clip does in (from, to]: its events and its switches of children.
        void Fire(AnimationState s, float from, float to)
        {
            foreach (AnimationClip.Switch w in s.clip.active)
                if (w.time > from && w.time <= to)
                {
                    Transform t = transform.Find(w.path);
                    if (t) t.gameObject.SetActive(w.value);
                }
            foreach (AnimationEvent e in s.clip.events)
                if (e.time > from && e.time <= to && s.enabled)
                {
                    object arg = e.stringParameter != null ? e.stringParameter : e.hasFloat ? (object)e.floatParameter : e.hasInt ? (object)e.intParameter : null;
                    if (arg == null) gameObject.SendMessage(e.functionName); else gameObject.SendMessage(e.functionName, arg);
                }
        }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;
        public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }
        public Keyframe this[int index] { get { return keys[index]; } }
        public float Evaluate(float t)
        {
            if (keys.Length == 0) return 0;
            if (t <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (t <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    float u = (t - a.time) / (b.time - a.time);
                    // Between keys this stub eases by a fixed smoothstep u*u*(3-2u) with no
                    // tangents, unlike Unity's curves; going from value 0 to 10, a quarter of the
                    // way gives 1.5625 and halfway gives 5.
                    return a.value + (b.value - a.value) * u * u * (3 - 2 * u);
                }
            return keys[keys.Length - 1].value;
        }
    }
}
