/*
 * Holds a static table of tip entries keyed by their ushort code, loaded from "Data/tips". Lookups
 * return the result of Clone rather than the stored entry. SetTipInfos can replace the whole
 * dictionary from outside, and Read and GetTipInfo then work on that replacement.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

public class TipPool : IDatabase
{
    static Dictionary<ushort, TipInfo> tipInfos = new Dictionary<ushort, TipInfo>();

    public static Dictionary<ushort, TipInfo> GetTipInfos()
    {
        // Returns the live dictionary itself, so changes made through it affect every later
        // lookup.
        return tipInfos;
    }

    public static void SetTipInfos(Dictionary<ushort, TipInfo> tipInfoDic)
    {
        tipInfos = tipInfoDic;
    }

    public override IEnumerator ReRead()
    {
        if (tipInfos != null)
            tipInfos.Clear();
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public override IEnumerator Read()
    {
        tipInfos.Clear();
        TipInfo newObj = new TipInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newObj, "Data/tips", true));
        List<System.Object> datas = XmlHelper.GetInstance().alList;
        foreach (System.Object obj in datas)
        {
            newObj = (TipInfo)obj;
            // A repeated code is logged as an error and the later row is dropped, so the first row
            // with a code wins.
            if (tipInfos.ContainsKey(newObj.code))
                Debug.LogError("same key : " + newObj.code);
            else
                tipInfos.Add(newObj.code, newObj);
        }
    }

    public void Test(XmlTextWriter writer, string code, string des)
    {
        // Writes one code/des pair as two elements followed by a newline, using the writer as
        // passed in.
        writer.WriteElementString("code", code);
        writer.WriteElementString("des", des);
        writer.WriteWhitespace("\n");
    }

    static public TipInfo GetTipInfo(ushort code)
    {
        TipInfo tipInfo = null;
        if (tipInfos.TryGetValue(code, out tipInfo))
        {
            // The caller receives Clone's result, not the entry held in the table.
            return tipInfo.Clone();
        }
        
        return null;
    }

    class ConfigStringInfo
    {
        public int id;
        public string str;
    }
}
