/*
 * Config record for one medal. The Add methods fill lookup tables that the stat and buy-condition
 * displays read back. AddBaseProperty, AddMapProperty and AddBuyCondition ignore a repeated key,
 * so the first value wins. AddBuyConditionNum always appends, however, so the id and number lists
 * stay index-aligned only if the condition ids are distinct.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 勋章值
/// </summary>
public class MedalInfo
{
    public ushort medalId;
    public string name;
    public string describe;
    public string icon;
    public ushort conventionId;
    public byte quality;
    public string baseProperty;
    public string mapProperty;
    public string exchangeConditions;
    public string exchangeConditionNums;
    public byte exchangeNeedCurrencyIds;
    public int exchangeNeedCurrencyNums;
    public byte medalQuality;
    Dictionary<byte, int> basePropertyDic = new Dictionary<byte, int>();
    Dictionary<byte, int> mapPropertyDic = new Dictionary<byte, int>();
    List<int> buyConditionList = new List<int>();
    List<int> buyConditionNumList = new List<int>();

    public void AddBaseProperty(byte propId, int propValue)
    {
        if (!basePropertyDic.ContainsKey(propId))
        {
            basePropertyDic.Add(propId, propValue);
        }
    }

    public Dictionary<byte, int> GetBasePropertyDic()
    {
        return basePropertyDic;
    }

    public void AddMapProperty(byte propId, int propValue)
    {
        if (!mapPropertyDic.ContainsKey(propId))
        {
            mapPropertyDic.Add(propId, propValue);
        }
    }

    public Dictionary<byte, int> GetMapPropertyDic()
    {
        return mapPropertyDic;
    }

    public void AddBuyCondition(int id)
    {
        if (!buyConditionList.Contains(id))
        {
            buyConditionList.Add(id);
        }
    }

    public List<int> GetBuyConditionList()
    {
        return buyConditionList;
    }

    public void AddBuyConditionNum(int val)
    {
        buyConditionNumList.Add(val);
    }

    public List<int> GetBuyConditionNumList()
    {
        return buyConditionNumList;
    }

    public string GetBorderSpriteName()
    {
        // The border depends on quality, not medalQuality. For example, a quality that is not S, A
        // or B falls to the default border, which is the same sprite MedalItem uses for locked
        // medals.
        switch((MedalType)quality)
        {
            case MedalType.S :
                return "xunzhang_zsd_3";
            case MedalType.A :
                return "xunzhang_zsd_2";
            case MedalType.B :
                return "xunzhang_zsd_1";
            default :
                return "xunzhang_zsd_4";
        }
    }
}
