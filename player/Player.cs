// The start: does the engine's part on the phone and no more. It builds each scene's root objects with the project's
// components, as the engine would from the scene, runs the frames, and plays the device from typed lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Loader;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    public const string StartScene = "Start";

    public static void BuildScene(string name)
    {
        switch (name)
        {
            case StartScene:
                foreach (string root in new[] { "EngineFramework", "Scene0Test", "ObvaVikSDK", "TDController", "AudioManager" })
                    Resources.Placeholder(root);
                break;
            case "Loading":
                Resources.Placeholder("Loading");
                break;
            case "Lobby":
                UICanvas();
                Resources.Placeholder("UILobby");
                break;
            case "Fight":
                foreach (string root in new[] { "UIBattle", "GameLayer", "Hud", "ScreenFade", "SceneEffects" })
                    Resources.Placeholder(root);
                Resources.Placeholder("Main Camera", "Camera", "FollowTarget", "CameraDelay").tag = "MainCamera";
                UICanvas();
                break;
        }
    }

    /// The canvas with the window roots that UIWindowManager finds after each scene load (windows, the guide, tips).
    static void UICanvas()
    {
        Transform canvas = Resources.Placeholder("UICanvas", "Canvas", "CanvasScaler").transform;
        foreach (string root in new[] { "FixedUIRoot", "NormalUIRoot", "PopupUIRoot" })
            Resources.Placeholder(root).transform.SetParent(canvas, false);
    }

    /// Starts the game as on the phone: the start scene, then frames until the lobby has opened.
    public static void Start(string saveFolder)
    {
        Engine.Reset();
        Application.persistentDataPath = System.IO.Path.GetFullPath(saveFolder);
        Directory.CreateDirectory(Application.persistentDataPath);
        Resources.scripts = AssemblyLoadContext.GetLoadContext(typeof(Player).Assembly).LoadFromAssemblyName(new System.Reflection.AssemblyName("Game"));
        SceneManager.sceneBuilder = BuildScene;
        SceneManager.buildScenes = new List<string> { StartScene, "Loading", "Lobby", "Fight" };
        SceneManager.Start(StartScene);
        for (int i = 0; i < 900 && Application.loadedLevelName != "Lobby" && !Engine.quitting; i++)
            Engine.Frame();
        Engine.Frames(30);
    }

    /// Runs one typed line of the device; returns what it prints.
    public static string Run(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "tap":
            case "down":
            case "up":
                // down and up may end in a screen point X Y, in pixels, where the finger is.
                string[] parts = arg.Split(' ');
                Vector2? at = null;
                if (words[0] != "tap" && parts.Length > 2 && float.TryParse(parts[^2], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                    && float.TryParse(parts[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
                {
                    at = new Vector2(x, y);
                    arg = string.Join(" ", parts[..^2]);
                }
                GameObject target = Find(arg);
                if (target == null)
                    return "no active object at " + arg;
                if (words[0] == "tap") Pointer.Tap(target);
                else if (words[0] == "down") Pointer.Down(target, at);
                else Pointer.Up(target, at);
                Engine.Frame();
                return "";
            case "key":
                if (!Enum.TryParse(arg, true, out KeyCode key))
                    return "no key named " + arg;
                Input.Press(key);
                Engine.Frame();
                Input.Release(key);
                Engine.Frame();
                return "";
            case "wait":
                if (!int.TryParse(arg, out int frames))
                    return "not a number of frames: " + arg;
                Engine.Frames(frames);
                return "";
            case "screen":
                return Screen();
            case "quit":
                Application.Quit();
                return "";
            case "":
                return "";
        }
        return "unknown command: " + line;
    }

    /// The active object at a hierarchy path; "Name#N" is the Nth active object of that name among its siblings.
    public static GameObject Find(string path)
    {
        IEnumerable<Transform> level = UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.parent == null);
        Transform found = null;
        foreach (string part in path.Split('/'))
        {
            string[] name = part.Split('#');
            int n = 1;
            if (name.Length > 1 && !int.TryParse(name[1], out n))
                return null;
            found = level.Where(t => t.name == name[0] && t.gameObject.activeInHierarchy).Skip(n - 1).FirstOrDefault();
            if (found == null)
                return null;
            level = found.Cast<Transform>();
        }
        return found.gameObject;
    }

    /// What the screen shows: the active objects' texts, images and what takes a click (buttons, click listeners), by path.
    public static string Screen()
    {
        var lines = new List<string>();
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject))
        {
            Text text = go.GetComponents<Text>().FirstOrDefault();
            Image image = go.GetComponents<Image>().FirstOrDefault();
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
                lines.Add(Path(go.transform) + ": " + text.text);
            if (image != null && image.enabled && image.sprite != null)
                lines.Add(Path(go.transform) + ": [" + image.sprite.name + "]");
            if (Pointer.TakesClick(go))
                lines.Add(Path(go.transform) + ": (button)");
        }
        return string.Join("\n", lines);
    }

    static string Path(Transform t)
    {
        return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
    }
}
