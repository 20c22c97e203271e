// Stand-in for the Unity engine's runtime services: Time, Debug, Application, PlayerPrefs (kept in a
// file under persistentDataPath), Input (set by the host through Engine), Resources (assets built by
// code the host registers), SceneManager, WaitForSeconds and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        /// <summary>
        /// Fixed at 1 and read-only in this stub, unlike Unity, where timeScale can be set to slow,
        /// speed up or pause scaled time.
        /// </summary>
        public static float timeScale { get { return 1f; } }

        /// <summary>Game time: the host's frames are its clock.</summary>
        public static float realtimeSinceStartup { get { return time; } }

        internal static void Advance(float dt)
        {
            deltaTime = dt;
            time += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            deltaTime = 0;
            time = 0;
            frameCount = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        /// <summary>
        /// Always true in this stub, unlike Unity, where it is false in the editor outside play
        /// mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }

        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        /// <summary>The folder named by the GAME_DATA_DIR setting, else PersistentData beside the program.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                return string.IsNullOrEmpty(dir) ? Path.Combine(AppContext.BaseDirectory, "PersistentData") : dir;
            }
        }
    }

    /// <summary>Kept in persistentDataPath/PlayerPrefs.txt, one "key, type, value" line each.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> s_Values;

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        private static Dictionary<string, string> Values
        {
            get
            {
                if (s_Values == null)
                {
                    s_Values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) s_Values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                        }
                    }
                }
                return s_Values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }

        public static void SetString(string key, string value) { Set(key, value); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }

        private static void Set(string key, string value)
        {
            Values[key] = value;
            // Each Set rewrites the whole file at once in this stub, unlike Unity, which keeps
            // changes in memory until Save is called or the application quits.
            Save();
        }

        internal static void Reload() { s_Values = null; }
    }

    public enum KeyCode
    {
        None,
        X,
    }

    /// <summary>The pointer stands for the mouse and the first touch; no keyboard is attached.</summary>
    public static class Input
    {
        internal static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
        private static bool s_Button, s_Down;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Only button 0 can ever be pressed in this stub, unlike Unity, which also reports the
        /// right and middle buttons as 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && s_Button; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
        public static bool GetKeyDown(KeyCode key) { return false; }

        public static float GetAxis(string axisName)
        {
            return s_Axes.TryGetValue(axisName, out float v) ? v : 0f;
        }

        internal static void Set(Vector3 position, bool down)
        {
            mousePosition = position;
            if (down && !s_Button) s_Down = true;
            s_Button = down;
        }

        internal static void EndFrame()
        {
            s_Down = false;
        }

        internal static void Reset()
        {
            s_Axes.Clear();
            s_Button = s_Down = false;
            mousePosition = Vector3.zero;
        }
    }

    /// <summary>Assets come from the builders registered with Engine.RegisterAsset, by path.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            return Engine.LoadAsset<T>(path);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>At the end of the frame every object not kept by DontDestroyOnLoad goes, then the scene is built.</summary>
        public static void LoadScene(string sceneName)
        {
            Engine.RequestScene(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = Engine.ActiveScene };
        }
    }
}
