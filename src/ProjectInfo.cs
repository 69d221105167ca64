/*
 * Holds one level of a research project as read from configuration: identity, bonus values, unlock
 * requirements and upgrade cost. The cost is kept twice, as raw strings and as two parallel lists
 * filled one item at a time through the Add methods. GetCurrencyList zips those lists by index
 * into Currency objects. The controller reads addPercent in units of 1/10000 for the building,
 * experience and build-time bonuses.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ProjectInfo
{
    public UInt16 id;                        //唯一Id
    public string name;                     //项目名字
    public byte lv;                         //项目等级
    public string icon;                     //项目Icon
    public byte type;                       //项目类型

    public int addNum;                      //建筑产量增加数值;舰船攻击力，战斗值，血量增加数值;战役经验增加数值;缩短时间数值
    public int addPercent;                  //建筑产量增加百分比;舰船攻击力,血量增加百分比;战役经验增加百分比;缩短时间百分比

    public string upLevelNeedCurrencyTypeIds;        //规定解锁货币ID组
    /// <summary>
    /// Must stay the same length as needCurrencyNumList, because GetCurrencyList and
    /// ProjectData.IsResourceEnough index both lists with one counter.
    /// </summary>
    private List<byte> needCurrencyTypeIdList = new List<byte>();
    public string upLevelNeedCurrencyNums;           //规定解锁货币数量组
    private List<int> needCurrencyNumList = new List<int>();

    public byte mainBaseLv;                //主基地等级
    public int needPrestige;               //声望值
    public UInt16 nextLevelId;             //后续项目id	
    public int upLevelNeedTime;            //升级所需时间(秒)	int
    public string describe;                //项目介绍
    public void AddNeedCurrencyTypeId(byte typeId)
    {
        this.needCurrencyTypeIdList.Add(typeId);
    }

    public List<byte> GetNeedCurrencyTypeIdList()
    {
        return this.needCurrencyTypeIdList;
    }

    public void AddNeedCurrencyNum(int num)
    {
        this.needCurrencyNumList.Add(num);
    }

    public List<int> GetNeedCurrencyNumList()
    {
        return this.needCurrencyNumList;
    }

	public List<Currency> GetCurrencyList()
	{
		List<Currency> currencyList = new List<Currency>();
		for (int i = 0; i < this.needCurrencyTypeIdList.Count; i++)
		{
			Currency currency = new Currency();
			// Each type id is cast directly to Currency.CURRENCY_TYPE.
			currency.type = (Currency.CURRENCY_TYPE)this.needCurrencyTypeIdList[i];
			currency.restAmount = this.needCurrencyNumList[i];
			currencyList.Add(currency);
		}
		return currencyList;
	}
}
