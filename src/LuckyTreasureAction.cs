/*
 * Sends the lucky-draw requests to the game server and parses its replies, which ProcessMessage
 * routes by message ID; the class is a lazily created singleton that keeps the latest entry list
 * and category list. Each request goes out with an odd ID and its reply comes back with the next
 * even one: 9191 asks for a category's entries (9192), 9193 buys (9194), 9195 asks for past rounds
 * (9196), 9197 asks for categories (9198) and 9199 asks for ticket numbers (9200). 9202 and 9204
 * announce wins and rewards. Parsed data goes either into this object's dictionaries or into the
 * lists of LuckyTreasureController that the screens read, and each handler then opens or refreshes
 * the matching panel. Every reader must take fields in exactly the server's order and width.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Util;
using UnityEngine.UI;
using GameClientNet;

public class LuckyTreasureAction : IAction
{

    private static LuckyTreasureAction instance;
    public int TreasureDataCount = 0;
    /// <summary>
    /// Entry count of the last 9192 reply. -1 means no fallback is pending; 0 means the last list
    /// was empty, so the next category list triggers a request for its first category.
    /// </summary>
    public int itemCount = -1;

    /// <summary>
    /// Entries keyed by their position in the last 9192 reply (0, 1, 2 ...), not by a server ID;
    /// each reply replaces the contents.
    /// </summary>
    public Dictionary<int, LuckyTreasureInfo> LuckyTreasureDic = null;
    public Dictionary<int, LuckyTreasureData> ActiviityDic = null;

    public static LuckyTreasureAction GetInstance()
    {
        if (LuckyTreasureAction.instance == null)
        {
            LuckyTreasureAction.instance = new LuckyTreasureAction();
        }
        return LuckyTreasureAction.instance;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            //接受夺宝活动列表
            case 9192:
                OnApplayActivityList(readBytes);
                break;

            //接受夺宝购买
            case 9194:
                OnApplayTreasurePay(readBytes);
                break;

            //接受其他轮次中奖信息
            case 9196:
                OnApplayOtherStagekNum(readBytes);
                break;
            //接受其他夺宝活动列表
            case 9198:
                OnApplayTreasuereActiviity(readBytes);
                break;
            //接受查询夺宝参与记录
            case 9200:
                OnApplyPayNum(readBytes);
                break;
            //接受夺宝中奖
            case 9202:
                OnApplyWin(readBytes);
                break;
            //接受不能显示的物品领取
            case 9204:
                OnAwardRewardData(readBytes);
                break;
        }
    }

    /// <summary>
    /// 请求其他夺宝活动列表
    /// </summary>
    public void ApplayTreasuereActiviity()
    {
        NetMsg.SendMsg(9197, null, true);
    }
    /// <summary>
    /// 请求夺宝活动列表
    /// </summary>
    /// <param name="type"></param>
    public void ApplayLuckyTreasure(byte type)
    {
        ByteBuffer btbuff = new ByteBuffer();
        
        // The payload is one byte, the LuckyTreasureType value of the category.
        btbuff.WriteByte(type);
        NetMsg.SendMsg(9191,btbuff, true);
    }

    /// <summary>
    /// 请求其他期数
    /// </summary>
    /// <param name="id">夺宝物品ID</param>
    /// <param name="itemid">夺宝物品类ID</param>
    public void ApplayOtherStageNum(int id, int itemid)
    {
        ByteBuffer btbuff = new ByteBuffer();
        btbuff.WriteInt32(id);
        btbuff.WriteInt32(itemid);
        NetMsg.SendMsg(9195, btbuff, true);
    }

    /// <summary>
    /// 请求夺宝详细信息
    /// </summary>
    /// <param name="id">夺宝物品ID</param>
    /// <param name="key">夺宝物品类key</param>
    /// <param name="playerID">玩家Id</param>
    /// <param name="page">当前页数</param>
    public void ApplayCheckNum(int id, string key, int playerID, byte pageSize, byte page)
    {
        ByteBuffer btbuff = new ByteBuffer();
        btbuff.WriteInt32(id);
        // Strings are written with a 16-bit length prefix, the same form ReadStringByInt16 reads
        // on the reply side.
        btbuff.WriteStringByInt16(key);
        btbuff.WriteInt32(playerID);
        btbuff.WriteByte(pageSize);
        btbuff.WriteByte(page);
        NetMsg.SendMsg(9199,btbuff, true);
    }

    /// <summary>
    /// 购买宝物
    /// </summary>
    /// <param name="key"></param>
    /// <param name="count"></param>
    /// <param name="id"></param>
    public void ApplayTreasurePay(string key, int count, int id)
    {
        ByteBuffer btbuff = new ByteBuffer();
        btbuff.WriteStringByInt16(key);
        btbuff.WriteInt32(count);
        btbuff.WriteInt32(id);
        // The 9194 reply carries nothing that is read here; it only triggers a fresh list for the
        // current category.
        NetMsg.SendMsg(9193, btbuff, true);
    }

    /// <summary>
    /// 获取其他夺宝活动
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplayTreasuereActiviity(ByteBuffer readBytes)
    {
        if (ActiviityDic == null)
        {
            ActiviityDic = new Dictionary<int, LuckyTreasureData>();
        }
        else
        {
            // Cleared before reading, so each reply replaces the categories instead of adding to
            // them.
            ActiviityDic.Clear();
        }
        byte count;
        readBytes.ReadByte(out count);
        TreasureDataCount = count;
        // With no categories the draw screen has nothing to show, so if it is the open panel the
        // previous window comes back.
        if (TreasureDataCount == 0)
        {
            BasePanel basepanel= PanelManager.GetInstance().GetCurrentPanel();
            if (basepanel is LuckyTreasurePanel)
            {
                PanelManager.GetInstance().ShowPreviousWindow();
            }
            return;
        }
        for (int i = 0; i < count; i++)
        {
            LuckyTreasureData data = new LuckyTreasureData();
            // ID is the running index, so the first category is always key 0.
            data.ID = i;
            readBytes.ReadByte(out data.Type);
            readBytes.ReadInt32(out data.Stage);
            ActiviityDic.Add(data.ID, data);
        }
        
        // Ends the fallback started when the 9192 reply was empty. The first category becomes
        // current, IsUpdateData makes the next list select its first entry, and itemCount returns
        // to -1 so later category lists do not request again. For example, an empty Officer list
        // sends 9197; if 9198 lists Warship first, Warship's entries are requested.
        if (itemCount == 0)
        {
            LuckyTreasureData data = ActiviityDic[0];
            luckTreasureController.CurrentType = (LuckyTreasureType)data.Type;
            luckTreasureController.IsUpdateData = true;
            ApplayLuckyTreasure(data.Type);
            itemCount = -1;
        }
    }

    public void OnApplayActivityList(ByteBuffer readBytes)
    {
        // Any read error is caught and logged, which leaves LuckyTreasureDic holding the entries
        // read so far and the panel not shown.
        try
        {
            Debug.Log("获取到服务器夺宝活动数据");
            Debug.Log("服务器消息回来啦！！！！");
            if (LuckyTreasureDic == null)
            {
                LuckyTreasureDic = new Dictionary<int, LuckyTreasureInfo>();
            }
            else
            {
                LuckyTreasureDic.Clear();
            }
            int count;
            readBytes.ReadInt32(out count);
            itemCount = count;
            // An empty category falls back to asking for the category list;
            // OnApplayTreasuereActiviity picks up from there.
            if (itemCount == 0)
            {
                ApplayTreasuereActiviity();
                return;
            }
            Debug.Log("宝物列表长度 ：===" + count);
            for (int i = 0; i < count; i++)
            {
                // For each entry the server sends: stage ID, key, item type, item ID, item count,
                // total cap, current count, the player's own count, winning number, winner's
                // player ID, winner's name, number of stages and a 16-bit price.
                LuckyTreasureInfo info = new LuckyTreasureInfo();
                info.Index = i;
                readBytes.ReadInt32(out info.StageID);  //奖励唯一的ID  第几个
                readBytes.ReadStringByInt16(out info.key);
                readBytes.ReadByte(out info.ItemType);
                readBytes.ReadInt32(out info.ItemID);
                readBytes.ReadInt32(out info.ItemCount);
                readBytes.ReadInt32(out info.MaxCount);
                readBytes.ReadInt32(out info.Currentcount);
                readBytes.ReadInt32(out info.MyCount);
                readBytes.ReadStringByInt16(out info.WinNum);
                readBytes.ReadInt32(out info.playerID);
                readBytes.ReadStringByInt16(out info.OtherRolleName);
                readBytes.ReadInt32(out info.MaxStage);
                Debug.Log(info.MaxStage);
                readBytes.ReadInt16(out info.price);
                LuckyTreasureDic.Add(info.Index, info);
            }
            // A category click or the fallback sets this flag. The first entry of the new list
            // then becomes the selected one, and the flag is cleared so later refreshes, such as
            // after a purchase, leave CurrentLuckyTreasureInfo as it was.
            if (luckTreasureController.IsUpdateData)
            {
                luckTreasureController.CurrentLuckyTreasureInfo = GetLuckyTreasureInfo(0);
                
                //建筑获取更新数据
                luckTreasureController.IsUpdateData = false;
            }
            //这边处理宝物界面
            Debug.Log("到这里都没问题");
            PanelManager.GetInstance().ShowPanel(Config.LuckyTreasurePanel, true, false);
        }
        catch (Exception e)
        {
            Debug.Log("======="+e.ToString());
        }
    }

    public void OnApplayTreasurePay(ByteBuffer readBytes)
    {
            // The payload is ignored; refreshing the current category fetches the new counts after
            // a purchase.
            ApplayLuckyTreasure((byte)luckTreasureController.CurrentType);
    }

    public void OnApplayOtherStagekNum(ByteBuffer readBytes)
    {
        int count;
        readBytes.ReadInt32(out count);
        if (luckTreasureController.OtherList != null || luckTreasureController.OtherList.Count > 0)
        {
            luckTreasureController.OtherList.Clear();
        }
        for (int i = 0; i < count; i++)
        {
            OtherStageNum data = new OtherStageNum();
            // Each past round is a 32-bit round number followed by the winner's name and the
            // winning number as length-prefixed strings.
            readBytes.ReadInt32(out data.StageNum);
            readBytes.ReadStringByInt16(out data.RolleName);
            readBytes.ReadStringByInt16(out data.WinNum);

            luckTreasureController.OtherList.Add(data);
        }
        LuckyTreasurePanel Panel = PanelManager.GetInstance().GetCurrentPanel() as LuckyTreasurePanel;
        if (Panel != null)
        {
            GameObject obj = Panel.ChakeNum;
            Panel.SetGameObjectActive(obj, true);
            LuckyChakeNum item = obj.GetComponent<LuckyChakeNum>();
            // State 1 switches the number view to the past-rounds list before it is redrawn.
            item.SetState(1);
            item.OnRefresh();
            Panel.SetGameObjectActive(obj, true);
        }
    }

    public void OnApplyPayNum(ByteBuffer readBytes)
    {

        int count;
        // The header comes in this order: total record count, page size, page number, then the
        // number of strings in this page; only that last count drives the loop.
        readBytes.ReadInt32(out count);
        byte pageSize;
        readBytes.ReadByte(out pageSize);
        byte page;
        readBytes.ReadByte(out page);
        byte size;
        readBytes.ReadByte(out size);
        if (luckTreasureController.PayNum != null || luckTreasureController.PayNum.Count > 0)
        {
            luckTreasureController.PayNum.Clear();
        }
        for (int i = 0; i < size; i++)
        {
            string Num;
            readBytes.ReadStringByInt16(out Num);
            luckTreasureController.PayNum.Add(Num);
        }
        LuckyTreasurePanel Panel = PanelManager.GetInstance().GetCurrentPanel() as LuckyTreasurePanel;
        if (Panel != null)
        {
            GameObject obj = Panel.ChakeNum;
            Panel.SetGameObjectActive(obj, true);
            LuckyChakeNum item = obj.GetComponent<LuckyChakeNum>();
            // MaxCount gets the total rather than the page size, so the view can page through all
            // records while PayNum holds one page.
            item.MaxCount = count;
            luckTreasureController.PageSize = pageSize;
            item.Page = page;
            item.SetState(0);  
            item.OnRefresh();
            Panel.SetGameObjectActive(obj, true);
        }
    }

    public void OnApplyWin(ByteBuffer readBytes)
    {
        // Reads key, item type, item ID, winning number and winner ID. The winner's entry is
        // rebuilt here from these fields and is not looked up in LuckyTreasureDic.
        LuckyTreasureInfo temp = new LuckyTreasureInfo();
        readBytes.ReadStringByInt16(out temp.key);
        readBytes.ReadByte(out temp.ItemType);
        readBytes.ReadInt32(out temp.ItemID);
        readBytes.ReadStringByInt16(out temp.WinNum);
        readBytes.ReadInt32(out temp.playerID);        
        LuckyTreasureInfo data = new LuckyTreasureInfo();
        data.key = temp.key;
        data.rewarData.rewardType = temp.ItemType;
        // Item IDs travel as 32-bit values but rewardId is 16-bit, so the cast keeps only the low
        // 16 bits.
        data.rewarData.rewardId = (ushort)temp.ItemID;  
        
        LuckyTreasurePanel Panel = PanelManager.GetInstance().GetCurrentPanel() as LuckyTreasurePanel;

        if (Panel != null)
        {
            // The win is shown only while the draw panel is active; otherwise the message is only
            // logged.
            if (NGUITools.GetActive(Panel))
            {
                if (data == null)
                {
                    Debug.Log("没有找到该宝物对象");
                    return;
                }
                data.playerID = temp.playerID;
                data.WinNum = temp.WinNum;
                Debug.Log("展现夺宝中奖页面");
                Panel.ShowProgress();
                var item = Panel.GetProgress().GetComponent<TreasureprogressItem>();
                item.InitData(data);

            }
            else
            {
                Debug.Log("当前页面不是夺宝页面");
            }
        }
        else
        {
            Debug.Log("也有获取到页面对象");
        }
    }

    public void OnAwardRewardData(ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        List<RewardData> list = new List<RewardData>();
        for (int i = 0; i < count; i++)
        {
            RewardData data = new RewardData();

            // Each reward is a byte type, a 16-bit ID and a 32-bit count; all of them are shown
            // together as one item tip.
            readBytes.ReadByte(out data.rewardType);
            readBytes.ReadUInt16(out data.rewardId);
            readBytes.ReadInt32(out data.rewardCount);
            list.Add(data);

        }
        TipManager.GetInstance().ShowAddItem(list);
    }

    public void OnApplyStageFinish(ByteBuffer readBytes)
    {
        LuckyTreasurePanel Panel = (LuckyTreasurePanel)PanelManager.GetInstance().GetCurrentPanel();
        // Returns before reading the payload when the panel is hidden, so nothing is updated in
        // that case.
        if (!NGUITools.GetActive(Panel.gameObject) && !Panel.gameObject.activeInHierarchy)
        {
            return;
        }
        string otherRolleName;
        readBytes.ReadStringByInt16(out otherRolleName);
        string winNum;
        readBytes.ReadStringByInt16(out winNum);
        int index = 0;
        // Finds the current entry by reference. Keys run from 0 to Count-1, and index 0 is used
        // when nothing matches.
        for (int i = 0; i < LuckyTreasureDic.Count; i++)
        {
            if (LuckyTreasureDic[i] == luckTreasureController.CurrentLuckyTreasureInfo)
            {
                index = i;
                break;
            }
        }
        LuckyTreasureInfo data = GetLuckyTreasureInfo(index);
        // Marks the stage full, so ItemState reports 1 and the winner details show after the
        // refresh.
        data.SetCurrentStageFinish();
        data.WinNum = winNum;
        data.OtherRolleName = otherRolleName;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    #region 数据处理函数

    public Dictionary<int, LuckyTreasureInfo> GetLuckyTreasureDic()
    {
        if (LuckyTreasureDic != null && LuckyTreasureDic.Count > 0)
        {
            return LuckyTreasureDic;
        }
        Debug.Log("没有获取到夺宝物品列表");
        return null;
    }

    /// <summary>
    /// Returns null both before the first list arrives and for an index outside it.
    /// </summary>
    public LuckyTreasureInfo GetLuckyTreasureInfo(int index)
    {
        if (LuckyTreasureDic == null)
        {
            return null;
        }
        if (LuckyTreasureDic.ContainsKey(index))
        {
            return LuckyTreasureDic[index];
        }
        return null;
    }

    public LuckyTreasureInfo GetNewLuckyTreasureInfo()
    {
        if (LuckyTreasureDic == null)
        {
            return null;
        }
        foreach (KeyValuePair<int, LuckyTreasureInfo> item in LuckyTreasureDic)
        {
            var info = item.Value;
            // Returns the first entry found whose current stage still has room. Integer division
            // gives the stage size, for example MaxCount 10 over MaxStage 3 gives 3.
            if (info.Currentcount < info.MaxCount / info.MaxStage)
            {
                return info;
            }
        }
        return null;
    }

    public LuckyTreasureInfo GetLuckyTreasureInfo(string key)
    {
        if (LuckyTreasureDic == null)
        {
            return null;
        }
        LuckyTreasureInfo info=null;
        // Scans every entry without stopping, so when keys repeat the last match is returned.
        foreach (KeyValuePair<int, LuckyTreasureInfo> item in LuckyTreasureDic)
        {
            if (item.Value.key.Equals(key))
            {
                info = item.Value;
            }
        }
        return info;
    }

    public Dictionary<int, LuckyTreasureData> GetActiviityDic()
    {
        if (ActiviityDic == null || ActiviityDic.Count <= 0)
        {
            return null;
        }
        return ActiviityDic;
    }


    public LuckyTreasureData GetLuckyTreasureData(int index)
    {
        if (ActiviityDic == null)
        {
            return null;
        }
        if (ActiviityDic.ContainsKey(index))
        {
            return ActiviityDic[index];
        }
        return null;
    }

    /// <summary>
    /// Looked up on every use from the current player's handlers, so it always follows whichever
    /// player GameManager holds.
    /// </summary>
    private LuckyTreasureController luckTreasureController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LuckyTreasure) as LuckyTreasureController; }
    }

    #endregion
}
