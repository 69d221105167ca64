/*
 * Singleton IAction that sends and reads binary game messages for the options screen: gift codes,
 * GM contact questions, reward lists and shop comments. Requests go out through NetMsg.SendMsg
 * with a ByteBuffer, and ProcessMessage routes incoming IDs to handlers. Those handlers read
 * fields in a fixed order and then write results into the GmOnLineContoller handler or show tips.
 * Each ID sent here is one below an ID it handles, as with 3401 and 3402. The gift code is carried
 * from ApplyDuiHuan to OnApplyDuiHuan in giftCode.
 */
using System.Collections;
using System.Collections.Generic;
using GameClientNet;
using UnityEngine;
using Util;

public class SystemOptionAction : IAction
{
    #region data


    public bool DuiHuanState = false;
    /// <summary>
    /// Set when a code is sent and read when the result reports success; a second send before that
    /// result replaces it.
    /// </summary>
    string giftCode;

    #endregion

    #region function

    private static SystemOptionAction instance;

    /// <summary>
    /// Created lazily with no locking; every caller shares this one instance.
    /// </summary>
    public static SystemOptionAction GetInstance()
    {
        if (instance == null)
        {
            instance = new SystemOptionAction();
        }
        return instance;
    }
    private GmOnLineContoller gmonlineController
    {
        // Looked up from the current player on every access; the explicit cast throws if that
        // handler is of another type.
        get { return (GmOnLineContoller)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GmOnline); }

    }
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        // Any ID not listed here is ignored without reading the buffer.
        switch (msgId)
        {
            case 3402:
                OnApplyDuiHuan(readBytes);
                break;
            case 3404:
                OnApplyDuiHuanState(readBytes);
                break;
            case 3406:
                OnGetReward(readBytes);
                break;
            case 3482:
                getGmInfoList(readBytes);
                break;
            case 3486:
                getGmReplyInfoState(readBytes);
                break;
            case 3484:
                getSendNums(readBytes);
                break;
            default:
                break;
        }
    }


    public void SendSpread(int id)
    {
        ByteBuffer buffer = new ByteBuffer();
    }

    public void ApplyDuiHuan(string str)
    {
        giftCode = str;
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteStringByInt16(str);
        // The payload depends on the channel: only Android_LanGang appends the user name after the
        // code.
        if (AccountControl.Channel == ChannelType.Android_LanGang)
        {
            buffer.WriteStringByInt16(LanGangSDK.GetInstance().GetUserName());
        }

        NetMsg.SendMsg(3401, buffer, true);
    }

    public void sendStartGameGMInfo()
    {
        NetMsg.SendMsg(3485, null, true);
    }
    public void getGmReplyInfoState(ByteBuffer buffer)
    {
        byte listState = 0;
        buffer.ReadByte(out listState);
        gmonlineController.gmReplyState = listState;
    }
    public void getGmInfo()
    {
        NetMsg.SendMsg(3481, null, true);
    }
    public void getGmInfoList(ByteBuffer buffer)
    {
        // Field order must match the incoming layout: a state byte, an entry count byte, then per
        // entry an Int32 id, three bytes and three strings. A count byte caps the list at 255
        // entries.
        byte listSate = 0;
        buffer.ReadByte(out listSate);
        gmonlineController.asknums = listSate;
        byte num = 0;
        buffer.ReadByte(out num);
        if (gmonlineController.myaskinfo != null)
            gmonlineController.myaskinfo.Clear();
        for (int i = 0; i < num; i++)
        {
            int id = 0;
            buffer.ReadInt32(out id);
            byte gsSate = 0;
            buffer.ReadByte(out gsSate);
            byte sort = 0;
            buffer.ReadByte(out sort);
            byte type = 0;
            buffer.ReadByte(out type);
            string title = string.Empty;
            buffer.ReadStringByInt16(out title);
            string desc = string.Empty;
            buffer.ReadStringByInt16(out desc);
            string Replydesc = string.Empty;
            buffer.ReadStringByInt16(out Replydesc);

            myAskItemInfo item = new myAskItemInfo();
            item.askid = id;
            item.status = gsSate;
            // askNums receives the list's entry count, so every item carries the same value.
            item.askNums = num;
            item.askSort = sort;
            item.askType = type;
            item.GmReplyDesc = Replydesc;
            item.askTitle = title;
            item.myAskQuestionsDescInfo = desc;

            gmonlineController.myaskinfo.Add(item);

        }
        // Once the list is rebuilt, the open panel is redrawn so it shows the new entries.
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void SendGM(string strtitle, string strdesc, byte byt)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(byt);
        buffer.WriteStringByInt16(strtitle);
        buffer.WriteStringByInt16(strdesc);
        NetMsg.SendMsg(3483, buffer, true);

        // Loading ends right after sending, without waiting for any incoming message.
        LoadingControl.GetInstance().EndLoading(0);

    }

    public void getSendNums(ByteBuffer buffer)
    {
        byte num = 0;
        buffer.ReadByte(out num);
        // Overwrites the same asknums value that getGmInfoList sets from its first byte.
        gmonlineController.asknums = num;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnApplyDuiHuan(ByteBuffer buffer)
    {
        byte result = 0;
        buffer.ReadByte(out result);

        // Only 0, 2 and 3 count as failures; 1 and every other value take the success branch.
        if (result == 0)    //兑换码错误
        {
            TipManager.GetInstance().ShowTip(42002, null, null, null, null);
        }
        else if (result == 2)   //已兑换过
        {
            TipManager.GetInstance().ShowTip(42003, null, null, null, null);
        }
		else if (result == 3)   //兑换失败
        {
            TipManager.GetInstance().ShowTip(42005, null, null, null, null);
        }
        else   //兑换成功
        {
            TipManager.GetInstance().ShowTip(42001, null, null, null, null);
            if (AccountControl.Channel == ChannelType.Android_Mzw)
            {
                // giftCode holds the code from the latest ApplyDuiHuan call.
                MzwSdk.giftCode(giftCode);
            }
        }
    }

    public void ApplyDuiHuanState()
    {
    }
    public void OnApplyDuiHuanState(ByteBuffer buffer)
    {
    }

    public void OnGetReward(ByteBuffer buffer)
    {
        List<RewardData> rewardList = new List<RewardData>();
        byte count = 0;
        // Each entry is a byte type, a UInt16 id and an Int32 amount; a count of 0 still passes an
        // empty list to ShowAddItem.
        buffer.ReadByte(out count);
        for (int i = 0; i < count; ++i)
        {
            byte rewardType = 0;
            buffer.ReadByte(out rewardType);
            ushort rewardId = 0;
            buffer.ReadUInt16(out rewardId);
            int num = 0;
            buffer.ReadInt32(out num);

            RewardData data = new RewardData();
            data.rewardType = rewardType;
            data.rewardId = rewardId;
            data.rewardCount = num;
            rewardList.Add(data);
        }
        TipManager.GetInstance().ShowAddItem(rewardList);
    }

    public void ApplyShopComment(byte shopCommentType)
    {
        // This class is not a MonoBehaviour, so the coroutine runs on GameManager.
        GameManager.GetInstance().StartCoroutine(ApplyShopCommentE(shopCommentType));
    }

    public IEnumerator ApplyShopCommentE(byte shopCommentType)
    {
        //for avoid null exception
        yield return new WaitForSeconds(1f);
        // Polls once a second with no time limit, so the send waits for as long as the connection
        // stays down.
        while(!NetManager.GetInstance().Connected)
        {
            yield return new WaitForSeconds(1f);
        }
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(shopCommentType);
        NetMsg.SendMsg(3411, buffer, true);
        // The flag is saved right after sending, keyed by player id: type 1 sets the CommentTip
        // key, and any other type sets the FacebookFansTip key.
        if (shopCommentType == 1)
        {
            PlayerPrefs.SetInt("CommentTip" + GameManager.GetInstance().GetPlayer().id, 1);
        }
        else
        {
            PlayerPrefs.SetInt("FacebookFansTip" + GameManager.GetInstance().GetPlayer().id, 1);
        }
    }

    #endregion
}
