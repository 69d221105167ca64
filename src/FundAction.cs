/*
 * Builds and parses fund, month card and goods card messages through a lazily created singleton.
 * Each Apply/Buy/Get method writes a ByteBuffer and sends it with a numeric message id.
 * ProcessMessage sends each reply id to an On… handler, which reads fields in a fixed order into
 * FundController state and then refreshes the current panel. FundData entries are created on
 * demand by FundController.GetFundData, so any fund type named in a reply gets a record.
 */
using Util;
/// <summary>
/// 基金活动协议
/// </summary>
public class FundAction : IAction
{

    private static FundAction instance = null;

    public static FundAction GetInstance()
    {
        if (instance == null)
        {
            instance = new FundAction();
        }
        return instance;
    }

    /// <summary>
    /// 消息回调
    /// </summary>
    /// <param name="msgId"></param>
    /// <param name="readBytes"></param>
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        // Unknown ids are only logged; no state changes.
        switch (msgId)
        {              
            //基金面板信息
            case 6106:
                OnApplyFundList(readBytes);
                break;
            case 6112:
                OnBuyFund(readBytes);
                break;
            case 6110:
                OnGetFund(readBytes);
                break;
            case 3332:
                OnApplyYueKa(readBytes);
                break;
            case 3338:
                OnApplyGoodsYueKa(readBytes);
                break;
            default:
                UnityEngine.Debug.Log("Not found msgid " + msgId);
                break;
        }
    }

    /// <summary>
    /// ApplyFundList and ApplyLevelRewardList send the same message id and differ only in the
    /// leading byte, 7 or 8.
    /// </summary>
    public void ApplyFundList()
    {
        UnityEngine.Debug.Log("ApplyFundList");
        ByteBuffer msg = new ByteBuffer();
        msg.WriteByte(7);
        GameClientNet.NetMsg.SendMsg(6105, msg);
    }

    public void ApplyLevelRewardList()
    {
        UnityEngine.Debug.Log("ApplyLevelRewardList");
        ByteBuffer msg = new ByteBuffer();
        msg.WriteByte(8);
        GameClientNet.NetMsg.SendMsg(6105, msg);
    }

    /// <summary>
    /// Reads, in order: a type byte, allDim (int32), vipLevel (byte), money (int32), a paid flag
    /// byte, and a group count byte, so at most 255 groups. The group list is cleared before it is
    /// refilled, so each reply replaces the list for that type.
    /// </summary>
    public void OnApplyFundList(ByteBuffer readBytes)
    {
        byte fundType;
        readBytes.ReadByte(out fundType);
        FundData fundData = fundController.GetFundData((ActivityType)fundType);

        readBytes.ReadInt32(out fundData.allDim);
        readBytes.ReadByte(out fundData.vipLevel);
        readBytes.ReadInt32(out fundData.money);
        byte isPay;
        readBytes.ReadByte(out isPay);
        // Only a byte value of 1 counts as true; any other value is false. The same rule applies
        // to the flags below.
        if (isPay == 1)
        {
            fundData.isPay = true;
        }
        else
        {
            fundData.isPay = false;
        }
        byte rewardListLength = 0;
        readBytes.ReadByte(out rewardListLength);
        fundData.rewardDataGroupList.Clear();
        for (int i = 0; i < rewardListLength; i++)
        {
            RewardDataGroup rewardDataGroup = new RewardDataGroup();
            // The back-reference lets a reward row find its fund type when the player claims it.
            rewardDataGroup.fundData = fundData;
            readBytes.ReadInt16(out rewardDataGroup.id);
            readBytes.ReadByte(out rewardDataGroup.level);

            string rewardDataList;
            readBytes.ReadStringByInt16(out rewardDataList);
            rewardDataGroup.SetRewardList(rewardDataList);

            // This second length-prefixed string must be read to keep the stream aligned with the
            // next fields, even though it is not stored.
            string rewardStr;
            readBytes.ReadStringByInt16(out rewardStr);

            byte isCanClaim;
            readBytes.ReadByte(out isCanClaim);
            if (isCanClaim == 1)
            {
                rewardDataGroup.IsCanClaim = true;
            }
            else
            {
                rewardDataGroup.IsCanClaim = false;
            }
            byte isGet;
            readBytes.ReadByte(out isGet);
            if (isGet == 1)
            {
                rewardDataGroup.isGet = true;
            }
            else
            {
                rewardDataGroup.isGet = false;
            }
            fundData.rewardDataGroupList.Add(rewardDataGroup);

        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void BuyFund(byte type)
    {
        ByteBuffer msg = new ByteBuffer();
        msg.WriteByte(type);
        UnityEngine.Debug.Log("BuyFund: " + type);
        GameClientNet.NetMsg.SendMsg(6111, msg);
    }

    public void OnBuyFund(ByteBuffer readBytes)
    {
        byte type = 0;
        readBytes.ReadByte(out type);
        // Marks the bought type as paid locally, then asks again for the fund list. That request
        // always uses the byte 7 that ApplyFundList writes.
        FundData fundData = fundController.GetFundData((ActivityType)type);
        fundData.isPay = true;
        MusicManager.instance.Play(AudioConfig.UI_Award_BD_Get);
        PanelManager.GetInstance().RefrushCurrentPanel();
        ApplyFundList();

    }

    public void GetFund(byte type, short rewardId)
    {
        ByteBuffer msg = new ByteBuffer();
        msg.WriteByte(type);
        msg.WriteInt16(rewardId);
        UnityEngine.Debug.Log("BuyFund: " + type + ", " + rewardId);
        GameClientNet.NetMsg.SendMsg(6109, msg);
    }

    public void OnGetFund(ByteBuffer readBytes)
    {
        byte type = 0;
        readBytes.ReadByte(out type);
        short id = 0;
        readBytes.ReadInt16(out id);
        FundData fundData = fundController.GetFundData((ActivityType)type);
        // GetFundData never returns null, so this branch always runs. An unknown reward id makes
        // GetFundLevelData return null.
        if (fundData != null)
        {
            RewardDataGroup rewardLevelGroup = fundData.GetFundLevelData(id);
            rewardLevelGroup.isGet = true;
            MusicManager.instance.Play(AudioConfig.UI_Award_BD_Get);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyYueKa(byte type)
    {
        ByteBuffer msg = new ByteBuffer();
        msg.WriteByte(type);
        UnityEngine.Debug.Log("ApplyYueKa: " + type);
        GameClientNet.NetMsg.SendMsg(3333, msg);
    }

    public void OnApplyYueKa(ByteBuffer readBytes)
    {
        short day = 0;
        readBytes.ReadInt16(out day);
        byte isReward = 0;
        readBytes.ReadByte(out isReward);
        byte cardType;
        readBytes.ReadByte(out cardType);
        // The card type selects which pair of fields is written: 6 updates the month card day and
        // flag, and any other value updates the weekly ones. isReward 1 means already claimed
        // today.
        if (isReward == 1)
        {
            if (cardType == 6)
            {
                fundController.yueKaDay = day;
                fundController.isGetYueKaToday = true;
            }
            else
            {
                fundController.weeklyDay = day;
                fundController.isGetWeeklyToday = true;
            }
        }
        else
        {
            if (cardType == 6)
            {
                fundController.yueKaDay = day;
                fundController.isGetYueKaToday = false;
            }
            else
            {
                fundController.weeklyDay = day;
                fundController.isGetWeeklyToday = false;
            }

        }
        PanelManager.GetInstance().RefrushCurrentPanel();

    }

    public void GetYueKa(byte type)
    {
        ByteBuffer msg = new ByteBuffer();
        msg.WriteByte(type);
        UnityEngine.Debug.Log("BuyFund: " + type);
        GameClientNet.NetMsg.SendMsg(3335, msg);
    }


    //=========================================商品卡================================

    /// <summary>
    /// 查询商品卡
    /// </summary>
    public void ApplyGoodsYueKa(ActivityType type)
    {
        ByteBuffer msg = new ByteBuffer();
        msg.WriteByte((byte)type);
        GameClientNet.NetMsg.SendMsg(3337, msg);
    }

    /// <summary>
    /// 当月卡查询返回
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyGoodsYueKa(ByteBuffer readBytes)
    {
        // The card data defaults to MoneyGoodsCardData. A type byte of 70 switches it to
        // WeekGoodsCardData, and fields are then read into whichever object was chosen.
        GoodsCardData cardData = fundController.MoneyGoodsCardData;
        byte type;
        readBytes.ReadByte(out type);
        if (type == 70)
        {
            cardData = fundController.WeekGoodsCardData;
        }
        readBytes.ReadInt16(out cardData.goodsYueKaDay);
        byte isClaim;
        readBytes.ReadByte(out isClaim);
        readBytes.ReadByte(out cardData.vipRank);
        byte rewardListLength;
        readBytes.ReadByte(out rewardListLength);
        cardData.goodsYuekaRewardList.Clear();
        for (int i = 0; i < rewardListLength; i++)
        {

            RewardData rewardData = new RewardData();
            // Each reward entry is read as id (uint16), count (int32) and type (byte), and the
            // order must match the sender.
            readBytes.ReadUInt16(out rewardData.rewardId);
            readBytes.ReadInt32(out rewardData.rewardCount);
            readBytes.ReadByte(out rewardData.rewardType);

            cardData.goodsYuekaRewardList.Add(rewardData);
        }
        // A claim byte of 1 sets isGetGoodsYueKaToday to false, and any other value sets it to
        // true.
        if (isClaim == 1)
        {
            cardData.isGetGoodsYueKaToday = false;
        }
        else
        {
            cardData.isGetGoodsYueKaToday = true;
        }

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ApplyClaimGoodsYueKa(ActivityType type)
    {
        ByteBuffer msg = new ByteBuffer();
        msg.WriteByte((byte)type);
        GameClientNet.NetMsg.SendMsg(3339, msg);
    }

    private FundController fundController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Fund) as FundController; }
    }
}
