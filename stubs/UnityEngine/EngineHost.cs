// Part of the stand-in for the Unity engine: the player loop, life cycle, coroutines, scenes, placeholders and cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /* Host API. Frame() runs one frame with the real deltaTime. Roots: the scene's root objects; AllActive(): every active
       object, depth first. Find(path): "Root/Child/..." from a root, or the one active object with that name.
       SceneNames (build index -> name) and SceneLoader(index, name): Application.LoadLevel/LoadLevelAsync destroy the roots
       not kept by DontDestroyOnLoad at the end of the frame, then call SceneLoader, which creates the new roots.
       CreateRoot(name, componentTypeNames...): a wired placeholder object put into the scene (Awake/OnEnable run).
       QuitRequested: set by Application.Quit. ApplicationQuit()/ApplicationPause(p): send OnApplicationQuit (and save
       PlayerPrefs) / OnApplicationPause to every MonoBehaviour. ResourcesPath: the game's Resources folder. */
    public static class EngineHost
    {
        public static string ResourcesPath = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static readonly List<string> SceneNames = new List<string>();
        public static Action<int, string> SceneLoader;
        public static bool QuitRequested;

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float at, float rate)> invokes = new List<(MonoBehaviour, string, float, float)>();
        static readonly List<(Object obj, float at)> doomed = new List<(Object, float)>();
        internal static readonly List<ITick> ticking = new List<ITick>();
        static (int index, string name, AsyncOperation op)? pendingLoad;
        static bool atEndOfFrame;
        static float fixedAcc;

        public static IList<GameObject> Roots => roots.ToArray();

        public static List<GameObject> AllActive()
        {
            var l = new List<GameObject>();
            void Walk(GameObject g) { if (!g.activeInHierarchy) return; l.Add(g); foreach (var c in g.transform.children.ToArray()) Walk(c.gameObject); }
            foreach (var r in roots.ToArray()) Walk(r);
            return l;
        }

        public static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            if (path.Contains('/')) return FindPath(path, true);
            // Unity's GameObject.Find returns one of several objects that share a name; here two
            // or more matches give null.
            var found = AllActive().Where(g => g.name == path).Take(2).ToList();
            return found.Count == 1 ? found[0] : null;
        }

        internal static GameObject FindPath(string path, bool includeInactive)
        {
            var parts = path.Trim('/').Split(new[] { '/' }, 2);
            foreach (var r in roots.ToArray())
            {
                if (r.name != parts[0] || (!includeInactive && !r.activeInHierarchy)) continue;
                if (parts.Length == 1) return r;
                var t = r.transform.Find(parts[1]);
                if (t != null && (includeInactive || t.gameObject.activeInHierarchy)) return t.gameObject;
            }
            if (path.Contains('/') || includeInactive) return null;
            return AllActive().FirstOrDefault(g => g.name == path);
        }

        public static GameObject CreateRoot(string name, params string[] componentTypeNames) => Create(name, null, componentTypeNames);

        /// <summary>A wired placeholder object under parent (a root if null), in the scene unless its parent is a prefab.</summary>
        public static GameObject Create(string name, GameObject parent, params string[] componentTypeNames)
        {
            var g = new GameObject(name, false) { placeholder = true };
            foreach (var n in componentTypeNames)
            {
                var t = FindType(n, typeof(Component));
                if (t == null) { Debug.LogError("No component type " + n + " for " + name); continue; }
                g.AddComponent(t);
            }
            foreach (var m in g.comps.OfType<MonoBehaviour>().ToArray()) Wire(m, 3);
            if (parent != null) g.transform.SetParent(parent.transform, false);
            if (parent == null || parent.inScene) PutInScene(g);
            return g;
        }

        /// <summary>Set by the host for an object whose line lists all of its components: asked for another, it has none.</summary>
        public static void Complete(GameObject g) => g.placeholder = false;

        /// <summary>Set by the host: gives a new prefab placeholder what its prefab sets in the editor (children, list entries, values).</summary>
        public static Action<GameObject> PrefabMade;

        // ---- frame ----
        public static void Frame()
        {
            Time.Advance();
            RunStarts();
            fixedAcc += Time.deltaTime;
            // Catch-up is capped at ten FixedUpdate steps a frame, and a backlog of more than one
            // step left after that is dropped; Unity bounds it by Time.maximumDeltaTime instead.
            for (int n = 0; fixedAcc >= Time.fixedDeltaTime && n < 10; n++)
            {
                fixedAcc -= Time.fixedDeltaTime; Time.inFixed = true;
                try { ForLive("FixedUpdate"); } finally { Time.inFixed = false; }
            }
            if (fixedAcc > Time.fixedDeltaTime) fixedAcc = 0;
            ForLive("Update");
            RunInvokes();
            RunRoutines();
            ForLive("LateUpdate");
            foreach (var t in ticking.ToArray()) if (!t.Tick(Time.deltaTime)) ticking.Remove(t);
            atEndOfFrame = true;
            try { RunRoutines(); } finally { atEndOfFrame = false; }
            foreach (var d in doomed.ToArray())
                if (d.at <= Time.time) { doomed.Remove(d); DestroyNow(d.obj); }
            DoLoad();
        }

        static void RunStarts()
        {
            for (int round = 0; round < 20; round++)
            {
                var todo = live.Where(b => !b.started && b.enabledFlag && !b.destroyed && b.go.activeInHierarchy).ToList();
                if (todo.Count == 0) return;
                foreach (var b in todo)
                    if (!b.started && b.enabledFlag && !b.destroyed && b.go.activeInHierarchy) { b.started = true; Call(b, "Start"); }
            }
        }

        static void ForLive(string method)
        {
            foreach (var b in live.ToArray())
                if (b.started && b.enabledFlag && !b.destroyed && b.go.activeInHierarchy) Call(b, method);
        }

        // ---- life cycle ----
        internal static void Enter(GameObject g) { g.inScene = true; if (g.transform.parent == null && !roots.Contains(g)) roots.Add(g); }
        internal static void RootLeft(GameObject g) => roots.Remove(g);
        internal static void RootJoined(GameObject g) { if (g.inScene && !g.destroyed && !roots.Contains(g)) roots.Add(g); }

        internal static void PutInScene(GameObject g)
        {
            foreach (var t in Tree(g)) t.inScene = true;
            if (g.transform.parent == null) RootJoined(g);
            ActiveChanged(g, false);
        }

        static IEnumerable<GameObject> Tree(GameObject g)
        {
            yield return g;
            foreach (var c in g.transform.children.ToArray()) foreach (var d in Tree(c.gameObject)) yield return d;
        }

        internal static void Added(Component c)
        {
            if (!c.go.activeInHierarchy) return;
            if (c is MonoBehaviour m) Wake(m); else c.Activated();
        }

        static void Wake(MonoBehaviour m)
        {
            if (m.destroyed) return;
            if (!m.awoken) { m.awoken = true; live.Add(m); Call(m, "Awake"); }
            if (m.enabledFlag && !m.destroyed && m.go.activeInHierarchy) Call(m, "OnEnable");
        }

        internal static void ActiveChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (was == now) return;
            if (now) Activate(g); else Deactivate(g);
        }

        static void Activate(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var c in g.comps.ToArray())
                if (c is MonoBehaviour m) Wake(m); else if (!c.destroyed) c.Activated();
            foreach (var t in g.transform.children.ToArray()) if (t.gameObject.activeFlag) Activate(t.gameObject);
        }

        static void Deactivate(GameObject g)
        {
            foreach (var m in g.comps.OfType<MonoBehaviour>().ToArray())
            {
                StopCoroutines(m, c => true);
                if (m.awoken && m.enabledFlag && !m.destroyed) Call(m, "OnDisable");
            }
            foreach (var t in g.transform.children.ToArray()) if (t.gameObject.activeFlag) Deactivate(t.gameObject);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour m) || !m.awoken || m.destroyed || !m.go.activeInHierarchy) return;
            Call(m, m.enabledFlag ? "OnEnable" : "OnDisable");
        }

        internal static void Destroy(Object o, float t)
        {
            if (o == null) return;
            doomed.Add((o, t > 0 ? Time.time + t : float.MinValue));
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is Transform) { Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead."); return; }
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) Deactivate(g);
                var all = Tree(g).ToList();
                foreach (var x in all)
                    foreach (var m in x.comps.OfType<MonoBehaviour>().ToArray())
                        if (m.awoken && !m.destroyed) Call(m, "OnDestroy");
                foreach (var x in all) { foreach (var c in x.comps) Gone(c); x.destroyed = true; roots.Remove(x); }
                var p = g.transform.parentT;
                if (p != null) { p.children.Remove(g.transform); g.transform.parentT = null; }
                return;
            }
            if (o is Component k)
            {
                if (k is MonoBehaviour m && m.awoken && !m.destroyed)
                {
                    if (m.enabledFlag && m.go.activeInHierarchy) Call(m, "OnDisable");
                    Call(m, "OnDestroy");
                }
                k.go?.comps.Remove(k);
                Gone(k);
                return;
            }
            o.destroyed = true;
        }

        static void Gone(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour m)
            {
                live.Remove(m);
                StopCoroutines(m, r => true);
                invokes.RemoveAll(i => i.owner == m);
            }
            if (c is ITick t) ticking.Remove(t);
        }

        // ---- calling by name ----
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, bool withArg)
        {
            if (methods.TryGetValue((type, name, withArg), out var mi)) return mi;
            const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null && mi == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var all = t.GetMethods(f).Where(x => x.Name == name && !x.IsGenericMethod).ToList();
                mi = withArg ? all.FirstOrDefault(x => x.GetParameters().Length == 1) ?? all.FirstOrDefault(x => x.GetParameters().Length == 0)
                             : all.FirstOrDefault(x => x.GetParameters().Length == 0);
            }
            return methods[(type, name, withArg)] = mi;
        }

        static void Call(MonoBehaviour m, string name, object[] args = null)
        {
            var mi = FindMethod(m.GetType(), name, args != null);
            if (mi == null) return;
            Invoke(m, mi, args);
        }

        static object Invoke(MonoBehaviour m, MethodInfo mi, object[] args)
        {
            try
            {
                var r = mi.Invoke(m, mi.GetParameters().Length == 0 ? null : args);
                if (r is IEnumerator e && !m.destroyed) StartCoroutine(m, e, mi.Name);
                return r;
            }
            catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
            catch (Exception ex) { Debug.LogException(ex); }
            return null;
        }

        internal static bool Send(GameObject g, string method, object value, bool hasArg, SendMessageOptions options)
        {
            bool any = false;
            // Unity sends no message to an inactive object; here an object that is not in the
            // scene, such as a prefab placeholder, still receives it while inactive.
            if (g.activeInHierarchy || !g.inScene)
                foreach (var m in g.comps.OfType<MonoBehaviour>().ToArray())
                {
                    if (m.destroyed) continue;
                    var mi = FindMethod(m.GetType(), method, hasArg);
                    if (mi == null) continue;
                    object[] args = null;
                    var ps = mi.GetParameters();
                    if (ps.Length == 1)
                    {
                        var pt = ps[0].ParameterType; object v = value;
                        if (v != null && !pt.IsInstanceOfType(v))
                        {
                            try { v = pt.IsEnum ? Enum.Parse(pt, v.ToString(), true) : Convert.ChangeType(v, pt, System.Globalization.CultureInfo.InvariantCulture); }
                            catch (Exception) { continue; }
                        }
                        if (v == null && pt.IsValueType) v = Activator.CreateInstance(pt);
                        args = new[] { v };
                    }
                    any = true;
                    Invoke(m, mi, args);
                }
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + method + " has no receiver!");
            return any;
        }

        public static void ApplicationQuit()
        {
            foreach (var m in live.ToArray()) if (!m.destroyed) Call(m, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (var m in live.ToArray()) if (!m.destroyed && m.go.activeInHierarchy) Call(m, "OnApplicationPause", new object[] { paused });
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour m, IEnumerator e, string method)
        {
            if (e == null) return null;
            if (m.go == null || !m.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + m.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = m, root = e, method = method };
            c.stack.Push(e);
            routines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                if (c.stack.Count == 0) { Finish(c); return; }
                var top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); Finish(c); return; }
                if (c.done) return;
                if (!more) { c.stack.Pop(); continue; }
                var cur = top.Current;
                if (cur is IEnumerator inner) { c.stack.Push(inner); continue; }
                if (cur is Coroutine sub && sub.done) continue;   // already finished: go on at once, like a nested IEnumerator
                c.waitFor = cur;
                c.yieldFrame = Time.frameCount;
                c.yieldAtEnd = atEndOfFrame;
                if (cur is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
                return;
            }
        }

        static void Finish(Coroutine c) { c.done = true; routines.Remove(c); }

        static bool Ready(Coroutine c)
        {
            var w = c.waitFor;
            if (w is WaitForEndOfFrame) return atEndOfFrame && !(c.yieldAtEnd && c.yieldFrame == Time.frameCount);
            if (atEndOfFrame || c.yieldFrame >= Time.frameCount) return false;
            switch (w)
            {
                case WaitForSeconds _: return Time.time >= c.resumeAt;
                case WWW www: return www.isDone;
                case AsyncOperation op: return op.isDone;
                case Coroutine other: return other.done;
                default: return true;
            }
        }

        static void RunRoutines()
        {
            foreach (var c in routines.ToArray())
                if (!c.done && Ready(c)) Step(c);
        }

        internal static void StopCoroutines(MonoBehaviour m, Func<Coroutine, bool> which)
        {
            foreach (var c in routines.Where(c => c.owner == m && which(c)).ToList()) Finish(c);
        }

        // ---- invokes ----
        internal static void AddInvoke(MonoBehaviour m, string method, float delay, float rate) => invokes.Add((m, method, Time.time + delay, rate));
        internal static void CancelInvoke(MonoBehaviour m, string method) => invokes.RemoveAll(i => i.owner == m && (method == null || i.method == method));

        static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.at > Time.time || !invokes.Contains(i)) continue;
                invokes.Remove(i);
                if (i.owner.destroyed) continue;
                if (i.rate > 0) invokes.Add((i.owner, i.method, Math.Max(i.at + i.rate, Time.time), i.rate));
                var mi = FindMethod(i.owner.GetType(), i.method, false);
                if (mi == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                else Invoke(i.owner, mi, null);
            }
        }

        // ---- scenes ----
        internal static AsyncOperation LoadLevel(int index, string name)
        {
            if (name != null)
            {
                int i = SceneNames.FindIndex(s => string.Equals(s, name, StringComparison.OrdinalIgnoreCase));
                if (i >= 0) { index = i; name = SceneNames[i]; }
                else if (SceneNames.Count > 0) { Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings."); return null; }
            }
            else if (index >= 0 && index < SceneNames.Count) name = SceneNames[index];
            else if (SceneNames.Count > 0) { Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings."); return null; }
            var op = new AsyncOperation();
            pendingLoad = (index, name ?? "", op);
            return op;
        }

        static void DoLoad()
        {
            if (pendingLoad == null) return;
            var (index, name, op) = pendingLoad.Value;
            if (!op.allowSceneActivation) { op.progress = 0.9f; return; }
            pendingLoad = null;
            foreach (var r in roots.ToArray()) if (!r.keepOnLoad) DestroyNow(r);
            Application.loadedLevel = index; Application.loadedLevelName = name;
            try { SceneLoader?.Invoke(index, name); } catch (Exception ex) { Debug.LogException(ex); }
            op.progress = 1; op.isDone = true;
        }

        // ---- finding ----
        internal static IEnumerable<Component> InChildren(GameObject g, bool includeInactive)
        {
            if (g == null || (!includeInactive && !g.ActiveChain)) yield break;
            foreach (var c in g.comps.ToArray()) if (!c.destroyed) yield return c;
            foreach (var t in g.transform.children.ToArray())
                if (includeInactive || t.gameObject.activeFlag)
                    foreach (var c in InChildren(t.gameObject, includeInactive)) yield return c;
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            var active = AllActive();
            if (type.IsAssignableFrom(typeof(GameObject))) return active;
            return active.SelectMany(g => g.comps).Where(c => type.IsInstanceOfType(c) && !c.destroyed);
        }

        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();

        static bool loadedAll;

        // A component type by name from the loaded assemblies that use the engine; at the first miss, the program's folder is loaded too.
        internal static Type FindType(string name, Type baseType)
        {
            Scan();
            if (!types.ContainsKey(name) && !loadedAll)
            {
                loadedAll = true;
                var have = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(x => x.GetName().Name));
                foreach (var f in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                    if (!have.Contains(Path.GetFileNameWithoutExtension(f)))
                        try { Assembly.Load(AssemblyName.GetAssemblyName(f)); } catch (Exception) { }
                Scan();
            }
            if (!types.TryGetValue(name, out var r))   // a prefab name may differ from its class name in case only
                r = types.FirstOrDefault(kv => string.Equals(kv.Key, name, StringComparison.OrdinalIgnoreCase)).Value;
            return r != null && baseType.IsAssignableFrom(r) ? r : null;
        }

        static void Scan()
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                if (scanned.Add(a) && (a == typeof(Component).Assembly || a.GetReferencedAssemblies().Any(n => n.Name == "UnityEngine")))
                {
                    Type[] ts;
                    try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(t => t != null).ToArray(); }
                    foreach (var t in ts)
                        if (typeof(Component).IsAssignableFrom(t))
                        {
                            if (!types.ContainsKey(t.Name) || t.Namespace == null) types[t.Name] = t;
                            types[t.FullName] = t;
                        }
                }
        }

        // ---- placeholders and wiring ----
        static readonly Assembly engine = typeof(Component).Assembly;

        /// <summary>True when the nearest caller outside the engine is the game's own code (not NGUI, a plug-in or the host).</summary>
        internal static bool CalledFromGame()
        {
            var trace = new System.Diagnostics.StackTrace(1, false);
            for (int i = 0; i < trace.FrameCount; i++)
            {
                var a = trace.GetFrame(i).GetMethod()?.DeclaringType?.Assembly;
                if (a != null && a != engine) return a.GetName().Name == "Game";
            }
            return false;
        }

        /// <summary>The component a placeholder is asked for, added (and wired) as its prefab would have it.</summary>
        internal static Component AddAsked(GameObject g, Type type)
        {
            // In Unity an object asked for a component it lacks simply has none; here a
            // placeholder gets one added, with Collider, Renderer and WiredAs types swapped for a
            // concrete class and Transform or abstract bases refused.
            var t = type == typeof(Transform) ? null : Concrete(type);
            if (t == null) return null;
            var c = g.AddComponent(t);
            if (c is MonoBehaviour m) Wire(m, 2);
            return c;
        }


        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        internal static Object Placeholder(string path, Type type)
        {
            string last = path.Substring(path.LastIndexOf('/') + 1);
            string low = path.ToLowerInvariant();
            if (type == typeof(Object))
                type = FindType(last, typeof(MonoBehaviour)) != null || low.Contains("prefab") ? typeof(GameObject)
                    : low.Contains("anim") ? typeof(AnimationClip)
                    : low.Contains("audio") || low.Contains("sound") || low.Contains("music") ? typeof(AudioClip)
                    : low.Contains("material") ? typeof(Material)
                    : low.Contains("font") ? typeof(Font) : typeof(Texture2D);
            string key = path + "|" + type.FullName;
            if (placeholders.TryGetValue(key, out var p) && p) return p;
            Object made;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var mb = FindType(last, typeof(MonoBehaviour));
                var g = new GameObject(last, false) { placeholder = true };
                if (mb != null) g.AddComponent(mb);
                if (type != typeof(GameObject) && g.GetComponent(type) == null && !type.IsAbstract) g.AddComponent(type);
                foreach (var m in g.comps.OfType<MonoBehaviour>().ToArray()) Wire(m, 3);
                PrefabMade?.Invoke(g);
                made = type == typeof(GameObject) ? g : (Object)g.GetComponent(type);
            }
            else if (type == typeof(Texture) || type == typeof(Texture2D)) made = new Texture2D(64, 64);
            else if (type.IsAbstract || type == typeof(TextAsset) || type.GetConstructor(Type.EmptyTypes) == null) return null;
            else made = (Object)Activator.CreateInstance(type);
            if (made == null) return null;
            if (!(made is Component)) made.name = last;
            return placeholders[key] = made;
        }

        static bool Serialized(FieldInfo f) =>
            !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType, 0);

        static bool Serializable(Type t, int depth)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (depth > 1 || typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsPointer) return false;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType(), depth + 1);
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0], depth + 1);
            if (t.IsValueType) return true;
            return !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System");
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            const BindingFlags f = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var fi in t.GetFields(f)) if (Serialized(fi)) yield return fi;
        }

        /// <summary>The component a prefab usually holds in a field of a base type (set by the host, e.g. an NGUI widget is a sprite).</summary>
        public static readonly Dictionary<Type, Type> WiredAs = new Dictionary<Type, Type>();

        static Type Concrete(Type t)
        {
            if (WiredAs.TryGetValue(t, out var w)) return w;
            if (t == typeof(Collider)) return typeof(BoxCollider);
            if (t == typeof(Renderer)) return typeof(MeshRenderer);
            if (t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) return null;
            return t;
        }

        // What a prefab gives a component in the editor: children for its object fields, empty strings, lists and arrays.
        public static void Wire(MonoBehaviour c, int depth)
        {
            foreach (var f in Fields(c.GetType()))
            {
                if (f.IsDefined(typeof(HideInInspector), false)) continue;
                var ft = f.FieldType; var v = f.GetValue(c);
                if (v != null && !(v is Object uo && !uo)) continue;
                if (ft == typeof(string)) f.SetValue(c, "");
                else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                else if (ft.IsGenericType) f.SetValue(c, Activator.CreateInstance(ft));
                else if (typeof(Object).IsAssignableFrom(ft))
                {
                    var ct = ft == typeof(GameObject) || ft == typeof(Transform) ? typeof(Transform) : typeof(Component).IsAssignableFrom(ft) ? Concrete(ft) : null;
                    if (ct == null || depth <= 0) continue;
                    // Where Unity leaves an unassigned reference field null, this gives it a new
                    // child placeholder named after the field, wired in turn for depth levels
                    // down.
                    var child = new GameObject(f.Name, false) { placeholder = true };
                    child.transform.SetParent(c.transform, false);
                    Object val = ft == typeof(GameObject) ? child : ct == typeof(Transform) ? child.transform : (Object)child.AddComponent(ct);
                    foreach (var m in child.comps.OfType<MonoBehaviour>().ToArray()) Wire(m, depth - 1);
                    if (c.gameObject.inScene) PutInScene(child);   // wired on an object already in the scene
                    f.SetValue(c, val);
                }
                else if (!ft.IsValueType && ft.GetConstructor(Type.EmptyTypes) != null) f.SetValue(c, Activator.CreateInstance(ft));
            }
        }

        // ---- Instantiate ----
        internal static Object Clone(Object original, Transform parent, Vector3? position = null, Quaternion? rotation = null)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null) { var a = original.CloneAsset(); a.name = original.name + "(Clone)"; return a; }
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(src, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component && !(pair.Key is Transform))
                    foreach (var f in Fields(pair.Key.GetType())) f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map, 0));
            copy.name = src.name + "(Clone)";
            if (parent != null) copy.transform.SetParent(parent, false);
            if (position != null) { copy.transform.position = position.Value; copy.transform.rotation = rotation.Value; }
            if (parent == null || parent.gameObject.inScene) PutInScene(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, false) { activeFlag = src.activeFlag, tag = src.tag, layer = src.layer, placeholder = src.placeholder };
            var t = g.transform; var s = src.transform;
            t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
            map[src] = g; map[s] = t;
            foreach (var c in src.comps)
            {
                if (c is Transform || c.destroyed) continue;
                var k = (Component)Activator.CreateInstance(c.GetType(), true);
                k.go = g; g.comps.Add(k);
                if (k is Behaviour b) b.enabledFlag = ((Behaviour)c).enabledFlag;
                map[c] = k;
            }
            foreach (var ch in s.children)
            {
                var cg = CopyTree(ch.gameObject, map);
                cg.transform.parentT = t; t.children.Add(cg.transform);
            }
            return g;
        }

        static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static object Remap(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var r) ? r : o;
                case string _: return v;
                case Array arr:
                    var na = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                    for (int i = 0; i < arr.Length; i++) na.SetValue(Remap(arr.GetValue(i), map, depth + 1), i);
                    return na;
                case IList list when v.GetType().IsGenericType:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in list) nl.Add(Remap(e, map, depth + 1));
                    return nl;
            }
            if (v.GetType().IsValueType || depth > 4) return v;
            var copy = memberwise.Invoke(v, null);
            foreach (var f in Fields(v.GetType())) f.SetValue(copy, Remap(f.GetValue(v), map, depth + 1));
            return copy;
        }
    }

    internal interface ITick { bool Tick(float dt); }
}
