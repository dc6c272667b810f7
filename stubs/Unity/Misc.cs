// Stand-in for the Unity engine: Time (game time advanced by Engine.Frame), Input (set by the player), Screen
// (640x1136), Camera (orthographic mapping), Canvas, Renderer, SpriteRenderer, Sprite, Texture2D,
// Debug (to stdout), Application, ScreenCapture, GUI (no-op), attributes, AndroidJavaClass/Object (off Android).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeD, unscaledTimeD, fixedTimeD;
        internal static bool inFixedStep;
        static float frameDelta, unscaledFrameDelta;

        /// <summary>Game time; inside FixedUpdate the time of the fixed step.</summary>
        public static float time => (float)(inFixedStep ? fixedTimeD : timeD);
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;
        public static float fixedTime => (float)fixedTimeD;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static float unscaledTime => (float)unscaledTimeD;
        public static float unscaledDeltaTime => unscaledFrameDelta;
        /// <summary>Seconds of unscaled game time (not the wall clock).</summary>
        public static float realtimeSinceStartup => (float)unscaledTimeD;
        /// <summary>
        /// Counts game time since start or since the last state reset; Unity restarts this count
        /// each time a scene is loaded.
        /// </summary>
        public static float timeSinceLevelLoad => (float)timeD;
        public static int frameCount { get; internal set; }

        internal static void Advance(float dt)
        {
            unscaledFrameDelta = dt;
            unscaledTimeD += dt;
            frameDelta = dt * timeScale;
            timeD += frameDelta;
        }

        internal static void ResetState()
        {
            timeD = unscaledTimeD = fixedTimeD = 0;
            frameDelta = unscaledFrameDelta = 0;
            inFixedStep = false;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public static class Input
    {
        static bool held, frameHeld, prevHeld, down, up;

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount { get; private set; }

        /// <summary>Stand-in extra: pointer position in screen pixels (origin bottom-left) and whether button 0 is held.
        /// Edges (GetMouseButtonDown/Up) are computed at the start of the next Engine.Frame.</summary>
        public static void SetMouse(Vector3 position, bool isHeld) { mousePosition = position; held = isHeld; }
        /// <summary>Stand-in extra: number of touches Input.touchCount reports.</summary>
        public static void SetTouchCount(int n) => touchCount = n;

        /// <summary>
        /// Only button 0 is modelled, so the right and middle buttons always read as not held,
        /// unlike Unity, which tracks them.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && frameHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;

        internal static void NextFrame()
        {
            frameHeld = held;
            down = held && !prevHeld;
            up = !held && prevHeld;
            prevHeld = held;
        }

        internal static void ResetState()
        {
            held = frameHeld = prevHeld = down = up = false;
            mousePosition = Vector3.zero;
            touchCount = 0;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 640 by 1136 pixels, unlike Unity, which reports the current
        /// window or device resolution.
        /// </summary>
        public static int width => 640;
        public static int height => 1136;
        /// <summary>0: unknown, as Unity reports off a device.</summary>
        public static float dpi => 0f;
    }

    /// <summary>Orthographic camera centred at its transform position, drawing into rect (viewport fractions of the screen).</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// The mapping methods below always use the orthographic formula and ignore this flag,
        /// unlike Unity, which projects in perspective when it is false.
        /// </summary>
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0, 0, 1, 1);

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main =>
            Engine.AllComponents.OfType<Camera>().FirstOrDefault(c => !c.destroyed && c.enabled && !c.gameObject.isAsset
                && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera"));

        public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height);
        public int pixelWidth => (int)pixelRect.width;
        public int pixelHeight => (int)pixelRect.height;
        public float aspect => pixelRect.width / pixelRect.height;

        float UnitsPerPixel => 2f * orthographicSize / pixelRect.height;

        /// <summary>
        /// The camera's rotation is ignored and p.z is added as a plain world z offset, whereas
        /// Unity applies the full camera transform, so results agree only for an unrotated camera.
        /// Example: with orthographicSize 5 and the full 640x1136 screen, one pixel is 10/1136
        /// units, and the pixel (320, 568) maps to the camera's x and y.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = pixelRect.center; var pos = transform.position;
            return new Vector3(pos.x + (p.x - c.x) * UnitsPerPixel, pos.y + (p.y - c.y) * UnitsPerPixel, pos.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = pixelRect.center; var pos = transform.position;
            return new Vector3(c.x + (w.x - pos.x) / UnitsPerPixel, c.y + (w.y - pos.y) / UnitsPerPixel, w.z - pos.z);
        }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class Renderer : Component
    {
        bool enabledField = true;
        public bool enabled { get => enabledField; set => enabledField = value; }
        public int sortingOrder;
        public string sortingLayerName = "Default";
        /// <summary>
        /// True for any enabled renderer on an active object, while Unity reports whether some
        /// camera actually renders it.
        /// </summary>
        public bool isVisible => enabledField && gameObject.activeInHierarchy;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        static Texture2D white;
        public static Texture2D whiteTexture => white ??= new Texture2D(4, 4) { name = "UnityWhite" };
    }

    /// <summary>A sprite is a named asset here (no pixels).</summary>
    public class Sprite : Object
    {
        /// <summary>Stand-in helper: a sprite with that name.</summary>
        public static Sprite Create(string name) => new Sprite { name = name };
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void Log(object message, Object context) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian,
        Faroese, Finnish, French, German, Greek, Hebrew, Hungarian = 18, Icelandic, Indonesian, Italian, Japanese, Korean,
        Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish,
        Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
    }

    public static class Application
    {
        /// <summary>From the environment variable LANG: starting with "ja" gives Japanese, anything else English.</summary>
        public static SystemLanguage systemLanguage =>
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ja", StringComparison.OrdinalIgnoreCase)
                ? SystemLanguage.Japanese : SystemLanguage.English;
        /// <summary>A desktop player, so device-only code paths are not taken.</summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        public static bool isShowingSplashScreen => false;
        /// <summary>Folder for files the game writes (screenshots): a folder under the system temp folder.</summary>
        public static string persistentDataPath
        {
            get { string p = Path.Combine(Path.GetTempPath(), "unity-standin-data"); Directory.CreateDirectory(p); return p; }
        }

        /// <summary>Stand-in extra: the URL last passed to OpenURL (null after Engine.Reset).</summary>
        public static string LastOpenedUrl { get; private set; }

        public static void OpenURL(string url)
        {
            LastOpenedUrl = url;
            Console.WriteLine("OpenURL: " + url);
        }

        /// <summary>
        /// This only prints a line and the process keeps running, unlike a Unity player, which
        /// exits.
        /// </summary>
        public static void Quit() => Console.WriteLine("Application.Quit");

        internal static void ResetState() => LastOpenedUrl = null;
    }

    public static class ScreenCapture
    {
        /// <summary>Writes a placeholder file under Application.persistentDataPath (a relative name) at once.</summary>
        public static void CaptureScreenshot(string filename)
        {
            string path = Path.IsPathRooted(filename) ? filename : Path.Combine(Application.persistentDataPath, filename);
            File.WriteAllBytes(path, new byte[0]);
            Console.WriteLine("CaptureScreenshot: " + path);
        }
    }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawTexture(Rect position, Texture image) { }
        public static void Label(Rect position, string text) { }
    }

    // ---- attributes (editor hints; no effect here except RequireComponent and SerializeField) ----
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } public int order { get; set; } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
    }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }

    // ---- Android bridge: this is not an Android device, so every use fails like off a device ----
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) =>
            throw new Exception($"AndroidJavaObject {className}: not running on Android (JNI is unavailable).");
        protected AndroidJavaObject() { }
        public T Call<T>(string methodName, params object[] args) => throw new Exception("Not running on Android.");
        public void Call(string methodName, params object[] args) => throw new Exception("Not running on Android.");
        public T CallStatic<T>(string methodName, params object[] args) => throw new Exception("Not running on Android.");
        public void CallStatic(string methodName, params object[] args) => throw new Exception("Not running on Android.");
        public T Get<T>(string fieldName) => throw new Exception("Not running on Android.");
        public T GetStatic<T>(string fieldName) => throw new Exception("Not running on Android.");
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) =>
            throw new Exception($"AndroidJavaClass {className}: not running on Android (JNI is unavailable).");
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled, TooManyItems, SizeLimitReached, TooManyRequests, InvalidData, UnsupportedPlatform }

    public static class Analytics
    {
        /// <summary>Logs "Analytics: name {k=v, ...}" and returns Ok.</summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string data = eventData == null ? "" : string.Join(", ", eventData.Select(p => $"{p.Key}={p.Value}"));
            Console.WriteLine($"Analytics: {customEventName} {{{data}}}");
            return AnalyticsResult.Ok;
        }
        public static AnalyticsResult CustomEvent(string customEventName) => CustomEvent(customEventName, null);
    }
}
