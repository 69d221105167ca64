/*
 * Forwards NGUI input events as a Unity SendMessage call named by functionName, but only for the
 * event selected in trigger; each handler checks enabled and trigger before calling Send. mStarted
 * and mHighlighted let OnEnable replay the current hover state, so a hover trigger can fire for a
 * change made while disabled.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to a widget or a collider will allow you to send a specified message to the target when the object is clicked.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Message")]
public class NewBtnMessage : MonoBehaviour
{
    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren = false;
    /// <summary>
    /// A nonzero Id replaces this GameObject as the message argument, unless includeChildren is
    /// set.
    /// </summary>
    public int Id = 0;


    bool mStarted = false;
    bool mHighlighted = false;


    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
        OnDoubleClick,
    }

    void Start()
    {
        mStarted = true;
    }

    void OnEnable()
    {
        // Example: highlighted when disabled and not highlighted when re-enabled gives
        // OnHover(false), which fires an OnMouseOut trigger.
        if (mStarted && mHighlighted)
        {
            OnHover(UICamera.IsHighlighted(gameObject));
        }
    }

    void OnHover(bool isOver)
    {
        if (enabled)
        {
            if (isOver && trigger == Trigger.OnMouseOver ||
                !isOver && trigger == Trigger.OnMouseOut)
            {
                Send();
            }
            mHighlighted = isOver;
        }
    }

    void OnPress(bool isPressed)
    {
        if (enabled)
        {
            if (isPressed && trigger == Trigger.OnPress ||
                !isPressed && trigger == Trigger.OnRelease)
            {
                Send();
            }
        }
    }

    void OnClick()
    {
        if (enabled && trigger == Trigger.OnClick)
        {
            Send();
        }
    }

    void OnDoubleClick()
    {
        if (enabled && trigger == Trigger.OnDoubleClick)
        {
            Send();
        }
    }

    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        // The fallback is stored, so target stays this object afterwards.
        if (target == null) target = gameObject;

        if (includeChildren)
        {
            // GetComponentsInChildren includes target itself and its active descendants; each gets
            // the message with this GameObject as argument, and Id is ignored.
            Transform[] transforms = target.GetComponentsInChildren<Transform>();

            for (int i = 0, imax = transforms.Length; i < imax; ++i)
            {
                Transform t = transforms[i];
                t.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
            }
        }
        else if (Id == 0)
        {
            target.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            target.SendMessage(functionName, Id, SendMessageOptions.DontRequireReceiver);
        }
    }
}
