/*
 * Holds the player's backpack as one flat list, DataList, that mixes plain props with
 * WarshipEquipData entries. BackpackAction fills and adjusts the list from server replies, and
 * panels read new filtered lists built by linear scans. The add methods merge a count into an
 * existing entry with the same id, otherwise append a new entry, and queue an object in
 * TipManager's currency list for display. The remove methods subtract and drop an entry at zero or
 * below, first moving an open BackpackPanel to the next entry. Sorted views use
 * BackpackData.CompareTo.
 */
using System.Collections.Generic;
using UnityEngine;
public class BackpackController : IHandler
{
    /// <summary>
    /// The entry selected in the backpack UI. It is compared by reference when an entry is removed.
    /// </summary>
    public BackpackData CurData;
    private bool InitFinish;
    Player player;
    public List<BackpackData> DataList = new List<BackpackData>();
    public BackPackDataType CurWindows = BackPackDataType.Item;

    //新手礼包列表
    public List<RewardData> NewPlayer_Package = new List<RewardData>();

    private WarshipController warship
    {
        get
        {
            return (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);
        }
    }
    public BackpackController(Player tplayer)
    {
        player = tplayer;
    }

    public HandlerType GetHanderType()
    {
        return HandlerType.Backpack;
    }

    //数据相关
    public void Init(Player oPlayer)
    {
        player = oPlayer;
        if (!GameManager.GetInstance().IsDemo)
        {
            BackpackAction.GetInstance().ApplyBackpack();
        }
        InitFinish = true;
    }

    public bool IsEnd()
    {
        return InitFinish;
    }

    /// <summary>
    /// Example of the sort order: an entry of quality 4 comes before one of quality 3. Between two
    /// entries of equal quality, effect 5 comes before effect 20.
    /// </summary>
    public List<BackpackData> GetItemList(BackPackDataType type)
    {
        List<BackpackData> list = new List<BackpackData>();
        for (int i = 0; i < DataList.Count; i++)
        {
            BackpackData data = DataList[i];
            if (data.GetInfo().clientTypeId == type)
            {
                list.Add(data);
            }
        }
        list.Sort();
        return list;
    }

    /// <summary>
    /// Matches on GetInfo().id. On a match the entry's num grows, and the tip gets a separate
    /// object holding only the added amount: adding 3 to a stack of 10 shows 3 while the stack
    /// becomes 13. An unknown id makes the factory return null, so nothing is added and null is
    /// returned.
    /// </summary>
    public BackpackData AddItem(int id, int num,bool isShowTip=true)
    {
        for (int i = 0; i < DataList.Count; i++)
        {
            BackpackData data = DataList[i];
            if (data.GetInfo().id == id)
            {
                data.num += num;
                BackpackData addData = BackpackDataFactory.CreatProp(id);
                if (addData != null)
                {
                    addData.id = id;
                    addData.num = num;
                    if (isShowTip)
                        TipManager.GetInstance().GetCurrencyList().Add(addData);
                }
                return data;
            }
        }
        BackpackData addnewData = BackpackDataFactory.CreatProp(id);
        if (addnewData != null)
        {
            addnewData.id = id;
            addnewData.num = num;
            DataList.Add(addnewData);
            if (isShowTip)
                TipManager.GetInstance().GetCurrencyList().Add(addnewData);
        }

        return addnewData;
    }

    /// <summary>
    /// The loop does not break, so the last matching entry is used. Its selectNum is reset. If it
    /// is CurData and a BackpackPanel is current, the panel moves on before the entry is removed.
    /// An absent id changes nothing.
    /// </summary>
    public void RemoveItem(int id, int num)
    {
        BackpackData lastData = null;
        for (int i = 0; i < DataList.Count; i++)
        {
            if (DataList[i].GetInfo().id == id)
            {
                lastData = DataList[i];
            }
        }
        if (lastData != null)
        {
            lastData.selectNum = 0;
            lastData.num -= num;
            if (lastData.num <= 0)
            {
                if (CurData != null && CurData == lastData && PanelManager.GetInstance().GetCurrentPanel() is BackpackPanel)
                {
                    BackpackPanel p = (BackpackPanel)PanelManager.GetInstance().GetCurrentPanel();
                    if (p != null)
                    {
                        p.RefreshToNext();
                    }
                }

                DataList.Remove(lastData);
            }
        }
    }

    /// <summary>
    /// Matches the raw id field and returns the first hit, or null.
    /// </summary>
    public BackpackData GetData(int id)//获取物品数据
    {
        for (int i = 0; i < DataList.Count; i++)
        {
            if (DataList[i].id == id)
            {
                return DataList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Runs the effect once per unit. With num 3, an instant prop's BeUse runs three times, and
    /// delayed props are queued through AddToProp. Other types and a num of zero or less do
    /// nothing.
    /// </summary>
    public void UseData(int id, int num = 1)//使用物品
    {
        BackpackData data = GetData(id);
        if (data != null)
        {
            while (num > 0)
            {
                if (data is AbsPropDelay)
                {
                    ((AbsPropDelay)data).AddToProp();
                }
                else if (data is AbsPropInstant) {
                    ((AbsPropInstant)data).BeUse();
                }
                num--;
            }  
        }
    }

    /// <summary>
    /// Selling 5 from a stack of 5 or fewer removes the entry. The panel moves to the next entry
    /// whenever it is a BackpackPanel, whichever entry is selected.
    /// </summary>
    public void Sell(int id, int num)
    {
        BackpackData data = GetData(id);
        if (data != null)
        {
            if (data.num > num)
            {
                data.num -= num;
            }
            else
            {
                if (PanelManager.GetInstance().GetCurrentPanel() is BackpackPanel)
                {
                    BackpackPanel p = (BackpackPanel)PanelManager.GetInstance().GetCurrentPanel();
                    if (p != null)
                    {
                        p.RefreshToNext();
                    }
                }
                DataList.Remove(data);
            }
        }
    }

    /// <summary>
    /// Returns false for an absent id. Asking for 3 of a stack of 3 returns true.
    /// </summary>
    public bool IsHaveItem(int id, int num)
    {
        BackpackData it = GetData(id);
        if (it != null)
        {
            if (it.num >= num)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Reads the book's effect from CurData, so CurData must be set. With player level 20, a
    /// captain whose level-up the book would reach is refused at level 30 but allowed at level 29.
    /// Max-level captains are always refused.
    /// </summary>
    public bool IsCaptainCanUseExpBook(Officer captain) {
        if (captain.IsMaxLevel) return false;
        if (CurData.GetInfo().effect + captain.currentExp >= captain.nextExp) {
            if (captain.level >= GameManager.GetInstance().GetPlayer().level + 10)
            return false;
        } 
        return true;
    }
 
    /// <summary>
    /// Only speed-up cards are sorted.
    /// </summary>
    public List<BackpackData> GetBackpackDataListByPropType(PropType propType)
    {
        List<BackpackData> sameTypeItem = new List<BackpackData>();
        for (int i = 0; i < DataList.Count; i++)
        {
            BackpackData data = DataList[i];
            if (data.GetPropType() == propType)
            {
                sameTypeItem.Add(data);
            }
        }
        if (propType == PropType.SPEED_UP_CARD)
        {
            sameTypeItem.Sort();
        }
        return sameTypeItem;
    }

    /// <summary>
    /// Every entry typed Equipment is cast to WarshipEquipData. With includeEquip false, pieces
    /// whose IsEquip is set are left out.
    /// </summary>
    public List<WarshipEquipData> GetPartEquipment(int part, bool includeEquip = false)
    {
        List<WarshipEquipData> list = new List<WarshipEquipData>();
        for (int i = 0; i < DataList.Count; i++)
        {
            if (DataList[i].GetInfo().clientTypeId == BackPackDataType.Equipment)
            {
                WarshipEquipData data = (WarshipEquipData)DataList[i];
                if (data.equipInfo.part == part)
                {
                    if (includeEquip)
                    {
                        list.Add(data);
                    }
                    else if(!data.IsEquip){
                        list.Add(data);
                    }
                }
            }
        }
        return list;
    }

    public List<WarshipEquipData> GetPartEquipment(bool includeEquip = false)
    {
        List<WarshipEquipData> list = new List<WarshipEquipData>();
        for (int i = 0; i < DataList.Count; i++)
        {
            if (DataList[i].GetInfo().clientTypeId == BackPackDataType.Equipment)
            {
                WarshipEquipData data = (WarshipEquipData)DataList[i];
                if (includeEquip)
                {
                    list.Add(data);
                }
                else if (!data.IsEquip)
                {
                    list.Add(data);
                }
            }
        }
        return list;
    }

    public List<WarshipEquipData> GetBareEquipment()
    {
        List<WarshipEquipData> list = new List<WarshipEquipData>();
        for (int i = 0; i < DataList.Count; i++)
        {
            if (DataList[i].GetInfo().clientTypeId == BackPackDataType.Equipment)
            {
                WarshipEquipData data = (WarshipEquipData)DataList[i];
                if (data.IsBare)
                {
                    list.Add(data);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// The search is limited to equipment, so a prop with the same id value is not returned.
    /// </summary>
    public WarshipEquipData GetWarshipEquipData(int id)
    {
        for (int i = 0; i < DataList.Count; i++)
        {
            if (DataList[i].GetInfo().clientTypeId == BackPackDataType.Equipment && DataList[i].id == id)
            {
                WarshipEquipData data = (WarshipEquipData)DataList[i];
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Unlike AddItem, the tip is always queued. A merge queues a separate object with only the
    /// added count, while a new piece queues the stored entry itself.
    /// </summary>
    public void AddEquipment(int id, int infoId, int num)
    {
        bool isHad = false;
        for (int i = 0; i < DataList.Count; i++)
        {
            if (DataList[i].GetInfo().clientTypeId == BackPackDataType.Equipment && DataList[i].id == id)
            {
                DataList[i].num += num;
                isHad = true;
                WarshipEquipData tipData = new WarshipEquipData();
                tipData.id = id;
                tipData.infoId = infoId;
                tipData.num = num;
                TipManager.GetInstance().GetCurrencyList().Add(tipData);
                break;
            }
        }
        if (!isHad)
        {
            WarshipEquipData data = new WarshipEquipData();
            data.id = id;
            data.infoId = infoId;
            data.num = num;
            DataList.Add(data);
            TipManager.GetInstance().GetCurrencyList().Add(data);
        }
    }

    /// <summary>
    /// Works like RemoveItem but takes the first equipment match and leaves selectNum untouched.
    /// </summary>
    public void RemoveEquipment(int id, int num)
    {
        BackpackData currData = null;
        for (int i = 0; i < DataList.Count; i++)
        {
            if (DataList[i].GetInfo().clientTypeId == BackPackDataType.Equipment && DataList[i].id == id)
            {
                currData = DataList[i];
                break;
            }
        }
        if (currData != null)
        {
            currData.num -= num;
            if (currData.num <= 0)
            {
                if (CurData != null && CurData == currData && PanelManager.GetInstance().GetCurrentPanel() is BackpackPanel)
                {
                    BackpackPanel p = (BackpackPanel)PanelManager.GetInstance().GetCurrentPanel();
                    if (p != null)
                    {
                        p.RefreshToNext();
                    }
                }
                DataList.Remove(currData);
            }
        }
    }

    /// <summary>
    /// 获取装备升星道具数据
    /// </summary>
    public List<BackpackData> GetEquipmentUpStarItemList()
    {
        List<BackpackData> list = new List<BackpackData>();
        for (int i = 0; i < DataList.Count; i++)
        {
            if (DataList[i].GetPropType() == PropType.EQUIPMENT_EXP_ITEM_STAR)
            {
                list.Add(DataList[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// 获取装备芯片数据
    /// </summary>
    public List<BackpackData> GetEquipmentClipItemList()
    {
        List<BackpackData> list = new List<BackpackData>();
        for (int i = 0; i < DataList.Count; i++)
        {
            if (DataList[i].GetPropType() == PropType.EQUIPMENT_CLIP)
            {
                list.Add(DataList[i]);
            }
        }
        return list;
    }
}

/// <summary>
/// 使用在战舰装备、物品界面
/// </summary>
public abstract class BackpackData : System.IComparable
{
    /// <summary>
    /// The key GetData matches. GetInfo also passes it to ItemPool.
    /// </summary>
    public int id;
    public int num;
    public int selectNum;
    protected BackpackData() { }

    public abstract PropType GetPropType();
    public virtual BackpackInfo GetInfo()
    {
        return ItemPool.GetBackPackInfo(id);
    }

    /// <summary>
    /// Higher quality sorts first, and equal quality sorts by ascending effect. A non-BackpackData
    /// argument throws InvalidCastException.
    /// </summary>
    public virtual int CompareTo(object obj)
    {
        BackpackData tempData = (BackpackData)obj;
        if (this.GetInfo().quality == tempData.GetInfo().quality)
        {
            return this.GetInfo().effect.CompareTo(tempData.GetInfo().effect);
        }
        else
        {
            return tempData.GetInfo().quality.CompareTo(this.GetInfo().quality);
        }
    }
}
