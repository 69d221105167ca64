// Part of the stand-in for the NGUI UI plug-in: tweens and the play-tween trigger.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Moves a value from "from" to "to" over duration seconds (once, looping or ping-pong), then runs onFinished.</summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public static UITweener current;

	public Style style = Style.Once;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	protected float mFactor = 0f;
	float mDirection = 1f;

	protected virtual void Update()
	{
		mFactor += (duration > 0f ? Time.deltaTime / duration : 1f) * mDirection;
		if (style == Style.Loop && (mFactor > 1f || mFactor < 0f)) mFactor -= Mathf.Floor(mFactor);
		else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = mFactor > 1f ? 2f - mFactor : -mFactor;
			mDirection = -mDirection;
		}
		if (style != Style.Once || (mFactor <= 1f && mFactor >= 0f && duration > 0f)) { OnUpdate(mFactor, false); return; }

		mFactor = Mathf.Clamp01(mFactor);
		OnUpdate(mFactor, true);
		enabled = false;
		UITweener prev = current;
		current = this;
		try { EventDelegate.Execute(onFinished); }
		finally { current = prev; }
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	/// <summary>Back to the start of the current direction.</summary>
	public void ResetToBeginning()
	{
		mFactor = mDirection < 0f ? 1f : 0f;
		OnUpdate(mFactor, false);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float f, bool finished) { transform.localPosition = Vector3.Lerp(from, to, f); }
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate(float f, bool finished) { transform.localScale = Vector3.Lerp(from, to, f); }
}

/// <summary>Tweens the alpha of the object's widget or panel.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f, to = 1f;

	protected override void OnUpdate(float f, bool finished)
	{
		UIRect r = GetComponent<UIRect>();
		if (r != null) r.alpha = Mathf.Lerp(from, to, f);
	}
}

/// <summary>On click (or Play) plays every tween on its target.</summary>
public class UIPlayTween : MonoBehaviour
{
	public GameObject tweenTarget;

	public void OnClick() { if (enabled) Play(true); }

	public void Play(bool forward)
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		NGUITools.SetActive(go, true);
		foreach (UITweener tw in go.GetComponents<UITweener>()) tw.Play(forward);
	}
}
