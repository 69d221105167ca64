// Part of the stand-in for the NGUI UI plug-in: what the console host calls to click, drag, type and read widgets.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class NGUIHost
{
	static void Touch(GameObject go)
	{
		UICamera.currentTouch = new UICamera.MouseOrTouch { current = go, pressed = go, last = go };
		UICamera.hoveredObject = UICamera.selectedObject = go;
	}

	/// <summary>An NGUI click: OnPress(true), OnPress(false), then OnClick to every component of the object
	/// (UIButton.onClick, UIEventListener.onClick, UIToggle, UIButtonMessage, UIPlayTween and the game's own OnClick).
	/// False (nothing sent) if the object is inactive or is a button set to isEnabled = false.</summary>
	public static bool Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		foreach (UIButton b in go.GetComponents<UIButton>()) if (b.enabled && !b.isEnabled) return false;
		Touch(go);
		try
		{
			UICamera.Notify(go, "OnPress", true);
			UICamera.Notify(go, "OnPress", false);
			UICamera.Notify(go, "OnClick", null);
		}
		finally { UICamera.currentTouch = null; }
		return true;
	}

	/// <summary>A drag of item dropped on target: OnPress, OnDragStart, OnDragEnd over target, OnDrop to target, release.</summary>
	public static void DragDrop(GameObject item, GameObject target)
	{
		if (item == null || !item.activeInHierarchy) return;
		Touch(item);
		try
		{
			UICamera.Notify(item, "OnPress", true);
			UICamera.Notify(item, "OnDragStart", null);
			GameObject dragged = UICamera.currentTouch.dragged ?? item;
			UICamera.hoveredObject = target;
			UICamera.Notify(dragged, "OnDragEnd", null);
			UICamera.Notify(target, "OnDrop", dragged);
			UICamera.Notify(item, "OnPress", false);
		}
		finally { UICamera.currentTouch = null; }
	}

	/// <summary>Sets the text of the object's UIInput (onChange), then submits it (onSubmit, OnSubmit); a UISlider is dragged to the value typed (0 to 1).</summary>
	public static bool Type(GameObject go, string text)
	{
		UIInput input = go != null ? go.GetComponent<UIInput>() : null;
		if (input == null)
		{
			UISlider slider = go != null ? go.GetComponent<UISlider>() : null;
			float v;
			if (slider == null || !float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out v)) return false;
			slider.value = v;
			return true;
		}
		input.isSelected = true;
		input.value = text;
		input.Submit();
		UICamera.Notify(go, "OnSubmit", null);
		return true;
	}

	/// <summary>What the object's widgets show, e.g. label "Login", sprite "btn_ok", input "abc", toggle on, slider 0.50; empty if none.</summary>
	public static string Content(GameObject go)
	{
		List<string> parts = new List<string>();
		foreach (Component c in go.GetComponents<Component>())
		{
			if (c is UILabel l) parts.Add("label \"" + NGUIText.StripSymbols(l.text).Replace("\n", "\\n") + "\"");
			else if (c is UISprite s) parts.Add("sprite \"" + s.spriteName + "\"");
			else if (c is UITexture t && t.mainTexture != null) parts.Add("texture \"" + t.mainTexture.name + "\"");
			else if (c is UIInput i) parts.Add("input \"" + i.value + "\"");
			else if (c is UIToggle g) parts.Add("toggle " + (g.value ? "on" : "off"));
			else if (c is UIProgressBar p) parts.Add((c is UISlider ? "slider " : c is UIScrollBar ? "scrollbar " : "progress ") + p.value.ToString("0.00", CultureInfo.InvariantCulture));
			else if (c is UIButton b && !b.isEnabled) parts.Add("button disabled");
		}
		return string.Join(", ", parts);
	}
}
