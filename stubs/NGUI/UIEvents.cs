// Part of the stand-in for the NGUI UI plug-in: event delegates, the UI camera's touch and event listeners.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>A callback: a delegate, or a method named on a target component (as a prefab wires it).</summary>
[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	Callback mCallback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	public bool Execute()
	{
		if (mCallback != null) { mCallback(); return true; }
		if (target == null || string.IsNullOrEmpty(methodName)) return false;
		MethodInfo m = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		if (m == null) return false;
		m.Invoke(target, null);
		return true;
	}

	/// <summary>Runs every delegate of the list (a copy, so callbacks may change the list).</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate d in list.ToArray()) if (d != null) d.Execute();
	}
}

/// <summary>Holds the current touch and delivers NGUI's events (OnClick, OnPress, ...) as messages.</summary>
public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public GameObject last, current, pressed, dragged;
	}

	public static MouseOrTouch currentTouch;
	public static GameObject selectedObject;
	public static GameObject hoveredObject;

	public static bool IsHighlighted(GameObject go) { return go != null && hoveredObject == go; }

	/// <summary>Sends the event to every component of an active object that has a method of that name.</summary>
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go == null || !go.activeInHierarchy) return;
		if (obj == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>Forwards an object's click to a delegate set from code.</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	public void OnClick() { if (onClick != null) onClick(gameObject); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
