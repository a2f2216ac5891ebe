// Stand-in for the Unity engine's Time, Input, Screen and Debug: a fixed frame step with timeScale, the keys and
// pointer fed by the player, a phone screen's size, and the log.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public const float Step = 1f / 30f;
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        internal static void Reset() { timeScale = 1; deltaTime = unscaledDeltaTime = time = realtimeSinceStartup = 0; frameCount = 0; }
        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = Step;
            deltaTime = Step * timeScale;
            time += deltaTime;
            realtimeSinceStartup += Step;
        }
    }

    public enum KeyCode { None, A, B, D, E, F, I, J, K, L, M, O, Q, R, S, T, U, W, Y, Escape, LeftArrow, RightArrow }
    public enum TouchPhase { Began }
    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly List<KeyValuePair<KeyCode, bool>> queued = new List<KeyValuePair<KeyCode, bool>>();
        public static Vector3 mousePosition;
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException(nameof(index)); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return false; }

        /// The device: a key goes down at the next frame, or up.
        public static void Press(KeyCode key) { queued.Add(new KeyValuePair<KeyCode, bool>(key, true)); }
        public static void Release(KeyCode key) { queued.Add(new KeyValuePair<KeyCode, bool>(key, false)); }

        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); queued.Clear(); }
        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            var pending = new List<KeyValuePair<KeyCode, bool>>();
            foreach (var k in queued)
            {
                if (down.Contains(k.Key) || up.Contains(k.Key)) { pending.Add(k); continue; }
                if (k.Value && held.Add(k.Key)) down.Add(k.Key);
                if (!k.Value && held.Remove(k.Key)) up.Add(k.Key);
            }
            queued.Clear();
            queued.AddRange(pending);
        }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
    }

    public static class Debug
    {
        /// Set to see the game's log on the standard error.
        public static bool verbose = Environment.GetEnvironmentVariable("GAME_LOG") == "1";
        public static void Log(object message) { if (verbose) Console.Error.WriteLine(message); }
        public static void LogError(object message) { if (verbose) Console.Error.WriteLine("error: " + message); }
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text) { return false; }
    }
}
