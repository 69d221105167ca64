/*
 * Keeps a growing list of NGUI item objects cloned from one prefab under a parent and reuses them.
 * A refresh shows the first N items, creates more only when the list is too short, and hides the
 * rest rather than destroying them. Data is bound through SendMessage with a method name, so the
 * item prefab needs a component with that method. Init or InitForManyParent must run first to set
 * the prefab and parent.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIItemListPool
{
    GameObject parentObj;
    GameObject itemPrb;
    //存储创建的所有对象
    List<GameObject> itemList = new List<GameObject>();

    public List<GameObject> GetItemList()
    {
        return itemList; 
    }

	/// <summary>
	/// 根据路径和数量，附加在父物体上
	/// </summary>
	public virtual void Init(string itemPath, int count, GameObject parent)
	{
        // The path is prefixed with Config.ComponentItemPath; the as-cast yields null if the
        // loaded asset is not a GameObject.
        itemPrb = ResManager.LoadExist(Config.ComponentItemPath + itemPath) as GameObject;
		parentObj = parent;
		for (int i = 0;i < count;i++)
		{
			AddItem(i);
		}
	}

    /// <summary>
    /// For example, with 5 items and count 3, items 0–2 are shown and 3–4 hidden; with count 7, two
    /// items are created and shown. Nothing changes when no parent is set.
    /// </summary>
    public virtual List<GameObject> Refresh(int count)
    {
        if (parentObj != null)
        {
            for (int i = 0; i < count && i < itemList.Count; i++)
            {
                NGUITools.SetActive(itemList[i], true);
            }
            if (count > itemList.Count)
            {
                for (int i = itemList.Count; i < count; i++)
                {
                    AddItem(i);
                    NGUITools.SetActive(itemList[i], true);
                }
            }
            else
            {
                for (int i = count; i < itemList.Count; i++)
                {
                    NGUITools.SetActive(itemList[i].gameObject, false);
                }
            }
        }
        return itemList;
    }

	/// <summary>
	/// The prefab and parent stay set, so a later refresh can create items again from index 0.
	/// </summary>
	public void Clear()
	{
		foreach(GameObject g in itemList)
		{
			GameObject.Destroy(g);
		}
		itemList.Clear();
	}

	private void AddItem(int index)
	{
		GameObject obj = NGUITools.AddChild(parentObj,itemPrb);
        // The index is padded to four digits; for example, a prefab "Cell" at index 7 gives
        // "Cell0007".
        obj.name = itemPrb.name + index.ToString("D4");
        itemList.Add(obj);
        // New items start hidden; every caller shows them afterwards.
        NGUITools.SetActive(obj, false);
	}

    public virtual List<GameObject> Refresh(IList list, string itemFinishCall = "SetItemValue", string itemFinishCallNull = "")
    {
        //参数中列表的总数
        int count = list.Count;
        //parentObj为存储Item的父节点
        if (parentObj != null)
        {
            //添加数据
            for (int i = 0; i < list.Count; i++)
            {
                //创建Item并将其显示
                if (i < itemList.Count)
                {
                    if (!itemList[i].activeSelf)
                    {
                        NGUITools.SetActive(itemList[i], true);
                    }
                }
                else
                {
                    AddItem(i);
                    NGUITools.SetActive(itemList[i], true);
                }
                //数据传入Item并由itemFinishCall指定的方法执行数据的绑定
                if ((list[i] != null) && itemList[i].gameObject.activeInHierarchy)
                {
                    itemList[i].SendMessage(itemFinishCall,list[i]);
                }
                else if (!itemFinishCallNull.Equals(string.Empty)&&itemList[i].gameObject.activeInHierarchy)
                {
                    itemList[i].SendMessage(itemFinishCallNull);
                }
            }
        }

        //将剩下空闲的Item隐藏，节省系统开销
        for (int i = count; i < itemList.Count; i++)
        {
            NGUITools.SetActive(itemList[i].gameObject, false);
        }

        //不管刷没刷成功都要刷新一下表格
        if (!!parentObj)
        {
            UIGrid grid = parentObj.GetComponent<UIGrid>();
            if (grid)
            {
                // Repositions whichever of UIGrid or UITable the parent carries, so the layout
                // reflects the items just shown or hidden.
                grid.Reposition();
            }
            UITable table = parentObj.GetComponent<UITable>();
            if (table)
            {
                table.Reposition();
            }
        }

        return itemList;
    }

    /// <summary>
    /// A coroutine version that waits one frame after each newly created item and repositions after
    /// every item, so a long list fills in over several frames. Unlike Refresh, it binds data
    /// without checking activeInHierarchy.
    /// </summary>
    public IEnumerator RefreshAsyn(IList list, string itemFinishCall, string itemFinishCallNull = "")
    {
        //参数中列表的总数
        int count = list.Count;
        if (parentObj != null)
        {
            //添加数据
            for (int i = 0; i < list.Count; i++)
            {
                //创建Item并将其显示
                if (i < itemList.Count)
                {
                    if (!itemList[i].activeSelf)
                    {
                        NGUITools.SetActive(itemList[i], true);
                    }
                }
                else
                {
                    AddItem(i);
                    yield return 1;
                    NGUITools.SetActive(itemList[i], true);

                }
                //数据传入Item并由itemFinishCall指定的方法执行数据的绑定
                if ((list[i] != null))
                {
                    itemList[i].SendMessage(itemFinishCall, list[i]);
                }
                else if (!itemFinishCallNull.Equals(string.Empty))
                {
                    itemList[i].SendMessage(itemFinishCallNull);
                }
                //刷新Item的排列
                UIGrid grid = parentObj.GetComponent<UIGrid>();
                if (grid)
                {
                    grid.Reposition();
                }
                UITable table = parentObj.GetComponent<UITable>();
                if (table)
                {
                    table.Reposition();
                }
            }
        }

        //将剩下空闲的Item隐藏，节省系统开销
        for (int i = count; i < itemList.Count; i++)
        {
            NGUITools.SetActive(itemList[i].gameObject, false);
        }
    }
    //屏蔽剩余的Item
    public void HideNoNeddItem(int count)
    {
        // A count larger than the item list hides nothing.
        if (count > itemList.Count)
        {
            return;
        }
        for (int i = count; i < itemList.Count; i++)
        {
            NGUITools.SetActive(itemList[i].gameObject, false);
        }
    }
    //所有的Item都屏蔽
    public void HideAllItem()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            NGUITools.SetActive(itemList[i].gameObject, false);
        }
    }

    /// <summary>
    /// Item i goes under parentList[i], so parentList needs at least count entries. Only the first
    /// parent is kept, so later refreshes add any new items under it.
    /// </summary>
    public void InitForManyParent(string itemPath, int count, List<GameObject> parentList)
    {
        itemPrb = ResManager.LoadExist(Config.ComponentItemPath + itemPath) as GameObject;
        parentObj = parentList[0];
        for (int i = 0; i < count; i++)
        {
            GameObject obj = NGUITools.AddChild(parentList[i], itemPrb);
            obj.name = itemPrb.name + i.ToString("D4");
            itemList.Add(obj);
            NGUITools.SetActive(obj, false);
        }
    }
}
