// Part of the stand-in for the NGUI UI plug-in: NGUITools, NGUIMath, NGUIText and RealTime helpers.
using System.Text.RegularExpressions;
using UnityEngine;

public static class NGUITools
{
	public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }
	public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }

	public static void SetActive(GameObject go, bool state) { if (go != null) go.SetActive(state); }

	/// <summary>A copy of the prefab as a child of the parent, named like the prefab, at the parent's origin and on its layer.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject();
		if (prefab != null) go.name = prefab.name;
		if (parent == null) return go;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}

	/// <summary>A new widget of type T on a child of go, drawn above the widgets already under go.</summary>
	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		int depth = -1;
		foreach (UIWidget w in go.GetComponentsInChildren<UIWidget>()) depth = Mathf.Max(depth, w.depth);
		GameObject child = AddChild(go, null);
		child.name = typeof(T).Name;
		T widget = child.AddComponent<T>();
		widget.depth = depth + 1;
		return widget;
	}

	/// <summary>The component of type T on go or on the nearest of its parents.</summary>
	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go != null ? go.transform : null; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static T FindInParents<T>(Transform trans) where T : Component
	{
		return trans != null ? FindInParents<T>(trans.gameObject) : null;
	}

	/// <summary>Destroys an object; a game object is first taken out of its parent so that layouts no longer count it.</summary>
	public static void Destroy(Object obj)
	{
		if (obj == null) return;
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		Object.Destroy(obj);
	}

	public static void DestroyImmediate(Object obj) { if (obj != null) Object.DestroyImmediate(obj); }

	public static void DestroyChildren(Transform t)
	{
		while (t.childCount > 0) Destroy(t.GetChild(0).gameObject);
	}
}

public static class NGUIMath
{
	/// <summary>Where the pivot lies in a rect, from (0,0) bottom-left to (1,1) top-right.</summary>
	public static Vector2 GetPivotOffset(UIWidget.Pivot pv)
	{
		int i = (int)pv;
		return new Vector2((i % 3) * 0.5f, 1f - (i / 3) * 0.5f);
	}

	public static Bounds CalculateRelativeWidgetBounds(Transform trans) { return CalculateRelativeWidgetBounds(trans, trans); }

	/// <summary>The box around every enabled widget under content (active objects), in the space of relativeTo.</summary>
	public static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content)
	{
		bool any = false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		if (content != null && relativeTo != null)
			foreach (UIWidget w in content.GetComponentsInChildren<UIWidget>())
			{
				if (!w.enabled) continue;
				foreach (Vector3 c in w.localCorners)
				{
					Vector3 p = relativeTo.InverseTransformPoint(w.transform.TransformPoint(c));
					if (!any) { min = max = p; any = true; }
					else { min = Vector3.Min(min, p); max = Vector3.Max(max, p); }
				}
			}
		return new Bounds((min + max) * 0.5f, max - min);
	}
}

public static class NGUIText
{
	static readonly Regex symbols = new Regex(@"\[(?:[0-9a-fA-F]{6}(?:[0-9a-fA-F]{2})?|-|/?[bisuBISU]|/?sub|/?sup|url=[^\]]*|/url)\]");

	/// <summary>The text without NGUI's colour and style codes ([ff0000], [-], [b], ...).</summary>
	public static string StripSymbols(string text) { return text == null ? null : symbols.Replace(text, ""); }
}

/// <summary>Time that ignores Time.timeScale.</summary>
public static class RealTime
{
	public static float time { get { return Time.realtimeSinceStartup; } }
}
