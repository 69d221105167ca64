// Part of the stand-in for the Unity engine: camera, animation, particles, colliders, renderers and assets (state kept, nothing drawn or heard).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    // A perspective (or orthographic) camera over the whole screen.
    public class Camera : Behaviour
    {
        static readonly List<Camera> all = new List<Camera>();
        public Camera() { all.Add(this); }
        public float fieldOfView = 60, nearClipPlane = 0.3f, farClipPlane = 1000, orthographicSize = 5, depth;
        public bool orthographic;
        public Rect rect = new Rect(0, 0, 1, 1);
        float Aspect => Screen.width * rect.width / (Screen.height * rect.height);
        // The camera tagged MainCamera, else the first perspective one, else any enabled camera.
        public static Camera main
        {
            // Unity's Camera.main gives only an enabled camera tagged MainCamera, and null when
            // there is none; falling back to an untagged camera happens only in this stub.
            get
            {
                all.RemoveAll(c => c.destroyed);
                var a = all.Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
                return a.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? a.FirstOrDefault(c => !c.orthographic) ?? a.FirstOrDefault();
            }
        }
        float HalfH(float z) => orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * z;
        public Vector3 WorldToViewportPoint(Vector3 world)
        {
            var p = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            float h = HalfH(p.z), w = h * Aspect;
            return h == 0 ? new Vector3(0.5f, 0.5f, p.z) : new Vector3(0.5f + p.x / w * 0.5f, 0.5f + p.y / h * 0.5f, p.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = HalfH(v.z), w = h * Aspect;
            return transform.position + transform.rotation * new Vector3((v.x - 0.5f) * 2 * w, (v.y - 0.5f) * 2 * h, v.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            var v = WorldToViewportPoint(world);
            return new Vector3((rect.x + v.x * rect.width) * Screen.width, (rect.y + v.y * rect.height) * Screen.height, v.z);
        }
        public Ray ScreenPointToRay(Vector3 s)
        {
            var o = ViewportToWorldPoint(new Vector3((s.x / Screen.width - rect.x) / rect.width, (s.y / Screen.height - rect.y) / rect.height, nearClipPlane));
            return new Ray(o, orthographic ? transform.forward : o - transform.position);
        }
    }

    public class AnimationClip : Object
    {
        internal readonly List<AnimationCurve> curves = new List<AnimationCurve>();
        public float length => curves.SelectMany(c => c.keys).Select(k => k.time).DefaultIfEmpty(0).Max();
        /// <summary>
        /// The path, type and property name are ignored: the curve only adds to the clip's length,
        /// and playing the clip changes nothing, unlike Unity, which animates the named property.
        /// </summary>
        public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve) => curves.Add(curve);
    }

    public class AnimationState
    {
        internal bool playing;
        public string name;
        public AnimationClip clip;
        public float speed = 1, time;
        public float length => clip?.length ?? 0;
    }

    // Legacy animation: which clips play; a clip stops once its length has run (at once for the absent art's empty clips).
    public class Animation : Behaviour, ITick
    {
        [SerializeField] List<AnimationClip> clips = new List<AnimationClip>();
        readonly List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip;
        public bool playAutomatically = true;
        AnimationState State(string name)
        {
            foreach (var c in clips) if (!states.Any(s => s.name == c.name)) states.Add(new AnimationState { name = c.name, clip = c });
            var st = states.FirstOrDefault(s => s.name == name);
            // For an unknown non-null name an empty clip of that name is added, so the indexer and
            // Play(name) always find a state; Unity's indexer gives null and its Play returns
            // false for a clip the Animation does not have.
            if (st == null && name != null) { clips.Add(new AnimationClip { name = name }); st = State(name); }
            return st;
        }
        public AnimationState this[string name] => State(name);
        public bool isPlaying => states.Any(s => s.playing);
        public bool IsPlaying(string name) => states.Any(s => s.playing && s.name == name);
        public void AddClip(AnimationClip c, string newName)
        {
            clips.RemoveAll(x => x.name == newName); states.RemoveAll(s => s.name == newName);
            if (c.name != newName) { c = (AnimationClip)Instantiate(c); c.name = newName; }
            clips.Add(c);
        }
        public bool Play() { var c = clip ?? clips.FirstOrDefault(); return c != null && Play(c.name); }
        public bool Play(string animation)
        {
            var st = State(animation);
            foreach (var s in states) s.playing = false;
            st.time = 0; st.playing = true;
            if (!EngineHost.ticking.Contains(this)) EngineHost.ticking.Add(this);
            return true;
        }
        public void Stop() { foreach (var s in states) { s.playing = false; s.time = 0; } }
        internal override void Activated() { if (playAutomatically && clip != null) Play(); }
        bool ITick.Tick(float dt)
        {
            if (destroyed) return false;
            if (enabled && gameObject.activeInHierarchy)
                foreach (var s in states.Where(s => s.playing))
                    if ((s.time += dt * s.speed) >= s.length) { s.playing = false; s.time = 0; }
            return isPlaying;
        }
    }

    // Mecanim: keeps the state last played.
    public class Animator : Behaviour
    {
        public string playing;
        public void Play(string stateName) => playing = stateName;
    }

    // Particles: play state over the system's duration.
    public class ParticleSystem : Component, ITick
    {
        bool playing;
        public float duration = 5, startSize = 1, emissionRate = 10, time;
        public bool loop = true, playOnAwake = true;
        public bool isPlaying => playing;
        public void Play()
        {
            foreach (var p in GetComponentsInChildren<ParticleSystem>(true))
            {
                if (!p.playing) p.time = 0;
                p.playing = true;
                if (!EngineHost.ticking.Contains(p)) EngineHost.ticking.Add(p);
            }
        }
        public void Stop() { foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) p.playing = false; }
        internal override void Activated() { if (playOnAwake) Play(); }
        bool ITick.Tick(float dt)
        {
            if (destroyed || !playing) return false;
            if (gameObject.activeInHierarchy && (time += dt) >= duration) { if (loop) time -= duration; else playing = false; }
            return playing;
        }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class Collider : Behaviour
    {
        static readonly List<Collider> all = new List<Collider>();
        public Collider() { all.Add(this); }
        internal static List<Collider> Active { get { all.RemoveAll(c => c.destroyed); return all.Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList(); } }
        internal virtual Bounds Local => new Bounds(Vector3.zero, Vector3.zero);
        // The world axis-aligned box around the collider's local box.
        public Bounds bounds
        {
            get
            {
                var l = Local; var b = new Bounds(transform.TransformPoint(l.min), Vector3.zero);
                for (int i = 1; i < 8; i++)
                    b.Encapsulate(transform.TransformPoint(new Vector3((i & 1) != 0 ? l.max.x : l.min.x, (i & 2) != 0 ? l.max.y : l.min.y, (i & 4) != 0 ? l.max.z : l.min.z)));
                return b;
            }
        }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
        internal override Bounds Local => new Bounds(center, size);
    }

    public class Renderer : Behaviour
    {
        Material shared;
        bool own;
        /// <summary>
        /// Unity's isVisible is true only while some camera renders the object; here it only
        /// reflects whether the renderer is enabled and active.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
        public Material sharedMaterial { get => shared; set { shared = value; own = false; } }
        // The first read makes this renderer's own copy, as the engine does.
        public Material material
        {
            get { if (!own) { shared = shared != null ? new Material(shared) : new Material((Shader)null); own = true; } return shared; }
            set { shared = value; own = true; }
        }
    }
    public class MeshRenderer : Renderer { }

    public class Shader : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; name = source.name; foreach (var c in source.colors) colors[c.Key] = c.Value; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public void SetColor(string name, Color c) => colors[name] = c;
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : Color.white;
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;
        internal TextAsset(byte[] data) { this.data = data; }
        public byte[] bytes => (byte[])data.Clone();
        public string text => Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
        public override string ToString() => text;
    }

    public class Font : Object { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
    // uGUI's base of visible elements; the game draws its UI with NGUI.
    public abstract class Graphic : Behaviour
    {
        public Color color = Color.white;
    }
}
