/*
 * Tracks every ship art-book entry from ShipBookPool, which entries are lit, and which lit ids are
 * newly seen. It also sums the fight properties of the lit entries. Init builds one ShipBookData
 * per table key. Light-list replies from ArtBookAction set each entry's lit flag and add new ids.
 * A successful build reply requests the warship light list again so the flags catch up. Each reply
 * refreshes the current panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 图鉴：所有舰船图鉴、已点亮的、新点亮的，以及点亮带来的属性
/// </summary>
public class ArtBookController : IHandler
{
    private List<ShipBookData> shipBookDataList = new List<ShipBookData>();
    //新点亮、还没看过的图鉴id
    private List<ushort> lightIdList = new List<ushort>();
    /// <summary>
    /// Init sets this once the entry list is built, and IsEnd reports it.
    /// </summary>
    private bool isEnd;

    public HandlerType GetHanderType()
    {
        return HandlerType.ArtBook;
    }

    public void Init(Player oPlayer)
    {
        shipBookDataList.Clear();
        lightIdList.Clear();
        foreach (ushort id in ShipBookPool.GetShipBookTable().Keys)
        {
            ShipBookData data = new ShipBookData();
            data.infoId = id;
            shipBookDataList.Add(data);
        }
        isEnd = true;
    }

    public bool IsEnd()
    {
        return isEnd;
    }

    public void ApplyLightArtBookList(ArtBookType type)
    {
        ArtBookAction.GetInstance().ApplyLightArtBookList((byte)type);
    }

    public void OnApplyLightArtBookList(ArtBookType type, List<ushort> lightList, List<ushort> newList)
    {
        foreach (ShipBookData data in shipBookDataList)
        {
            // Every entry is reset from the full list, so an entry missing from lightList goes
            // dark.
            data.IsLight = lightList.Contains(data.infoId);
        }
        foreach (ushort id in newList)
        {
            // New ids build up across replies without duplicates; in this class only Init clears
            // them.
            if (!lightIdList.Contains(id))
            {
                lightIdList.Add(id);
            }
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyBuildShip(byte result, short warshipId)
    {
        // Result 0 means success: the ship's name is shown if the warship table has it, and the
        // light list is requested again. Any other result is only logged.
        if (result == 0)
        {
            WarshipInfo info = WarshipPool.GetWarshipInfo((ushort)warshipId);
            if (info != null)
            {
                TipManager.GetInstance().ShowFloatTip(info.chineseName);
            }
            ApplyLightArtBookList(ArtBookType.WARSHIP);
        }
        else
        {
            Debug.Log("[ArtBook] build ship " + warshipId + " failed: " + result);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public List<ushort> GetLightIdList()
    {
        return lightIdList;
    }

    public List<ShipBookData> GetShipBookDataList()
    {
        return shipBookDataList;
    }

    public List<ShipBookData> GetLightShipBookList()
    {
        List<ShipBookData> list = new List<ShipBookData>();
        foreach (ShipBookData data in shipBookDataList)
        {
            if (data.IsLight)
            {
                list.Add(data);
            }
        }
        return list;
    }

    //所有已点亮图鉴的属性之和
    public FightPropertyTable GetFightProperty()
    {
        FightPropertyTable table = new FightPropertyTable();
        foreach (ShipBookData data in GetLightShipBookList())
        {
            // Entries without shipBookInfo add nothing to the sum.
            if (data.shipBookInfo != null)
            {
                table.MergeTable(data.shipBookInfo.GetFightProperty());
            }
        }
        return table;
    }
}
