/*
 * Extends NGUI's drag-drop item so that a drag can spawn a copy. When cloneOnDrag is set,
 * StartDragging clones the item under the same parent, hands the active touch over to the clone
 * and marks it as dragging, while the original stays in place. The clone keeps a reference to the
 * original in orgGameObject, and it re-enables its UIDragScrollView when its drag starts.
 * OnDragEnd ends a drag only for the touch that owns it.
 */
using UnityEngine;

public class CommonDragDropItem : UIDragDropItem {
	[System.NonSerialized] public GameObject orgGameObject;
	[System.NonSerialized] public bool isCloneObj;
	
	protected override void OnDragDropStart()
	{
		base.OnDragDropStart();
		UIDragScrollView dragview = GetComponent<UIDragScrollView>();
		if(dragview)
			dragview.enabled = true;
	}

	public override void StartDragging()
	{
		if(interactable == false)
			return;
		if (!mDragging)
		{
			if (cloneOnDrag)
			{
				mPressed = false;
				GameObject newObject = NGUITools.AddChild(this.transform.parent.gameObject, this.gameObject);
				newObject.transform.localPosition = transform.localPosition;
				newObject.transform.localRotation = transform.localRotation;
				newObject.transform.localScale = transform.localScale;
                UIButtonColor color = newObject.GetComponent<UIButtonColor>();
                if(color != null)
                {
                    color.defaultColor = GetComponent<UIButtonColor>().defaultColor;
                }

				// Points the touch's targets at the clone so that further drag events reach it
				// rather than the original.
				if (mTouch != null && mTouch.pressed == gameObject)
				{
					mTouch.current = newObject;
					mTouch.pressed = newObject;
					mTouch.dragged = newObject;
					mTouch.last = newObject;
				}

				CommonDragDropItem item = newObject.GetComponent<CommonDragDropItem>();
				item.mTouch = mTouch;
				item.mPressed = true;
				item.mDragging = true;
				item.isCloneObj = true;
				// Start is called by hand so the clone is set up before OnDragDropStart runs in
				// this same frame.
				item.Start();
				item.OnDragDropStart();
				item.orgGameObject = gameObject;
				if(UICamera.currentTouch == null)
				{
					UICamera.currentTouch = mTouch;
				}
				// Clearing the original's touch makes its OnDragEnd check fail, so only the clone
				// finishes the drag.
				mTouch = null;
			}
			else
			{
				mDragging = true;
				OnDragDropStart();
			}
		}
	}

	
	protected override void OnDragEnd()
	{		
		if(interactable == false)
			return;
		
		if (!enabled || mTouch != UICamera.currentTouch) return;
	
		UICamera.Notify(gameObject, "OnPress", false);
		UICamera.Notify(gameObject, "OnHover", false);
		
		StopDragging(UICamera.hoveredObject);
	}


}
