/*
 * Sends recharge requests to the server and decodes their replies, which are routed by message id
 * through ProcessMessage. Requests either build a ByteBuffer or send none, then call
 * NetMsg.SendMsg. Replies either pass decoded data to the ChongZhiController handler or, for
 * payment results, update the player's diamond count and refresh the UI. ON_BUY_TEST and
 * ON_APPLY_TENCENT_CHONGZHI share one result layout, so both go to OnPayResult. The single
 * instance is created on the first GetInstance call and reused after that.
 */
using System.Collections.Generic;
using UnityEngine;
using GameClientNet;
using Util;

/// <summary>
/// 充值协议处理类（2013..2026，ShopAction 未处理的消息转到这里）
/// </summary>
public class ChongZhiAction : IAction
{
    private static ChongZhiAction instance = null;

    public static ChongZhiAction GetInstance()
    {
        if (instance == null)
        {
            instance = new ChongZhiAction();
        }
        return instance;
    }

    public const ushort APPLY_PAY_IP_PORT = 2013;
    public const ushort ON_APPLY_PAY_IP_PORT = 2014;

    public const ushort APPLY_CHONGZHI_DATA = 2015;
    public const ushort ON_APPLY_CHONGZHI_DATA = 2016;

    public const ushort BUY_MONEY_TEST = 2017;
    public const ushort ON_BUY_TEST = 2018;
    public const ushort BUY_ALL_CARD_TEST = 2019;

    public const ushort APPLY_TENCENT_USER_TOKEN = 2021;
    public const ushort ON_APPLY_TENCENT_USER_TOKEN = 2022;

    public const ushort APPLY_TENCENT_CHONGZHI = 2025;
    public const ushort ON_APPLY_TENCENT_CHONGZHI = 2026;

    /// <summary>
    /// The controller is looked up on every access rather than cached, so it always follows the
    /// current player's handler.
    /// </summary>
    private ChongZhiController chongZhiController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi) as ChongZhiController; }
    }

    /// <summary>
    /// 获取渠道支付回调地址
    /// </summary>
    public void ApplyPayIpAndPort()
    {
        NetMsg.SendMsg(APPLY_PAY_IP_PORT, null, false);
    }

    void OnApplyPayIpAndPort(ByteBuffer buffer)
    {
        string url;
        // The reply body is one string with an Int16 length prefix, which is passed on unparsed.
        buffer.ReadStringByInt16(out url);
        chongZhiController.OnApplyPayIpAndPort(url);
    }

    /// <summary>
    /// 请求各充值档位的额外钻石和限购次数
    /// </summary>
    public void ApplyChongZhiData()
    {
        NetMsg.SendMsg(APPLY_CHONGZHI_DATA, null, true);
    }

    void OnApplyChongZhiData(ByteBuffer buffer)
    {
        byte count;
        // The count is a single byte, so there are at most 255 entries. Each entry is 9 bytes,
        // read in this order: rechargeType Int32, extraDim Int32, buyLimit byte.
        buffer.ReadByte(out count);
        List<ChongZhiInfo> list = new List<ChongZhiInfo>();
        for (int i = 0; i < count; i++)
        {
            ChongZhiInfo info = new ChongZhiInfo();
            buffer.ReadInt32(out info.rechargeType);
            buffer.ReadInt32(out info.extraDim);
            buffer.ReadByte(out info.buyLimit);
            list.Add(info);
        }
        chongZhiController.OnApplyChongZhiData(list);
    }

    /// <summary>
    /// 测试充值：按金额
    /// </summary>
    public void BuyMoneyTest(string money)
    {
        ByteBuffer buffer = new ByteBuffer();
        // The amount goes out as a length-prefixed string, not as a number.
        buffer.WriteStringByInt16(money);
        NetMsg.SendMsg(BUY_MONEY_TEST, buffer, true);
    }

    /// <summary>
    /// 测试充值：月卡/周卡档位
    /// </summary>
    public void BuyAllCardTest(byte index)
    {
        ByteBuffer buffer = new ByteBuffer();
        // The body is a single byte selecting the card tier.
        buffer.WriteByte(index);
        NetMsg.SendMsg(BUY_ALL_CARD_TEST, buffer, true);
    }

    /// <summary>
    /// 应用宝登录后把票据交给服务器
    /// </summary>
    public void ApplyTencentUserToken()
    {
        ByteBuffer buffer = new ByteBuffer();
        WriteTencentToken(buffer);
        NetMsg.SendMsg(APPLY_TENCENT_USER_TOKEN, buffer, false);
    }

    /// <summary>
    /// 应用宝支付完成后请求服务器扣款发货
    /// </summary>
    public void ApplyTencentChongZhi()
    {
        ByteBuffer buffer = new ByteBuffer();
        // Layout: rechargeIndex byte first, then the token block from WriteTencentToken, then
        // zoneId as Int32. The server reads the fields in this order.
        buffer.WriteByte(TencentConfig.rechargeIndex);
        WriteTencentToken(buffer);
        buffer.WriteInt32(TencentConfig.zoneId);
        NetMsg.SendMsg(APPLY_TENCENT_CHONGZHI, buffer, true);
    }

    void WriteTencentToken(ByteBuffer buffer)
    {
        // Null config values are written as empty strings so the block always holds five
        // length-prefixed strings, followed by platform as Int32.
        buffer.WriteStringByInt16(TencentConfig.openId ?? string.Empty);
        buffer.WriteStringByInt16(TencentConfig.access_token ?? string.Empty);
        buffer.WriteStringByInt16(TencentConfig.pay_token ?? string.Empty);
        buffer.WriteStringByInt16(TencentConfig.pf ?? string.Empty);
        buffer.WriteStringByInt16(TencentConfig.pfKey ?? string.Empty);
        buffer.WriteInt32(TencentConfig.platform);
    }

    /// <summary>
    /// 充值结果：0=到账（附当前钻石数），其他=未到账
    /// </summary>
    void OnPayResult(ByteBuffer buffer)
    {
        byte result;
        // Both fields are read before branching, so the diamond value is consumed even when the
        // result is a failure.
        buffer.ReadByte(out result);
        int diamond;
        buffer.ReadInt32(out diamond);
        // The flag is cleared on every result, success or failure.
        GameManager.IsChongZhi = false;
        if (result == 0)
        {
            // The diamond count is replaced with the server's total, not incremented.
            GameManager.GetInstance().GetPlayer().Diamond = diamond;
            TipManager.GetInstance().ShowFloatTip(Config.ConfigString[181]);
            PanelManager.GetInstance().RefrushTitlePanel();
        }
        else
        {
            TipManager.GetInstance().ShowFloatTip(Config.ConfigString[182]);
        }
        // The current panel refreshes on both branches; the title panel refreshes only on success.
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void ProcessMessage(ushort msgId, ByteBuffer buffer)
    {
        switch (msgId)
        {
            case ON_APPLY_PAY_IP_PORT:
                OnApplyPayIpAndPort(buffer);
                break;
            case ON_APPLY_CHONGZHI_DATA:
                OnApplyChongZhiData(buffer);
                break;
            case ON_BUY_TEST:
            case ON_APPLY_TENCENT_CHONGZHI:
                OnPayResult(buffer);
                break;
            case ON_APPLY_TENCENT_USER_TOKEN:
                // The token reply carries only a result byte, which is logged and not passed on.
                byte result;
                buffer.ReadByte(out result);
                Debug.Log("ApplyTencentUserToken result : " + result);
                break;
            default:
                // Unlisted ids, including the request ids this class sends, are only logged.
                Debug.Log("ChongZhiAction: unknown message " + msgId);
                break;
        }
    }
}
