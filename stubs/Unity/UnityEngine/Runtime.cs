// Stand-in for Unity's runtime statics: Time (advanced by EngineHost in fixed frames), Screen,
// Application, SystemInfo, Debug (writes a line) and the attributes.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// realtimeSinceStartup returns the scaled game time advanced by Advance, unlike Unity,
        /// where it is wall-clock time that timeScale does not affect.
        /// </summary>
        public static float realtimeSinceStartup { get { return time; } }
        public static int frameCount { get; private set; }
        public static float timeScale = 1f;

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
    }

    public enum RuntimePlatform { WindowsPlayer = 2, Android = 11, IPhonePlayer = 8 }

    public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.AutoRotation;
        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; } = true;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
    }

    public static class Application
    {
        public static string identifier { get { return "com.standin.gameclient"; } }
        /// <summary>
        /// Always reports Android, unlike Unity, which reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static string persistentDataPath { get { return Path.Combine(Path.GetTempPath(), "standin-persistent"); } }

        /// <summary>
        /// Only logs a line, unlike Unity, where Quit closes a built player.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); }
    }

    public static class Debug
    {
        static void Write(string kind, object message)
        {
            Console.WriteLine(kind + message);
        }

        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
}

namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "standin-" + System.Environment.MachineName; } }

        /// <summary>The device's battery, 0..1; the host may set it.</summary>
        public static float batteryLevel { get; set; } = 1f;
    }
}

namespace UnityEngine
{
    /// <summary>Player settings, kept for the run.</summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the run and are never written to disk, unlike
        /// Unity's PlayerPrefs, which persist between runs.
        /// </summary>
        static readonly System.Collections.Generic.Dictionary<string, object> values = new System.Collections.Generic.Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
    }

    public class Camera : Behaviour { }

    /// <summary>An animator: nothing is drawn, so playing a state changes nothing.</summary>
    public class Animator : Behaviour
    {
        public void Play(string stateName, int layer, float normalizedTime) { }
    }

    /// <summary>A particle effect: nothing is drawn, so playing and stopping change nothing.</summary>
    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }
}

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27 }

    /// <summary>Keys pressed in this frame; the host presses them with EngineHost.PressKey.</summary>
    public static class Input
    {
        internal static readonly System.Collections.Generic.HashSet<KeyCode> down = new System.Collections.Generic.HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
    }
}
