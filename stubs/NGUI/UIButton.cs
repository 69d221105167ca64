// Part of the stand-in for the NGUI UI plug-in: buttons, button messages, toggles and text inputs.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Colours its widget: defaultColor while enabled, disabledColor while not.</summary>
public class UIButtonColor : MonoBehaviour
{
	public Color disabledColor = Color.grey;
	protected Color mDefaultColor;
	protected bool mInitDone;

	public Color defaultColor
	{
		get { Init(); return mDefaultColor; }
		set { Init(); mDefaultColor = value; UpdateColor(true); }
	}

	public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

	void Init()
	{
		if (mInitDone) return;
		mInitDone = true;
		UIWidget w = GetComponent<UIWidget>();
		mDefaultColor = w != null ? w.color : Color.white;
	}

	protected virtual void Awake() { Init(); }

	public void UpdateColor(bool instant)
	{
		Init();
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = isEnabled ? mDefaultColor : disabledColor;
	}
}

/// <summary>A button: its onClick list runs on click while it is enabled.</summary>
public class UIButton : UIButtonColor
{
	public static UIButton current;

	public List<EventDelegate> onClick = new List<EventDelegate>();
	[SerializeField] bool mEnabled = true;

	public override bool isEnabled
	{
		get { return enabled && mEnabled; }
		set { mEnabled = value; UpdateColor(true); }
	}

	public void OnClick()
	{
		if (current != null || !isEnabled) return;
		current = this;
		try { EventDelegate.Execute(onClick); }
		finally { current = null; }
	}
}

/// <summary>On click, sends the message named by functionName (with this object) to its target, or to itself.</summary>
public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	public void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject go = target != null ? target : gameObject;
		go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

/// <summary>A check box; toggles with the same non-zero group are options of which one is on. Runs onChange.</summary>
public class UIToggle : MonoBehaviour
{
	static List<UIToggle> list = new List<UIToggle>();
	public static UIToggle current;

	public int group = 0;
	public bool startsActive = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mIsActive = true;
	bool mStarted = false;

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value) Set(value);
		}
	}

	void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	void OnDisable() { list.Remove(this); }

	void Start()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive);
	}

	public void OnClick() { if (enabled) value = !value; }

	/// <summary>Turns the toggle on or off; turning one of a group on turns the others off.</summary>
	public void Set(bool state)
	{
		if (!mStarted) { mIsActive = startsActive = state; return; }
		if (mIsActive == state) return;
		if (group != 0 && state)
			foreach (UIToggle t in list.ToArray())
				if (t != this && t != null && t.group == group) t.Set(false);
		mIsActive = state;
		UIToggle prev = current;
		current = this;
		try { EventDelegate.Execute(onChange); }
		finally { current = prev; }
	}
}

/// <summary>A text field: holds its value, shows it on its label (or the default text when empty), runs onChange and onSubmit.</summary>
public class UIInput : MonoBehaviour
{
	public static UIInput current;
	static UIInput selection;

	public UILabel label;
	public List<EventDelegate> onSubmit = new List<EventDelegate>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] protected string mValue = "";
	protected string mDefaultText;

	public string value
	{
		get { return mValue; }
		set
		{
			value = value ?? "";
			if (mDefaultText == null && label != null) mDefaultText = label.text;
			bool changed = value != mValue;
			mValue = value;
			if (label != null) label.text = value.Length > 0 ? value : mDefaultText;
			if (changed) Run(onChange);
		}
	}

	public bool isSelected
	{
		get { return selection == this; }
		set { if (value) selection = this; else if (selection == this) selection = null; }
	}

	void Awake() { if (mDefaultText == null && label != null) mDefaultText = label.text; }

	void Run(List<EventDelegate> list)
	{
		UIInput prev = current;
		current = this;
		try { EventDelegate.Execute(list); }
		finally { current = prev; }
	}

	/// <summary>Submits the value: runs onSubmit.</summary>
	public void Submit() { Run(onSubmit); }
}
