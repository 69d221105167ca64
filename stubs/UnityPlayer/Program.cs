// Stands in for the Unity player (the host that loads scenes and runs frames): scenes from scenes.txt, 30 frames a second, commands from standard input.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// Reads scenes.txt into per-scene and per-prefab lists of object specs, where a numbered line also
/// fills SceneNames, a "prefab" line is keyed by name and repeated lines append. It hands LoadScene
/// and a prefab hook to EngineHost, loads the scene given by --scene (default 0) and runs one frame
/// before any input is read. A background thread queues standard-input lines and adds null at end
/// of input. The main loop waits for a command only until the next frame is due, runs at most one,
/// then steps a frame. Apply creates every object in a first pass and sets fields in a second, so a
/// value may name an object listed later. Quit, end of input and a quit request all call
/// OnApplicationQuit and exit 0.
/// </summary>
static class Program
{
    /// <summary>
    /// Frames are paced at a fixed 30 a second, unlike the Unity player, whose rate follows vSync
    /// and Application.targetFrameRate.
    /// </summary>
    const double FrameLength = 1.0 / 30;
    static readonly Dictionary<int, string[]> sceneObjects = new Dictionary<int, string[]>();
    static readonly Dictionary<string, string[]> prefabObjects = new Dictionary<string, string[]>();
    static readonly Stopwatch clock = Stopwatch.StartNew();
    static double nextFrame;

    static int Main(string[] args)
    {
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "scenes.txt")))
        {
            string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2 || parts[0].StartsWith("#")) continue;
            if (parts[0] == "prefab") { prefabObjects[parts[1]] = (prefabObjects.TryGetValue(parts[1], out string[] had) ? had : new string[0]).Concat(parts.Skip(2)).ToArray(); continue; }
            int index = int.Parse(parts[0], CultureInfo.InvariantCulture);
            while (EngineHost.SceneNames.Count <= index) EngineHost.SceneNames.Add("");
            EngineHost.SceneNames[index] = parts[1];
            sceneObjects[index] = (sceneObjects.TryGetValue(index, out string[] before) ? before : new string[0]).Concat(parts.Skip(2)).ToArray();
        }
        EngineHost.SceneLoader = LoadScene;
        EngineHost.PrefabMade = g => { if (prefabObjects.TryGetValue(g.name, out string[] specs)) Apply(specs, "prefab " + g.name, p => FindIn(g, p)); };
        EngineHost.WiredAs[typeof(UIWidget)] = typeof(UISprite);

        string start = "0";
        for (int i = 0; i + 1 < args.Length; i++) if (args[i] == "--scene") start = args[i + 1];
        AsyncOperation op = int.TryParse(start, out int startIndex) ? Application.LoadLevelAsync(startIndex) : Application.LoadLevelAsync(start);
        if (op == null) { Console.WriteLine("error: no scene " + start); return 1; }
        Frame();

        var input = new BlockingCollection<string>();
        new Thread(() =>
        {
            string l;
            while ((l = Console.In.ReadLine()) != null) input.Add(l);
            input.Add(null);
        }) { IsBackground = true }.Start();

        while (true)
        {
            // Between two frames: at most one command, taken as soon as it comes.
            double left = nextFrame - clock.Elapsed.TotalSeconds;
            if (input.TryTake(out string cmd, TimeSpan.FromSeconds(Math.Max(0, left))))
            {
                if (cmd == null) return Quit(false);
                if (!Run(cmd)) return Quit(true);
            }
            if (EngineHost.QuitRequested) return Quit(false);
            Step();
        }
    }

    // Creates the scene's objects as wired placeholders (called by the engine once the old roots are gone), then sets the fields it gives.
    static void LoadScene(int index, string name)
    {
        if (sceneObjects.TryGetValue(index, out string[] objects)) Apply(objects, name, EngineHost.Find);
    }

    // A path inside a prefab placeholder: its name, then its children's.
    static GameObject FindIn(GameObject prefab, string path)
    {
        string[] parts = path.Split('/', 2);
        if (parts[0] != prefab.name) return null;
        return parts.Length == 1 ? prefab : prefab.transform.Find(parts[1])?.gameObject;
    }

    // The objects of a scene (or of a prefab: "prefab NAME ..." lines, paths from the prefab), then the fields they set.
    static void Apply(string[] objects, string name, Func<string, GameObject> find)
    {
        var added = new List<MonoBehaviour>();
        foreach (string spec in objects)
        {
            string[] kv = spec.Split('=');
            string path = kv[0];
            int slash = path.LastIndexOf('/');
            if (path.IndexOf('.', slash + 1) >= 0) continue;
            string[] comps = kv.Length > 1 ? kv[1].Split(',', StringSplitOptions.RemoveEmptyEntries) : new string[0];
            GameObject parent = slash < 0 ? null : find(path.Substring(0, slash));
            if (slash >= 0 && parent == null) Debug.LogError("scenes.txt: no object " + path.Substring(0, slash) + " in " + name);
            if (slash < 0 && name.StartsWith("prefab ")) { foreach (string c in comps) if (find(path).AddComponent(c) is MonoBehaviour m) added.Add(m); }   // the prefab's own components
            else EngineHost.Create(path.Substring(slash + 1), parent, comps);
        }
        foreach (string spec in objects)
        {
            string[] kv = spec.Split('=');
            int dot = kv[0].LastIndexOf('.');
            if (dot < kv[0].LastIndexOf('/') + 1) continue;
            GameObject go = find(kv[0].Substring(0, dot));
            string field = kv[0].Substring(dot + 1);
            if (field == "active" && go != null) { go.SetActive(kv.Length > 1 && kv[1] == "true"); continue; }   // the object's own tick box
            if (field == "complete" && go != null) { EngineHost.Complete(go); continue; }   // its components are all listed
            System.Reflection.FieldInfo f = null;
            Component owner = go == null ? null : go.GetComponents<Component>().FirstOrDefault(c => (f = FieldOf(c.GetType(), field)) != null);
            if (owner == null) { Debug.LogError("scenes.txt: no field " + kv[0] + " in " + name); continue; }
            string[] values = kv.Length > 1 ? kv[1].Split(',', StringSplitOptions.RemoveEmptyEntries) : new string[0];
            Type t = f.FieldType, element = t.IsArray ? t.GetElementType() : t.IsGenericType ? t.GetGenericArguments()[0] : t;
            object[] items = values.Select(v => Value(v, element, find)).ToArray();
            if (t.IsArray) { Array a = Array.CreateInstance(element, items.Length); Array.Copy(items, a, items.Length); f.SetValue(owner, a); }
            else if (t.IsGenericType) { var l = (System.Collections.IList)Activator.CreateInstance(t); foreach (object i in items) l.Add(i); f.SetValue(owner, l); }
            else f.SetValue(owner, items.FirstOrDefault());
        }
        foreach (MonoBehaviour m in added) EngineHost.Wire(m, 3);   // what the line leaves unset, as a placeholder's own components
    }

    static System.Reflection.FieldInfo FieldOf(Type t, string name)
    {
        for (; t != null; t = t.BaseType)
        {
            var f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.DeclaredOnly);
            if (f != null) return f;
        }
        return null;
    }

    // A value of scenes.txt: an object path for an object type, path:Method for an EventDelegate, x:y:z for a vector, else a number, enum or string.
    static object Value(string v, Type t, Func<string, GameObject> find)
    {
        if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
        {
            GameObject g = find(v);
            if (g == null) Debug.LogError("scenes.txt: no object " + v);
            return g == null || t == typeof(GameObject) ? g : t == typeof(Transform) ? g.transform : (object)g.GetComponent(t);
        }
        if (t == typeof(EventDelegate))   // path:Method, the object's component that has the method
        {
            string[] pm = v.Split(':');
            MonoBehaviour m = find(pm[0])?.GetComponents<MonoBehaviour>().FirstOrDefault(c => c.GetType().GetMethod(pm[1], Type.EmptyTypes) != null);
            if (m == null) Debug.LogError("scenes.txt: no method " + v);
            return new EventDelegate(m, pm[1]);
        }
        if (t.IsEnum) return Enum.Parse(t, v);
        if (t.IsPrimitive || t == typeof(string)) return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
        object s = Activator.CreateInstance(t);
        string[] parts = v.Split(':');
        var fs = t.GetFields().Where(x => !x.IsStatic).ToArray();
        for (int i = 0; i < parts.Length && i < fs.Length; i++) fs[i].SetValue(s, Convert.ChangeType(parts[i], fs[i].FieldType, CultureInfo.InvariantCulture));
        return s;
    }

    static void Frame()
    {
        try { EngineHost.Frame(); }
        catch (Exception e) { Debug.LogException(e); }
    }

    // Waits for the next frame's time, then runs it.
    static void Step()
    {
        double left = nextFrame - clock.Elapsed.TotalSeconds;
        if (left > 0) Thread.Sleep(TimeSpan.FromSeconds(left));
        Frame();
        nextFrame = Math.Max(nextFrame + FrameLength, clock.Elapsed.TotalSeconds);
    }

    // OnApplicationQuit, then exit 0 (the marker line when the quit command asked for it).
    static int Quit(bool marker)
    {
        EngineHost.ApplicationQuit();
        if (marker) Console.WriteLine("> done");
        Console.Out.Flush();
        Environment.Exit(0);
        return 0;
    }

    // One command; false for quit.
    static bool Run(string line)
    {
        string rest = line.Trim();
        string cmd = Next(ref rest);
        if (cmd.Length == 0) return true;
        try
        {
            switch (cmd)
            {
                case "quit":
                    return false;
                case "wait":
                    if (!double.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out double s)) { Console.WriteLine("error: wait needs seconds"); break; }
                    for (double end = clock.Elapsed.TotalSeconds + s; clock.Elapsed.TotalSeconds < end && !EngineHost.QuitRequested;) Step();
                    break;
                case "screen":
                    foreach (GameObject g in EngineHost.AllActive())
                    {
                        int depth = 0;
                        for (Transform t = g.transform.parent; t != null; t = t.parent) depth++;
                        string content = NGUIHost.Content(g);
                        Console.WriteLine(new string(' ', depth * 2) + g.name + (content.Length > 0 ? ": " + content : ""));
                    }
                    break;
                case "click":
                case "type":
                case "send":
                    string path = Next(ref rest);
                    GameObject go = EngineHost.Find(path);
                    if (go == null) { Console.WriteLine("error: no object " + path); break; }
                    if (cmd == "click") { if (!NGUIHost.Click(go)) Console.WriteLine("error: " + path + " is inactive or disabled"); }
                    else if (cmd == "type") { if (!NGUIHost.Type(go, rest)) Console.WriteLine("error: " + path + " has no UIInput"); }
                    else
                    {
                        string method = Next(ref rest);
                        if (method.Length == 0) Console.WriteLine("error: send needs a method");
                        else if (rest.Length == 0) go.SendMessage(method);
                        else go.SendMessage(method, rest);
                    }
                    break;
                case "drag":
                    GameObject item = EngineHost.Find(Next(ref rest)), onto = EngineHost.Find(rest);
                    if (item == null || onto == null) Console.WriteLine("error: no object to drag or to drop on");
                    else NGUIHost.DragDrop(item, onto);
                    break;
                default:
                    Console.WriteLine("error: unknown command " + cmd);
                    break;
            }
        }
        catch (Exception e) { Debug.LogException(e); }
        Console.WriteLine("> done");
        return true;
    }

    // The next word of rest ("quoted" if it has spaces); rest keeps what follows.
    static string Next(ref string rest)
    {
        rest = rest.TrimStart();
        int end;
        string word;
        if (rest.StartsWith("\"") && (end = rest.IndexOf('"', 1)) > 0) { word = rest.Substring(1, end - 1); end++; }
        else { end = rest.IndexOfAny(new[] { ' ', '\t' }); if (end < 0) end = rest.Length; word = rest.Substring(0, end); }
        rest = rest.Substring(end).TrimStart();
        return word;
    }
}
