/*
 * Shows one MopUpFight as a row: round label, exp, a pooled currency list and a fixed set of goods
 * icons. Init must create the currency pool before SetItemValue or Refresh draws into it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class MopUpItem : MonoBehaviour,IItemValue
{
	public UILabel labFightNum;
	public UILabel labExp;
	public UIGrid	currencyGrid;
	public List<UIIcon> goodIconList;
	public List<UILabel> goodCountList;
	public GameObject noItemObj;
	private MopUpFight mopUpFight;
	private UIItemListPool itemList = new UIItemListPool();
	
	public void SetItemValue(object item)
	{
		mopUpFight = (MopUpFight)item;
		Refresh();
	}
    /// <summary>
    /// 货币图标
    /// </summary>
	public void Init()
	{
		itemList.Init(Config.CurrencyOrItem,1,currencyGrid.gameObject);
	}

	public object GetItemValue()
	{
		return mopUpFight;
	}
	public void Refresh()
	{
		// Config string 1133 has its {a} placeholder replaced by the round number.
		labFightNum.text = Config.ConfigString[1133].Replace("{a}",mopUpFight.fightNum.ToString());
		labExp.text = mopUpFight.exp.ToString();
		itemList.Refresh(mopUpFight.currencyList,"SetItem",string.Empty);
		List<MopUpGoodsInfo> goodInfoList = mopUpFight.GetMopUpGoodsInfoList();
		// Icons past the goods count are hidden, and goods past the icon count are not shown. An
		// id with no PropPool info keeps the icon's previous image, while its count is still
		// written.
		for(int i = 0;i<goodIconList.Count;i++){
			if (i<goodInfoList.Count)
			{
				goodIconList[i].gameObject.SetActive(true);
				PropInfo propInfo = PropPool.GetInfo(goodInfoList[i].goodId);
				if(propInfo != null){
					goodIconList[i].SetIcon(propInfo);
				}
				goodCountList[i].text = goodInfoList[i].goodCount.ToString();
			}else{
				goodIconList[i].gameObject.SetActive(false);
			}
		}
		
		if (goodInfoList.Count==0){
			noItemObj.SetActive(true);
		}			
		else{
			noItemObj.SetActive(false);
		}
	}	
}
