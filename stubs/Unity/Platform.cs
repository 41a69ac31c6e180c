// A plain stand-in for the Unity engine: screen, quality, audio, cursor, log, saved preferences,
// animator and renderers.
using System.Globalization;

namespace UnityEngine
{
    public struct Resolution
    {
        public int width;
        public int height;
    }

    // The host sets the modes the screen offers and the current one.
    public static class Screen
    {
        public static bool fullScreen;
        public static Resolution[] resolutions = new Resolution[0];
        public static Resolution currentResolution;

        public static int width => currentResolution.width;

        public static int height => currentResolution.height;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            currentResolution = new Resolution { width = width, height = height };
            fullScreen = fullscreen;
        }
    }

    public static class QualitySettings
    {
        private static int _level;

        public static void SetQualityLevel(int index) => _level = index;

        public static int GetQualityLevel() => _level;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// isPlaying stays true after Play and no sound plays, unlike Unity, where it turns false
        /// when the clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public enum CursorLockMode
    {
        None,
        Locked,
        Confined,
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Kept as key=value lines in PlayerPrefs.txt in the working folder, so values last between
    // runs.
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static readonly Dictionary<string, string> _values = File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new();

        public static float GetFloat(string key, float defaultValue = 0) => _values.TryGetValue(key, out var value) ? float.Parse(value, CultureInfo.InvariantCulture) : defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => _values.TryGetValue(key, out var value) ? int.Parse(value, CultureInfo.InvariantCulture) : defaultValue;

        public static void SetFloat(string key, float value) => Save(key, value.ToString(CultureInfo.InvariantCulture));

        public static void SetInt(string key, int value) => Save(key, value.ToString(CultureInfo.InvariantCulture));

        public static void DeleteAll()
        {
            _values.Clear();
            File.Delete(FileName);
        }

        private static void Save(string key, string value)
        {
            _values[key] = value;
            // The file is rewritten on every set, while Unity writes preferences to disk on Save
            // or on quit.
            File.WriteAllLines(FileName, _values.Select(p => p.Key + "=" + p.Value));
        }
    }

    // Holds its parameters and the state last played.
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> _parameters = new();

        public string playing { get; private set; }

        /// <summary>
        /// Any name is stored here, unlike Unity, which only knows parameters defined in the
        /// controller and warns on others.
        /// </summary>
        public void SetFloat(string name, float value) => _parameters[name] = value;

        public void SetBool(string name, bool value) => _parameters[name] = value;

        public float GetFloat(string name) => _parameters.TryGetValue(name, out var value) ? (float)value : 0;

        public bool GetBool(string name) => _parameters.TryGetValue(name, out var value) && (bool)value;

        public void Play(string stateName) => playing = stateName;
    }

    public class Rigidbody : Component
    {
    }

    public class SpriteRenderer : Component
    {
        public Vector2 size;
    }
}
