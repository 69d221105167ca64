// Stand-in for the iTween animation plug-in: moves, rotates, colours and shakes a GameObject over time from an Update, calling its onupdate/oncomplete by SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Unity's iTween defines many more ease types, among them quadratic, cubic, bounce and elastic
	/// ones; this stub knows only these four, and any other name falls back to linear.
	/// </summary>
	public enum EaseType
	{
		linear,
		easeOutQuint,
		easeInOutCirc,
		easeInOutExpo
	}

	enum Kind { Move, Rotate, Look, Color, Shake }

	static readonly List<iTween> running = new List<iTween>();
	static readonly System.Random random = new System.Random();

	Kind kind;
	Hashtable args;
	EaseType ease;
	float time, delay, elapsed;
	bool local, started;
	Vector3 from, to;
	Vector3[] path;
	float[] pathLength;
	Quaternion fromRot, toRot;
	Color fromColor, toColor;
	Material material;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		// Here an odd argument count silently drops the last key; iTween logs an error and returns
		// null instead.
		for (int i = 0; i + 1 < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		MoveTo(target, Hash("position", position, "time", time));
	}

	// position or x/y/z, or a path (movetopath, orienttopath); time or speed, delay, islocal, easetype.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Move);
	}

	public static void RotateTo(GameObject target, Vector3 rotation, float time)
	{
		RotateTo(target, Hash("rotation", rotation, "time", time));
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Rotate);
	}

	// looktarget: a Transform or a Vector3 to turn to face.
	public static void LookTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Look);
	}

	// color: the Renderer's material colour to reach.
	public static void ColorTo(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Color);
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		ShakePosition(target, Hash("amount", amount, "time", time));
	}

	// amount: the largest offset on each axis, fading out over the time; the object ends where it began.
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Launch(target, args, Kind.Shake);
	}

	public static void ShakeLocalPosition(GameObject target, Vector3 amount, float time)
	{
		ShakePosition(target, Hash("amount", amount, "time", time, "islocal", true));
	}

	// Stops every running tween where it is, without its oncomplete.
	public static void Stop()
	{
		foreach (iTween tween in running.ToArray())
			tween.Finish();
	}

	static void Launch(GameObject target, Hashtable args, Kind kind)
	{
		if (target == null)
			return;
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = new Hashtable();
		foreach (DictionaryEntry e in args)
			tween.args[e.Key.ToString().ToLowerInvariant()] = e.Value;
		tween.delay = tween.Float("delay", 0);
		tween.local = tween.args["islocal"] is bool && (bool)tween.args["islocal"];
		// iTween's default ease type is easeOutExpo; this stub uses linear when easetype is
		// missing or is not one of its four names.
		object ease = tween.args["easetype"];
		if (ease is EaseType)
			tween.ease = (EaseType)ease;
		else if (!(ease is string) || !Enum.TryParse((string)ease, true, out tween.ease))
			tween.ease = EaseType.linear;
		running.Add(tween);
	}

	float Float(string key, float fallback)
	{
		return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;
	}

	Vector3 Position
	{
		get { return local ? transform.localPosition : transform.position; }
		set { if (local) transform.localPosition = value; else transform.position = value; }
	}

	Vector3 Target(string key, Vector3 current)
	{
		Vector3 v = args[key] is Vector3 ? (Vector3)args[key] : current;
		return new Vector3(Float("x", v.x), Float("y", v.y), Float("z", v.z));
	}

	// Reads where to go from the object as it is when the delay is over; a newer tween of the same kind replaces an older one.
	void Begin()
	{
		foreach (iTween other in running.ToArray())
			if (other != this && other.started && other.kind == kind && other.gameObject == gameObject)
				other.Finish();
		float distance = 0;
		switch (kind)
		{
			case Kind.Move:
				from = Position;
				// The stub follows the nodes as straight segments at an even speed; iTween passes
				// a curved Catmull-Rom spline through them.
				Vector3[] nodes = args["path"] as Vector3[];
				if (nodes != null && nodes.Length > 0)
				{
					bool fromHere = !(args["movetopath"] is bool) || (bool)args["movetopath"];
					path = new Vector3[nodes.Length + (fromHere ? 1 : 0)];
					if (fromHere)
						path[0] = from;
					nodes.CopyTo(path, fromHere ? 1 : 0);
					pathLength = new float[path.Length];
					for (int i = 1; i < path.Length; i++)
						pathLength[i] = pathLength[i - 1] + (path[i] - path[i - 1]).magnitude;
					distance = pathLength[path.Length - 1];
				}
				else
				{
					to = Target("position", from);
					distance = (to - from).magnitude;
				}
				break;
			case Kind.Rotate:
				from = local ? transform.localEulerAngles : transform.eulerAngles;
				to = Target("rotation", from);
				to = new Vector3(from.x + Turn(from.x, to.x), from.y + Turn(from.y, to.y), from.z + Turn(from.z, to.z));
				distance = (to - from).magnitude;
				break;
			case Kind.Look:
				fromRot = transform.rotation;
				Vector3 look = args["looktarget"] is Transform ? ((Transform)args["looktarget"]).position
					: args["looktarget"] is Vector3 ? (Vector3)args["looktarget"] : transform.position;
				toRot = (look - transform.position).magnitude > 0 ? Quaternion.LookRotation(look - transform.position) : fromRot;
				break;
			case Kind.Color:
				// Only this object's own Renderer is coloured here; iTween's ColorTo also colours
				// the children unless includechildren is false.
				Renderer renderer = GetComponent<Renderer>();
				material = renderer != null ? renderer.material : null;
				if (material != null)
				{
					fromColor = material.color;
					toColor = args["color"] is Color ? (Color)args["color"] : fromColor;
				}
				break;
			case Kind.Shake:
				from = Position;
				to = args["amount"] is Vector3 ? (Vector3)args["amount"] : Target("amount", Vector3.zero);
				break;
		}
		float speed = Float("speed", 0);
		time = speed > 0 && distance > 0 ? distance / speed : Float("time", 1);
	}

	void Update()
	{
		if (delay > 0)
		{
			delay -= Time.deltaTime;
			return;
		}
		if (!started)
		{
			Begin();
			started = true;
		}
		elapsed += Time.deltaTime;
		float done = time <= 0 ? 1 : Math.Min(1f, elapsed / time);
		Apply(done, Ease(done));
		Call("onupdate");
		if (done >= 1)
		{
			Finish();
			Call("oncomplete");
		}
	}

	void Apply(float done, float t)
	{
		switch (kind)
		{
			case Kind.Move:
				if (path == null)
				{
					Position = from + (to - from) * t;
					break;
				}
				Vector3 at = PathPoint(t);
				if (args["orienttopath"] is bool && (bool)args["orienttopath"])
				{
					Vector3 ahead = PathPoint(Math.Min(1f, t + 0.01f)) - at;
					if (ahead.magnitude > 0)
					{
						if (local)
							transform.localRotation = Quaternion.LookRotation(ahead);
						else
							transform.rotation = Quaternion.LookRotation(ahead);
					}
				}
				Position = at;
				break;
			case Kind.Rotate:
				if (local)
					transform.localEulerAngles = from + (to - from) * t;
				else
					transform.eulerAngles = from + (to - from) * t;
				break;
			case Kind.Look:
				transform.rotation = Quaternion.Slerp(fromRot, toRot, t);
				break;
			case Kind.Color:
				if (material != null)
					material.color = new Color(fromColor.r + (toColor.r - fromColor.r) * t, fromColor.g + (toColor.g - fromColor.g) * t,
						fromColor.b + (toColor.b - fromColor.b) * t, fromColor.a + (toColor.a - fromColor.a) * t);
				break;
			case Kind.Shake:
				if (done >= 1)
				{
					Position = from;
					break;
				}
				float left = 1 - done;
				Position = from + new Vector3(Shake(to.x), Shake(to.y), Shake(to.z)) * left;
				break;
		}
	}

	// The shortest signed turn from angle a to angle b, in degrees.
	static float Turn(float a, float b)
	{
		float d = (b - a) % 360;
		return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
	}

	static float Shake(float amount)
	{
		return (float)(random.NextDouble() * 2 - 1) * amount;
	}

	// The point at fraction t of the path's length.
	Vector3 PathPoint(float t)
	{
		float along = t * pathLength[path.Length - 1];
		for (int i = 1; i < path.Length; i++)
		{
			if (along <= pathLength[i] || i == path.Length - 1)
			{
				float span = pathLength[i] - pathLength[i - 1];
				float f = span > 0 ? Math.Max(0f, Math.Min(1f, (along - pathLength[i - 1]) / span)) : 1;
				return path[i - 1] + (path[i] - path[i - 1]) * f;
			}
		}
		return path[0];
	}

	float Ease(float p)
	{
		switch (ease)
		{
			case EaseType.easeOutQuint:
				return 1 - (float)Math.Pow(1 - p, 5);
			case EaseType.easeInOutCirc:
				return p < 0.5f ? (1 - (float)Math.Sqrt(1 - 4 * p * p)) / 2 : ((float)Math.Sqrt(1 - (2 - 2 * p) * (2 - 2 * p)) + 1) / 2;
			case EaseType.easeInOutExpo:
				if (p <= 0 || p >= 1)
					return p <= 0 ? 0 : 1;
				return p < 0.5f ? (float)Math.Pow(2, 20 * p - 10) / 2 : (2 - (float)Math.Pow(2, 10 - 20 * p)) / 2;
			default:
				return p;
		}
	}

	// Sends args[name] to args[name + "target"] (this object by default) with args[name + "params"].
	void Call(string name)
	{
		string method = args[name] as string;
		if (string.IsNullOrEmpty(method))
			return;
		GameObject target = args[name + "target"] as GameObject;
		if (target == null)
			target = gameObject;
		if (args.ContainsKey(name + "params"))
			target.SendMessage(method, args[name + "params"], SendMessageOptions.DontRequireReceiver);
		else
			target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
	}

	void Finish()
	{
		running.Remove(this);
		enabled = false;
		Destroy(this);
	}

	void OnDestroy()
	{
		running.Remove(this);
	}
}
