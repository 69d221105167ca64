/*
 * Recycles a fixed set of pooled rows over a data list on top of NGUI's UIWrapContent. Init must
 * run first: it creates count+3 inactive rows from a prefab, lets the base class lay them out,
 * records the child order and hooks RestItem. RefreshData then stores the list and the name of a
 * message. It sets the wrap range to the list length, toggles the rows on or off and sends each
 * active row its data item with SendMessage. SetClipPanelPos stores the panel state that ReSet
 * restores.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class Tools_UIWrapContent : UIWrapContent
{

	private int the_realIndex;

	private List<GameObject> m_GameObjectList = new List<GameObject>();
	private GameObject parentObj;
	private GameObject itemPrb;
	private IList m_list;
	private string itemFinishCall;
	private UIPanel m_Panel;
	private Vector3 panelPos = new Vector3();
	private Vector2 offset = new Vector2();
	private int loopCount = 0;

	private List<GameObject> itemList = new List<GameObject>();
	//初始化Item
	public void RestItem(GameObject go, int wrapIndex, int realIndex)
	{
		// The base class reports realIndex from 0 down to minIndex as the list scrolls, so its
		// absolute value is the data index.
		the_realIndex = Mathf.Abs (realIndex);
		SetListValue (the_realIndex);
	}	

	public void SetListValue(int index)
	{
		if(m_list != null && index < m_list.Count)
		{
			// Rows are picked by data index modulo row count; with 8 rows, item 10 goes to row 2.
			int itemIndex =  index % m_GameObjectList.Count;
			if(m_list != null && m_list[index] != null)
			m_GameObjectList[itemIndex].SendMessage (itemFinishCall, m_list[index]);
		}	
	}

	public void Init(string itemPath, int count)
	{
		if(m_Panel == null)
		{
			m_Panel = NGUITools.FindInParents<UIPanel> (gameObject);
		}
		// With culling off, the base class does not switch rows on or off by visibility.
		cullContent = false;
		loopCount = count;
		itemPrb = ResManager.LoadExist(Config.ComponentItemPath+itemPath ) as GameObject;
		parentObj = gameObject;
		for (int i = 0; i < count + 3; i++) 
		{
			AddItem(i);
		}
		// Runs the base class setup once the rows exist, so they are sorted and wrapped before
		// being repositioned.
		Start ();
		GetComponent<UIGrid>().Reposition ();
		m_GameObjectList.Clear ();
		for (int i = 0; i < transform.childCount; i++) {
			m_GameObjectList.Add (transform.GetChild(i).gameObject);
		}
		onInitializeItem = RestItem;
	}

	public void RefreshData(IList list, string messCall)
	{
		m_list = list;
		itemFinishCall = messCall;
		maxIndex = 0;
		// Sets the base range to 0 through -(n-1); 20 items give -19..0, matching the Abs in
		// RestItem.
		minIndex = (list.Count - 1) * -1;
		// Rows beyond the item count are hidden; when there are at least as many items as rows,
		// all rows are shown.
		if(itemList.Count <= list.Count)
		{
			for (int i = 0; i < itemList.Count; i++) 
			{
				itemList[i].SetActive(true);
			}
		}else
		{
			for (int i = 0; i < list.Count; i++) 
			{
				itemList[i].SetActive(true);
			}
			for (int i = list.Count; i < itemList.Count; i++) 
			{
				itemList[i].SetActive(false);
			}
		}

		// A list shorter than the row set starts again from the first item.
		if(m_list.Count < m_GameObjectList.Count)
		{
			the_realIndex = 0;
		}

		for (int i = 0 ; i < m_GameObjectList.Count; i++) {
			// Each item from the current scroll index goes to the row at its index modulo the row
			// count, but only if that row is active.
			int index = i + the_realIndex;
			int rowIndex = index % m_GameObjectList.Count;
			if(index < list.Count)
			{
				if(m_GameObjectList[rowIndex].activeInHierarchy)
				m_GameObjectList[rowIndex].SendMessage (itemFinishCall, m_list[index]);
			}
		}

		if (GetComponent<UIGrid>()) {
			GetComponent<UIGrid>().Reposition ();
		}
	}
	
	private void AddItem(int index)
	{
		GameObject item = NGUITools.AddChild (parentObj, itemPrb) ;
		// A four-digit suffix, such as "Row0007", keeps names in creation order when sorted.
		item.name = itemPrb.name + index.ToString("D4");
		itemList.Add (item);
		NGUITools.SetActive (item, false);
	}

	public List<GameObject> GetItemList()
	{
		return itemList;
	}

	public void SetClipPanelPos(Vector3 vec, Vector2 tffset)
	{
		panelPos = vec;
		offset = tffset;
	}

	public void ReSet()
	{
		if(m_Panel != null)
		{
			m_Panel.transform.localPosition = panelPos;
			m_Panel.clipOffset = offset;
		}
		the_realIndex = 0;
	}

	/// <summary>
	/// Uses the given values instead of the stored ones; m_Panel is only assigned in Init.
	/// </summary>
	public void ReSet(Vector3 vec, Vector2 Offset)
	{
		m_Panel.transform.localPosition = vec;
		m_Panel.clipOffset = Offset;
		the_realIndex = 0;
	}


}
