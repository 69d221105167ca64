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

static class Program
{
    const double FrameLength = 1.0 / 30;
    static readonly Dictionary<int, string[]> sceneObjects = new Dictionary<int, string[]>();
    static readonly Stopwatch clock = Stopwatch.StartNew();
    static double nextFrame;

    static int Main(string[] args)
    {
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "scenes.txt")))
        {
            string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 2 || parts[0].StartsWith("#")) continue;
            int index = int.Parse(parts[0], CultureInfo.InvariantCulture);
            while (EngineHost.SceneNames.Count <= index) EngineHost.SceneNames.Add("");
            EngineHost.SceneNames[index] = parts[1];
            sceneObjects[index] = parts.Skip(2).ToArray();
        }
        EngineHost.SceneLoader = LoadScene;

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

    // Creates the scene's objects as wired placeholders (called by the engine once the old roots are gone).
    static void LoadScene(int index, string name)
    {
        if (!sceneObjects.TryGetValue(index, out string[] objects)) return;
        foreach (string spec in objects)
        {
            string[] kv = spec.Split('=');
            string path = kv[0];
            int slash = path.LastIndexOf('/');
            GameObject go = EngineHost.CreateRoot(path.Substring(slash + 1), kv.Length > 1 ? kv[1].Split(',', StringSplitOptions.RemoveEmptyEntries) : new string[0]);
            if (slash < 0) continue;
            GameObject parent = EngineHost.Find(path.Substring(0, slash));
            if (parent == null) Debug.LogError("scenes.txt: no object " + path.Substring(0, slash) + " in " + name);
            else go.transform.SetParent(parent.transform, false);
        }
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
