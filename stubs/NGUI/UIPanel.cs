// Part of the stand-in for the NGUI UI plug-in: panels and clipping, the UI root, anchors, scroll views and progress bars.
using System.Collections.Generic;
using UnityEngine;

public class UIDrawCall
{
	public enum Clipping { None, TextureMask, SoftClip, ConstrainButDontClip }
}

/// <summary>A group of widgets with its own alpha, depth and clip region; clipOffset moves the region.</summary>
public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;
	[SerializeField] int mDepth = 0;
	[SerializeField] UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
	[SerializeField] Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
	[SerializeField] Vector2 mClipOffset = Vector2.zero;

	public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public UIDrawCall.Clipping clipping { get { return mClipping; } set { mClipping = value; } }
	public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

	/// <summary>Centre (x, y) and size (z, w) of the clip region before the offset.</summary>
	public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }

	/// <summary>The clip region with the offset applied.</summary>
	public Vector4 finalClipRegion
	{
		get { return new Vector4(mClipRange.x + mClipOffset.x, mClipRange.y + mClipOffset.y, mClipRange.z, mClipRange.w); }
	}

	public Vector4 clipRange
	{
		get { return finalClipRegion; }
		set { mClipRange = new Vector4(value.x - mClipOffset.x, value.y - mClipOffset.y, value.z, value.w); }
	}
}

/// <summary>The top of the UI; the UI is manualHeight virtual pixels high.</summary>
public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;

	public int activeHeight { get { return manualHeight; } }
}

/// <summary>Places its object at a side of its container widget plus pixelOffset, then disables itself (enable it to run again).</summary>
public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public GameObject container;
	public Side side = Side.Center;
	public Vector2 pixelOffset = Vector2.zero;

	void Update()
	{
		UIWidget w = container != null ? container.GetComponent<UIWidget>() : null;
		if (w != null && transform.parent != null)
		{
			Vector3[] c = w.localCorners;
			string s = side.ToString();
			float rx = s.EndsWith("Left") ? 0f : s.EndsWith("Right") ? 1f : 0.5f;
			float ry = s.StartsWith("Bottom") ? 0f : s.StartsWith("Top") ? 1f : 0.5f;
			Vector3 local = new Vector3(Mathf.Lerp(c[0].x, c[2].x, rx) + pixelOffset.x, Mathf.Lerp(c[0].y, c[2].y, ry) + pixelOffset.y, 0f);
			Vector3 p = transform.parent.InverseTransformPoint(w.transform.TransformPoint(local));
			transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), transform.localPosition.z);
		}
		enabled = false;
	}
}

/// <summary>Scrolls a panel's content: moving the panel by a delta moves its clip offset the other way.</summary>
public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

	public Movement movement = Movement.Horizontal;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		UIPanel p = panel;
		if (p != null) p.clipOffset -= new Vector2(relative.x, relative.y);
	}

	/// <summary>Scrolls so that the view shows the content at the given fraction (0 = left/top, 1 = right/bottom).</summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		UIPanel p = panel;
		if (p == null) return;
		Bounds b = NGUIMath.CalculateRelativeWidgetBounds(transform);
		Vector4 clip = p.finalClipRegion;
		float cx = clip.x, cy = clip.y;
		bool h = movement != Movement.Vertical, v = movement != Movement.Horizontal;
		if (h && b.size.x > clip.z) cx = Mathf.Lerp(b.min.x + clip.z * 0.5f, b.max.x - clip.z * 0.5f, x);
		if (v && b.size.y > clip.w) cy = Mathf.Lerp(b.max.y - clip.w * 0.5f, b.min.y + clip.w * 0.5f, y);
		MoveRelative(new Vector3(clip.x - cx, clip.y - cy, 0f));
	}

	/// <summary>Back to the start: the view at the top-left of the content.</summary>
	public void ResetPosition() { SetDragAmount(0f, 0f, false); }
}

/// <summary>Lets drags on this object scroll a scroll view (no drags reach it here).</summary>
public class UIDragScrollView : MonoBehaviour { }

/// <summary>Springs a scroll view's panel back after a drag (no drags start it here); the game stops it by disabling it.</summary>
public class SpringPanel : MonoBehaviour { }

/// <summary>A value from 0 to 1 (in numberOfSteps steps if set), shown by its foreground widget against its background.</summary>
public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;
	public UIWidget foregroundWidget;
	public UIWidget backgroundWidget;
	public Transform thumb;
	public int numberOfSteps = 0;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] protected float mValue = 1f;

	public float value
	{
		get { return numberOfSteps > 1 ? Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1) : mValue; }
		set
		{
			float before = this.value;
			mValue = Mathf.Clamp01(value);
			ForceUpdate();
			if (before == this.value) return;
			UIProgressBar prev = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = prev; }
		}
	}

	/// <summary>Shows the value: the fill amount of a filled foreground sprite, else the foreground's width against the background's; the thumb at that point.</summary>
	public void ForceUpdate()
	{
		float v = value;
		UIBasicSprite s = foregroundWidget as UIBasicSprite;
		if (s != null && s.type == UIBasicSprite.Type.Filled) s.fillAmount = v;
		else if (foregroundWidget != null && backgroundWidget != null) foregroundWidget.width = Mathf.RoundToInt(backgroundWidget.width * v);
		if (thumb != null && backgroundWidget != null)
		{
			Vector3[] c = backgroundWidget.localCorners;
			thumb.position = backgroundWidget.transform.TransformPoint(new Vector3(Mathf.Lerp(c[0].x, c[2].x, v), (c[0].y + c[2].y) * 0.5f, 0f));
		}
	}
}

public class UISlider : UIProgressBar
{
	/// <summary>A press lands on the point touched; a headless click has none, so a two-step slider (a switch) goes to its other step.</summary>
	void OnClick() { if (numberOfSteps == 2) value = 1f - value; }
}

public class UIScrollBar : UIProgressBar { }
