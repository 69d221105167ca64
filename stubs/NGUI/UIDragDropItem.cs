// Part of the stand-in for the NGUI UI plug-in: drag-and-drop items.
using UnityEngine;

/// <summary>An item that follows NGUI's drag events (OnPress, OnDragStart, OnDrag, OnDragEnd) and is dropped on the hovered object.</summary>
public class UIDragDropItem : MonoBehaviour
{
	public bool cloneOnDrag = false;
	public bool interactable = true;

	protected Transform mTrans;
	protected Transform mParent;
	protected UIGrid mGrid;
	protected UITable mTable;
	protected UIDragScrollView mDragScrollView;
	protected bool mPressed = false;
	protected bool mDragging = false;
	protected UICamera.MouseOrTouch mTouch;

	protected virtual void Start()
	{
		mTrans = transform;
		mDragScrollView = GetComponent<UIDragScrollView>();
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (!interactable) return;
		mPressed = isPressed;
		mTouch = isPressed ? UICamera.currentTouch : null;
	}

	protected virtual void OnDragStart()
	{
		if (interactable && enabled && mTouch == UICamera.currentTouch) StartDragging();
	}

	/// <summary>Starts the drag of this item, or of a copy made under the same parent when cloneOnDrag is set.</summary>
	public virtual void StartDragging()
	{
		if (!interactable || mDragging) return;
		if (!cloneOnDrag)
		{
			mDragging = true;
			OnDragDropStart();
			return;
		}
		mPressed = false;
		GameObject clone = NGUITools.AddChild(transform.parent.gameObject, gameObject);
		clone.transform.localPosition = transform.localPosition;
		if (mTouch != null && mTouch.pressed == gameObject) mTouch.current = mTouch.pressed = mTouch.dragged = mTouch.last = clone;
		UIDragDropItem item = clone.GetComponent<UIDragDropItem>();
		item.mTouch = mTouch;
		item.mPressed = item.mDragging = true;
		item.Start();
		item.OnDragDropStart();
		mTouch = null;
	}

	protected virtual void OnDrag(Vector2 delta)
	{
		if (interactable && mDragging && enabled && mTouch == UICamera.currentTouch)
			mTrans.localPosition += new Vector3(delta.x, delta.y, 0f);
	}

	protected virtual void OnDragEnd()
	{
		if (interactable && enabled && mTouch == UICamera.currentTouch) StopDragging(UICamera.hoveredObject);
	}

	public void StopDragging(GameObject go)
	{
		if (!mDragging) return;
		mDragging = false;
		OnDragDropRelease(go);
	}

	/// <summary>Notes its grid or table and stops its scroll view from dragging.</summary>
	protected virtual void OnDragDropStart()
	{
		if (mTrans == null) mTrans = transform;
		if (mDragScrollView != null) mDragScrollView.enabled = false;
		mParent = mTrans.parent;
		mGrid = NGUITools.FindInParents<UIGrid>(mParent);
		mTable = NGUITools.FindInParents<UITable>(mParent);
	}

	/// <summary>A copy is destroyed; the item itself goes back into its parent's layout, then OnDragDropEnd.</summary>
	protected virtual void OnDragDropRelease(GameObject surface)
	{
		if (cloneOnDrag)
		{
			NGUITools.Destroy(gameObject);
			return;
		}
		mTrans.parent = mParent;
		if (mGrid != null) mGrid.repositionNow = true;
		if (mTable != null) mTable.repositionNow = true;
		if (mDragScrollView != null) mDragScrollView.enabled = true;
		OnDragDropEnd();
	}

	protected virtual void OnDragDropEnd() { }
}
