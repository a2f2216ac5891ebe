// Stand-in for the Unity engine's Application, SceneManager, AsyncOperation, WWW and PlayerPrefs: the phone platform,
// its folders, scene loading with the engine's part of building each scene's objects, and local files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { Android }

    public static class Application
    {
        /// <summary>
        /// Always Android in this stub, whatever machine runs it, unlike Unity, which reports the
        /// platform the game is running on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// Where the save and settings live: set by the player (its option) and by each test.
        public static string persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "save");
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        /// The project's folder, which holds StreamingAssets/ and Resources/.
        public static string dataPath = FindProject();
        public static int targetFrameRate;
        public static bool runInBackground;
        public static string loadedLevelName { get { return SceneManagement.SceneManager.GetActiveScene().name; } }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
        public static AsyncOperation LoadLevelAsync(string name) { return SceneManagement.SceneManager.LoadSceneAsync(name); }
        public static void Quit() { Engine.Quit(); }

        static string FindProject()
        {
            for (string d = AppContext.BaseDirectory; d != null; d = Path.GetDirectoryName(d))
                if (Directory.Exists(Path.Combine(d, "StreamingAssets")) && Directory.Exists(Path.Combine(d, "src"))) return d;
            return Directory.GetCurrentDirectory();
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal string scene;
        internal bool loaded;
        public bool allowSceneActivation = true;
        public bool isDone { get { return loaded; } }
    }

    public class WWW
    {
        public readonly byte[] bytes;
        public WWW(string url)
        {
            string path = url.StartsWith("file://") ? url.Substring(7) : url;
            // Reads the file at once and gives empty bytes if it cannot, unlike Unity's WWW, which
            // loads in the background and reports a failure in its error field; isDone is
            // therefore always true here.
            try { bytes = File.ReadAllBytes(path); } catch (Exception) { bytes = new byte[0]; }
        }
        public bool isDone { get { return true; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string PrefsFile { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }
        static Dictionary<string, string> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, string>();
                if (File.Exists(PrefsFile))
                    foreach (string line in File.ReadAllLines(PrefsFile))
                    {
                        int i = line.IndexOf('=');
                        if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
                    }
                return values;
            }
        }
        internal static void Reset() { values = null; }
        public static int GetInt(string key, int defaultValue) { return Values.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }
        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
            Directory.CreateDirectory(Application.persistentDataPath);
            // Every SetInt rewrites the whole file straight away, whereas Unity writes prefs to
            // disk on PlayerPrefs.Save or on quitting.
            File.WriteAllLines(PrefsFile, Values.Select(p => p.Key + "=" + p.Value));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static string active = "";
        static readonly List<AsyncOperation> pending = new List<AsyncOperation>();
        /// The engine's part of loading a scene: creates the scene's root objects (set by the player).
        public static Action<string> sceneBuilder;
        /// Scene names in build order, for OnLevelWasLoaded's index.
        public static List<string> buildScenes = new List<string>();

        internal static void Reset() { active = ""; pending.Clear(); PlayerPrefs.Reset(); }
        public static Scene GetActiveScene() { return new Scene { name = active }; }
        public static void LoadScene(string name) { pending.Add(new AsyncOperation { scene = name }); }
        public static AsyncOperation LoadSceneAsync(string name)
        {
            var op = new AsyncOperation { scene = name };
            pending.Add(op);
            return op;
        }

        /// Loads the first scene at once (the start scene).
        public static void Start(string name) { Load(name); }

        internal static void EndOfFrame()
        {
            foreach (AsyncOperation op in pending.ToArray())
            {
                if (!op.allowSceneActivation) continue;
                pending.Remove(op);
                Load(op.scene);
                op.loaded = true;
                break;
            }
        }

        static void Load(string name)
        {
            Engine.UnloadScene();
            active = name;
            Engine.BeginDeferAwake();
            sceneBuilder?.Invoke(name);
            Engine.EndDeferAwake(null);
            Engine.LevelLoaded(Math.Max(0, buildScenes.IndexOf(name)));
        }
    }
}
