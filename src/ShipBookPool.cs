/*
 * Loads catalogue entries keyed by ushort id from "Data/atlas", passing a FightPropertyTable and
 * "SetFightProperty" to XmlHelper for the linked combat stats, then fills a static dictionary from
 * alList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShipBookPool : IDatabase
{

    private static Dictionary<ushort, ShipBookInfo> shipBookTable = new Dictionary<ushort, ShipBookInfo>();
    public override IEnumerator Read()
    {
        shipBookTable.Clear();
        ShipBookInfo info = new ShipBookInfo();
        FightPropertyTable fightProperty = new FightPropertyTable();
        yield return GameManager.GetInstance().StartCoroutine (XmlHelper.GetInstance().getRelationContents(info, fightProperty, "SetFightProperty", "Data/atlas"));
        List<object> datas  = XmlHelper.GetInstance().alList;
        foreach (object tmpObj in datas)
        {

            info = (ShipBookInfo)tmpObj;
            shipBookTable.Add(info.id, info);
        }
    }
    public override IEnumerator ReRead()
    {
        // This runs Read and waits for it, so a caller that yields on ReRead resumes only
        // after the table is filled.
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static ShipBookInfo GetShipBookInfo(ushort id)
    {
        if (shipBookTable.ContainsKey(id))
        {

            return shipBookTable[id];
        }
        return null;
    }

    /// <summary>
    /// Hands out the live dictionary rather than a copy, so any change a caller makes affects every
    /// later lookup.
    /// </summary>
    public static Dictionary<ushort, ShipBookInfo> GetShipBookTable()
    {
        return shipBookTable;
    }
}
