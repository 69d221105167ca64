// Part of the stand-in for the Unity engine: Time, Debug, PlayerPrefs, Application, Screen, Input, Resources, WWW, physics queries, Android bridge.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        static double last;
        static float dt;
        internal static bool inFixed;
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float maximumDeltaTime = 1f / 3f;
        public static float deltaTime => inFixed ? fixedDeltaTime : dt;
        public static float time { get; private set; }
        public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
        public static int frameCount { get; private set; }
        // The real length of the frame, capped like the engine's maximumDeltaTime.
        internal static void Advance()
        {
            double now = clock.Elapsed.TotalSeconds;
            dt = (float)Math.Min(now - last, maximumDeltaTime) * timeScale;
            last = now; time += dt; frameCount++;
        }
    }

    public static class Debug
    {
        static void Write(string prefix, object m) => Console.Out.WriteLine(prefix + (m == null ? "Null" : m.ToString()));
        public static void Log(object message) => Write("", message);
        /// <summary>
        /// The context argument is ignored here, unlike in Unity. Every Log variant writes one line
        /// to standard output rather than to Unity's log, with an empty, "Warning: " or "Error: "
        /// prefix, and a null message prints as "Null".
        /// </summary>
        public static void Log(object message, Object context) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogWarning(object message, Object context) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogError(object message, Object context) => Write("Error: ", message);
        public static void LogException(Exception e) => Write("Exception: ", e);
        /// <summary>
        /// Draws nothing and ignores the duration, unlike Unity, which draws the line in the Scene
        /// view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0) { }
    }

    // Kept as JSON in playerprefs.json under Application.persistentDataPath; written by Save() and at quit.
    public static class PlayerPrefs
    {
        static Dictionary<string, string[]> prefs;
        static string FilePath => Path.Combine(Application.persistentDataPath, "playerprefs.json");
        static Dictionary<string, string[]> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                try { if (File.Exists(FilePath)) prefs = JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(FilePath)); }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs unreadable: " + e.Message); }
                return prefs ??= new Dictionary<string, string[]>();
            }
        }
        public static void SetInt(string key, int value) => Prefs[key] = new[] { "i", value.ToString(CultureInfo.InvariantCulture) };
        public static void SetString(string key, string value) => Prefs[key] = new[] { "s", value ?? "" };
        public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) && v[0] == "i" ? int.Parse(v[1], CultureInfo.InvariantCulture) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out var v) && v[0] == "s" ? v[1] : defaultValue;
        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void Save()
        {
            if (prefs == null) return;
            try { File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs)); }
            catch (Exception e) { Debug.LogWarning("PlayerPrefs not saved: " + e.Message); }
        }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7,
        IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, WP8Player = 21
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
        French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian,
        Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian,
        Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        static string persistent;
        /// <summary>
        /// Always reports LinuxPlayer, whatever system the program runs on, where Unity reports the
        /// actual platform.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isEditor => false;
        /// <summary>
        /// Gives the running program's base directory without its trailing separator, not the game
        /// data folder that Unity reports.
        /// </summary>
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string persistentDataPath
        {
            get
            {
                if (persistent != null) return persistent;
                // Unity picks a per-user folder for each platform. This stub uses
                // PERSISTENT_DATA_PATH when it is set, or else a "persistent" folder under the
                // current directory, and creates and caches it on the first read.
                var p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                p = string.IsNullOrEmpty(p) ? Path.Combine(Directory.GetCurrentDirectory(), "persistent") : Path.GetFullPath(p);
                Directory.CreateDirectory(p);
                return persistent = p;
            }
        }
        // The OS language by its English name; English where the locale names none.
        public static SystemLanguage systemLanguage
        {
            get
            {
                var c = CultureInfo.CurrentUICulture;
                if (c.Name.StartsWith("zh")) return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                return c.Name == "" ? SystemLanguage.English : Enum.TryParse(c.EnglishName.Split(' ', '(')[0], out SystemLanguage l) ? l : SystemLanguage.Unknown;
            }
        }
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; } = "";
        public static void LoadLevel(int index) => EngineHost.LoadLevel(index, null);
        public static void LoadLevel(string name) => EngineHost.LoadLevel(-1, name);
        public static AsyncOperation LoadLevelAsync(int index) => EngineHost.LoadLevel(index, null);
        public static AsyncOperation LoadLevelAsync(string name) => EngineHost.LoadLevel(-1, name);
        public static void Quit() => EngineHost.QuitRequested = true;
        /// <summary>
        /// Only logs the address, where Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        /// <summary>
        /// Only logs the file name: unlike Unity, no image file is written.
        /// </summary>
        public static void CaptureScreenshot(string filename) => Debug.Log("CaptureScreenshot: no screen to capture for " + filename);
    }

    // A phone held in landscape.
    public static class Screen
    {
        /// <summary>
        /// Fixed values, unlike Unity, which reports the real window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public struct Touch
    {
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }
    public enum KeyCode { None = 0, M = 109, V = 118 }

    // Headless: no touches, keys or mouse buttons (the host clicks through the UI).
    public static class Input
    {
        public static int touchCount => 0;
        public static Touch[] touches => new Touch[0];
        public static Touch GetTouch(int index) => default;
        public static Vector3 mousePosition => Vector3.zero;
        public static bool GetMouseButton(int button) => false;
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButtonUp(int button) => false;
        public static bool GetKeyDown(KeyCode key) => false;
        public static float GetAxis(string name) => 0;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier =>
            string.Concat(System.Security.Cryptography.SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName)).Select(b => b.ToString("x2")));
        public static string operatingSystem => System.Runtime.InteropServices.RuntimeInformation.OSDescription;
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
    }

    public enum FogMode { Linear = 1, Exponential, ExponentialSquared }
    public static class RenderSettings
    {
        public static bool fog;
        public static Color fogColor = Color.gray, ambientLight = new Color(0.2f, 0.2f, 0.2f);
        public static FogMode fogMode = FogMode.ExponentialSquared;
        public static float fogDensity = 0.01f, fogStartDistance, fogEndDistance = 300, haloStrength = 0.5f, flareStrength = 1, flareFadeSpeed = 3;
    }

    // Immediate-mode GUI and gizmos draw nothing: OnGUI and OnDrawGizmos are not called headless.
    public static class GUI
    {
        public static bool Button(Rect position, string text) => false;
    }
    public static class Gizmos
    {
        public static Color color = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider?.transform;
    }

    // Queries against the bounds of the active colliders.
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = float.PositiveInfinity)
        {
            hit = default; bool any = false;
            foreach (var c in Collider.Active)
                if (c.bounds.IntersectRay(ray, out float d) && d <= maxDistance && (!any || d < hit.distance))
                {
                    hit = new RaycastHit { collider = c, distance = d, point = ray.origin + ray.direction * d }; any = true;
                }
            return any;
        }
        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            Collider.Active.Where(c => c.bounds.SqrDistance(position) <= radius * radius).ToArray();
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;
    }

    public static class Resources
    {
        static readonly string[] textExt = { ".xml", ".txt", ".json", ".bytes" };
        static bool IsText(string f) => textExt.Contains(Path.GetExtension(f).ToLowerInvariant());
        static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        // The text file for a Resources path (no extension), its segments matched without regard to case.
        static string FindFile(string path)
        {
            var parts = path.Replace('\\', '/').Trim('/').Split('/');
            string dir = EngineHost.ResourcesPath;
            for (int i = 0; i < parts.Length - 1 && dir != null; i++)
                dir = Directory.Exists(dir) ? Directory.GetDirectories(dir).FirstOrDefault(d => Same(Path.GetFileName(d), parts[i])) : null;
            if (dir == null || !Directory.Exists(dir)) return null;
            return Directory.GetFiles(dir).FirstOrDefault(f => IsText(f) && Same(Path.GetFileNameWithoutExtension(f), parts[parts.Length - 1]));
        }
        static TextAsset Read(string file) => new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            var file = FindFile(path);
            if (file != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return Read(file);
            // Unity returns null when nothing is found at the path. Here, a path with no matching
            // text file, or a type that a TextAsset can't satisfy, goes to EngineHost.Placeholder
            // instead.
            return EngineHost.Placeholder(path, systemTypeInstance);
        }
        public static Object[] LoadAll(string path)
        {
            var dir = Path.Combine(EngineHost.ResourcesPath, path.Trim('/'));
            // Unlike Unity, which loads every asset in the folder, this stub returns only text
            // files. It searches subfolders too, and it does not match folder names without regard
            // to case as Load does.
            return Directory.Exists(dir) ? Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(IsText).Select(Read).ToArray() : new Object[0];
        }
        public static AsyncOperation UnloadUnusedAssets() { GC.Collect(); return new AsyncOperation { isDone = true, progress = 1 }; }
    }

    // Real HTTP, finished on a worker thread; a coroutine that yields it resumes once isDone.
    public class WWW
    {
        static readonly HttpClient http = new HttpClient();
        volatile bool done;
        long total, received;   // the body's length (0 if not sent) and the bytes read so far
        byte[] data = new byte[0];
        string err;
        public string url { get; }
        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form.data) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            Task.Run(async () =>
            {
                try
                {
                    var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                    if (postData != null)
                    {
                        req.Content = new ByteArrayContent(postData);
                        req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                    }
                    using var resp = await http.SendAsync(req, HttpCompletionOption.ResponseHeadersRead);
                    total = resp.Content.Headers.ContentLength ?? 0;
                    var ms = new MemoryStream();
                    using (var body = await resp.Content.ReadAsStreamAsync())
                    {
                        var buf = new byte[16384];
                        for (int n; (n = await body.ReadAsync(buf, 0, buf.Length)) > 0; received = ms.Length) ms.Write(buf, 0, n);
                    }
                    data = ms.ToArray();
                    if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
                catch (Exception e) { err = e.InnerException?.Message ?? e.Message; }
                finally { done = true; }
            });
        }
        public bool isDone => done;
        public float progress => done ? 1 : total > 0 ? (float)System.Threading.Interlocked.Read(ref received) / total : 0;
        public string error => done ? err : null;
        public byte[] bytes => done ? data : new byte[0];
        public string text => done ? Encoding.UTF8.GetString(data).TrimStart('\uFEFF') : "";
        public static string EscapeURL(string s) => HttpUtility.UrlEncode(s, Encoding.UTF8);
        public static string UnEscapeURL(string s) => HttpUtility.UrlDecode(s, Encoding.UTF8);
        public static string UnEscapeURL(string s, Encoding e) => HttpUtility.UrlDecode(s, e);
    }

    // Form fields, sent url-encoded.
    public class WWWForm
    {
        readonly List<string> fields = new List<string>();
        public void AddField(string fieldName, string value) => fields.Add(WWW.EscapeURL(fieldName) + "=" + WWW.EscapeURL(value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
        public byte[] data => Encoding.ASCII.GetBytes(string.Join("&", fields));
    }

    // The Android host is absent: calls go nowhere and give default values (a Java object result is an inert handle).
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) { }
        static T Nothing<T>() => typeof(T) == typeof(AndroidJavaClass) ? (T)(object)new AndroidJavaClass("") : typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("") : default;
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => Nothing<T>();
        public void CallStatic(string methodName, params object[] args) { }
        public T CallStatic<T>(string methodName, params object[] args) => Nothing<T>();
        public T GetStatic<T>(string fieldName) => Nothing<T>();
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
