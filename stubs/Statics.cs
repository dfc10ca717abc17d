// Plain stand-in for the engine's static services: time, input, screen, application and scene
// loading, saved preferences, resources, the immediate-mode GUI (recorded, not drawn) and
// screenshots (blank placeholder files).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Escape, Space, Return, Tab, Backspace, UpArrow, DownArrow, LeftArrow, RightArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
        public static float time;
        public static float fixedDeltaTime = 0.02f;
        public static float maximumDeltaTime = 1f / 3f;

        internal static void Reset()
        {
            timeScale = 1f;
            deltaTime = time = 0f;
            fixedDeltaTime = 0.02f;
            maximumDeltaTime = 1f / 3f;
        }
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) { return Engine.Keys.Contains(key); }

        public static bool GetKeyDown(KeyCode key) { return Engine.KeysDown.Contains(key); }

        public static bool anyKeyDown { get { return Engine.KeysDown.Count > 0 || Engine.Touches.Any(t => t.phase == TouchPhase.Began); } }

        public static Touch[] touches { get { return Engine.Touches.ToArray(); } }

        public static int touchCount { get { return Engine.Touches.Count; } }

        /// <summary>
        /// An axis name that was never set gives 0 in this stub, unlike Unity, which throws an
        /// ArgumentException for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return Engine.Axes.TryGetValue(axisName, out v) ? v : 0f; }

        public static Vector3 acceleration { get { return Engine.Acceleration; } }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool lockCursor;

        /// <summary>
        /// The fullscreen argument is ignored here; Unity also switches the window into or out of
        /// fullscreen.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Application
    {
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate = -1;

        public static int loadedLevel { get { return Engine.SceneIndex; } }

        public static string loadedLevelName { get { return Engine.SceneName; } }

        public static void LoadLevel(int index) { Engine.RequestLoad(index.ToString()); }

        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
    }

    /// <summary>
    /// Empty in this stub: Unity's AsyncOperation carries members such as isDone, progress and
    /// allowSceneActivation, none of which exist here.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        // In the example the prefs live in a file, as a device keeps them between launches.
        public static string File
        {
            get { return file; }
            set
            {
                file = value;
                values.Clear();
                if (file == null || !System.IO.File.Exists(file)) return;
                foreach (string line in System.IO.File.ReadAllLines(file))
                {
                    string[] p = line.Split('\t');
                    if (p.Length != 3) continue;
                    if (p[0] == "i") values[p[1]] = int.Parse(p[2]);
                    else if (p[0] == "f") values[p[1]] = float.Parse(p[2], System.Globalization.CultureInfo.InvariantCulture);
                    else values[p[1]] = p[2];
                }
            }
        }

        static T Get<T>(string key, T defaultValue) { object v; return values.TryGetValue(key, out v) && v is T t ? t : defaultValue; }

        static void Set(string key, object value)
        {
            values[key] = value;
            if (file == null) return;
            System.IO.File.WriteAllLines(file, values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + p.Key + "\t"
                + (p.Value is float f ? f.ToString("R", System.Globalization.CultureInfo.InvariantCulture) : p.Value.ToString())));
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }

        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }

        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }

        public static void SetInt(string key, int value) { Set(key, value); }

        public static void SetFloat(string key, float value) { Set(key, value); }

        public static void SetString(string key, string value) { Set(key, value ?? string.Empty); }

        /// <summary>
        /// Only the in-memory values are cleared and the file keeps its lines until the next Set
        /// rewrites it, whereas Unity's DeleteAll removes every key from the stored preferences.
        /// </summary>
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Resources
    {
        public static Object Load(string path) { Object o; return Engine.prefabs.TryGetValue(path, out o) ? o : null; }
    }

    public class GUIStyle
    {
        public int fontSize;
    }

    public class GUISkin : Object { }

    public class GUITexture : Behaviour { }

    public static class GUI
    {
        public static int depth;

        static string Area(Rect r) { return "(" + Mathf.RoundToInt(r.x) + "," + Mathf.RoundToInt(r.y) + " " + Mathf.RoundToInt(r.width) + "x" + Mathf.RoundToInt(r.height) + ")"; }

        public static void Label(Rect position, string text) { Engine.Gui.Add("label " + Area(position) + " " + text); }

        /// <summary>
        /// The style is ignored, so the recorded line is the same as without it; Unity draws the
        /// label with the style's font size and look.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }

        public static void DrawTexture(Rect position, Texture image)
        {
            Engine.Gui.Add("texture " + Area(position) + " " + (image == null ? "(none)" : image.name));
        }
    }

    public static class ScreenCapture
    {
        /// <summary>
        /// superSize is ignored and an empty file is written at once, where Unity saves a PNG of
        /// the frame scaled up by that factor.
        /// </summary>
        public static void CaptureScreenshot(string filename, int superSize)
        {
            System.IO.File.WriteAllBytes(filename, new byte[0]);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex.ToString()); }

        public static void LoadScene(string sceneName) { Engine.RequestLoad(sceneName); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Engine.RequestLoad(sceneBuildIndex.ToString());
            return new AsyncOperation();
        }
    }
}
