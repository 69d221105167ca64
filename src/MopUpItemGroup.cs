/*
 * Plays the MopUp results as a scrolling list. Init fills a pool of ten MopUpItem rows. Refresh
 * starts a coroutine that resets the scroll, hides every row, then reveals one row per second from
 * the controller's list, scrolling as rows pile up. Cancel stops the reveal at the next check.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MopUpItemGroup : MonoBehaviour
{
	public UIGrid grid;
	private bool IsCancel;
	private UIItemListPool itemListPool = new UIItemListPool();
	private Vector3	pos = Vector3.zero;
	private Vector2 offset = Vector2.zero;
	
	/// <summary>
	/// 扫荡结果列表的初始化
	/// </summary>
	public void Init()
	{
		itemListPool.Init(Config.MopUpItem,10,grid.gameObject);
        for (int i = 0; i < itemListPool.GetItemList().Count; i++)
        {
            itemListPool.GetItemList()[i].GetComponent<MopUpItem>().Init();
        }

		UIPanel panel = GetComponent<UIPanel>();
		pos = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
		offset = new Vector2(panel.clipOffset.x,panel.clipOffset.y);
	
	}
	
	public	void Refresh()
	{
		StartCoroutine(ShowMopUpResult());
	}	

	#region 显示扫荡结果
	public IEnumerator ShowMopUpResult()
	{
		IsCancel = false;
		pos = Vector3.zero;
		offset = Vector2.zero;
		UIPanel panel = GetComponent<UIPanel>();
		UIScrollView scrollView = GetComponent<UIScrollView>();
		transform.localPosition = new Vector3(pos.x,pos.y,pos.z);
		panel.clipOffset = new Vector2(pos.x,pos.y);
		scrollView.ResetPosition();
		List<MopUpFight>	mopUpFightList  = guankaController.GetMopUpFightList();
		
		// A null list ends the coroutine right after the scroll reset.
		if (mopUpFightList == null)
		{
			yield break;
		}
		
		List<GameObject> itemObjList = itemListPool.Refresh(mopUpFightList.Count);
		
		//刷新都是先隐藏
		for (int i = 0; i < itemObjList.Count; i++)
		{
			NGUITools.SetActive(itemObjList[i],false);
		}
		int count = 0;
		for (int i = 0; i < mopUpFightList.Count; i++)
		{
			//先显示，再初始化
			NGUITools.SetActive(itemObjList[i],true);

			count ++;
			
			// From the fourth row on, the panel moves up 200 units and the clip offset moves down
			// by the same amount, keeping the newest row in view. After the fifth row, pos.y is
			// 400 and offset.y is -400.
			if(count > 3)
			{
				pos.y += 200;
				offset.y = - pos.y;
				transform.localPosition = pos;
				panel.clipOffset = offset;
			}
			
			MopUpItem mopUpItem = itemObjList[i].GetComponent<MopUpItem>();
			mopUpItem.SetItemValue(mopUpFightList[i]);
			grid.Reposition();
			// The flag is checked after the current row is shown, so Cancel leaves the rows not
			// yet reached hidden. The final Reposition still runs.
			if (IsCancel)
			{
				break;
			}
			yield return new WaitForSeconds(1f);
		}
		grid.Reposition();
		yield break;
	}
	#endregion

	public void Cancel()
	{
		IsCancel = true;
	}
	
		
	private GuankaController guankaController
	{
		get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUANKA) as GuankaController; }
	}

}
