// Part of the stand-in for the NGUI UI plug-in: HUD text (floating texts), the HUD root and follow-target.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Floating texts: each added entry is a label that stays for its duration, then goes.</summary>
public class HUDText : MonoBehaviour
{
	public class Entry
	{
		public float time;
		public float stay;
		public UILabel label;
	}

	public List<Entry> list = new List<Entry>();

	public void Add(object obj, Color c, float stayDuration)
	{
		Entry e = new Entry { time = RealTime.time, stay = stayDuration, label = NGUITools.AddWidget<UILabel>(gameObject) };
		e.label.color = c;
		e.label.text = obj != null ? obj.ToString() : "";
		list.Add(e);
	}

	/// <summary>The same, placed at offset with that font size.</summary>
	public void Add(object obj, Color c, float stayDuration, Vector3 offset, int fontSize)
	{
		Add(obj, c, stayDuration);
		UILabel label = list[list.Count - 1].label;
		label.fontSize = fontSize;
		label.transform.localPosition = offset;
	}

	void Update()
	{
		for (int i = list.Count - 1; i >= 0; i--)
		{
			if (list[i].time + list[i].stay > RealTime.time) continue;
			NGUITools.Destroy(list[i].label.gameObject);
			list.RemoveAt(i);
		}
	}
}

/// <summary>Publishes its object as the parent of HUD elements.</summary>
public class HUDRoot : MonoBehaviour
{
	public static GameObject go;

	void Awake() { go = gameObject; }
}

/// <summary>Keeps a UI element over a 3D object: the target's place in the game camera's view, shown by the UI camera, CorrectY higher.</summary>
public class UIFollowTarget : MonoBehaviour
{
	public Transform target;
	public Camera gameCamera;
	public Camera uiCamera;
	public float CorrectY = 0f;

	void LateUpdate()
	{
		if (target == null || gameCamera == null || uiCamera == null) return;
		Vector3 pos = gameCamera.WorldToViewportPoint(target.position);
		if (pos.z <= 0f) return;
		transform.position = uiCamera.ViewportToWorldPoint(pos);
		Vector3 lp = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(lp.x), Mathf.Round(lp.y + CorrectY), 0f);
	}
}
