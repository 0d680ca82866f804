// Stand-in for the engine's static services (UnityEngine.Time, Random, Mathf, Debug, Input,
// PlayerPrefs, WaitForSeconds, the inspector attributes, UnityEngine.SceneManagement): only what
// the game and the example call. PlayerPrefs are kept in PlayerPrefs.txt in the working directory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        // Kept across scene loads. WaitForSeconds and deltaTime follow it; Update runs while it is 0.
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Random
    {
        static System.Random numbers = new System.Random(1);

        // The maximum is excluded.
        public static int Range(int min, int max) => numbers.Next(min, max);

        internal static void Reset() => numbers = new System.Random(1);
    }

    public static class Mathf
    {
        public static int RoundToInt(float f) => (int)Math.Round(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);

        // True only in the frame the key goes down.
        public static bool GetKeyDown(KeyCode key) => GetKey(key) && Engine.frame == Engine.keyFrame;
    }

    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static Dictionary<string, int> values;

        // Every key and value, for the example's show.
        public static Dictionary<string, int> All => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => All.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) => All[key] = value;

        public static bool HasKey(string key) => All.ContainsKey(key);

        public static void Save() => File.WriteAllLines(file, All.Select(p => p.Key + "=" + p.Value));

        internal static void Clear()
        {
            values = new Dictionary<string, int>();
            File.Delete(file);
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class SerializeField : Attribute { }

    public class AsyncOperation
    {
        internal int index;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    // A scene loads at the end of the frame. An async load's progress rises to 0.9 and waits there
    // while allowSceneActivation is false.
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.sceneToLoad = sceneBuildIndex;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.loading = new AsyncOperation { index = sceneBuildIndex };
    }
}
