/*
 * Routes an in-game recharge request to the payment path for the current distribution channel or
 * region, and runs the HTTP round trips around those payments. InitiatePurchase is the static
 * entry point: it checks the connection and purchase limits, derives prices and pass-through
 * strings from the RechargePool entry for the chosen index, then either calls a channel SDK
 * directly or starts a coroutine on GameManager. The coroutines fetch billing and payment URLs
 * from a getConfig endpoint, request an order id and later post the purchase result. They share
 * state through fields such as orderId, getPurchasedUrl, SendPurchasedUrl, googlePayUrl,
 * billing_url and indexid, so an order-id request has to finish before its result is posted. The
 * instance also keeps a local list of recharge entries that server data refines.
 */
using System.Collections;
using System.Collections.Generic;
using System.Net.Mime;
using System.Text;
using GameClientNet;
using LitJson;
using Object = UnityEngine.Object;
using UnityEngine;

/// <summary>
/// Registered as the handler for HandlerType.ChongZhi; the static members reach the live instance
/// through the player's handler table instead of holding their own reference.
/// </summary>
public class ChongZhiController : IHandler
{
 
    /// <summary>
    /// Vivo 订单请求
    /// </summary>
    private const string VivoPayUrl = "http://notify.gamehost.example:10001/RechargeServer/vcoin/trade?tradeId={tradeId}&extInfo={extInfo}";

    /// <summary>
    /// Iapppay 订单请求
    /// </summary>
    private const string IappPayUrl = "http://notify.gamehost.example:10001/RechargeServer/payapi/order";

    public string WP8Orderid = string.Empty;
    public string WP8URl = string.Empty;

    public string googlePayUrl = string.Empty;
    public string billing_url = string.Empty;

    static public int choosenum = 0;
    private bool isInitFinish = false;
    private Player player = null;
    /// <summary>
    /// Recharge entries filled by Init, refined in place by OnApplyChongZhiData and filtered for
    /// display by GetChongZhiInfoList.
    /// </summary>
    private List<ChongZhiInfo> chongZhiInfoList = new List<ChongZhiInfo>();

    /// <summary>
    /// Casts the ChongZhi handler directly, so it throws InvalidCastException if that handler is
    /// some other type; InitiatePurchase and the static coroutines rely on it to reach instance
    /// fields.
    /// </summary>
    public static ChongZhiController chongZhiController { get { return (ChongZhiController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi); } }

    /// <summary>
    /// Uses as, so it yields null when the Fund handler is not a FundController; InitiatePurchase
    /// reads yueKaDay and weeklyDay through it.
    /// </summary>
    private static FundController fundController { get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Fund) as FundController; } }

    // 存储订单号的url.如果更换服务器需重置url（即置为空）.
    private string GetOrderIdUrl = string.Empty;
    /// <summary>
    /// Order id of the purchase in flight: StartPurchased, StartPurchased_New and IappPay overwrite
    /// it, StartPurchasedWP reads it, and EndPurchased_New removes it from OrderCache once the
    /// server answers 0 or 1.
    /// </summary>
    public string orderId = string.Empty;
    /// <summary>
    /// Last order-id request URL built by StartPurchased.
    /// </summary>
    public string cururl = string.Empty;

    #region 木瓜相关

    private string DraviTraGetOrderIDUrl = "http://203.0.113.10/recharge/billing_no";
    /// <summary>
    /// Cleared at the start of DraviTraStartPurchased and then set to the raw body of the billing
    /// response; an empty body after a successful request triggers tip 65024.
    /// </summary>
    public string DraviTraOrderid = string.Empty;
    /// <summary>
    /// Full billing request URL built by DraviTraStartPurchased from billing_url plus the query
    /// parameters.
    /// </summary>
    public string DraviTraUurl = string.Empty;

    #endregion

    /// <summary>
    /// Price text reported to AppFlyerSdk in USD by EndPurchased_New after a confirmed purchase,
    /// then reset to empty so a later purchase does not report it again.
    /// </summary>
    public static string PurchasePrice = string.Empty;
    public static bool OpenMicrosoftPay = true;
    public static bool OpenMicsofoto = false;
    public string alpayurl;
    public string WP8billingurl;
    /// <summary>
    /// Recharge index of the DraviTra purchase in flight, set by DraviTraStartPurchased and read by
    /// SendDraviTraPurchased to compute the reported amount; a newer purchase replaces it before
    /// the older result is posted.
    /// </summary>
    public byte indexid;
    // 存储上传支付结果url.如果更换服务器需重置url（即置为空）.
    public string SendPurchasedUrl = string.Empty;
    /// <summary>
    /// Holds billing_url from getConfig, filled by SetUrl; StartPurchased_New uses it as the base
    /// of the order-id request.
    /// </summary>
    public string getPurchasedUrl = string.Empty;

	public HandlerType GetHanderType() { return HandlerType.ChongZhi; }
    /// <summary>
    /// The list is not cleared first, so a second Init call appends every table entry again.
    /// isInitFinish is set only after the loop, and IsEnd reports exactly that flag.
    /// </summary>
    public void Init(Player oPlayer)
    {
        player = oPlayer;

        // 将静态数据从常量表中copy出来.
        foreach (ChongZhiInfo aInfo in RechargePool.GetRechargeTable().Values)
        {
            chongZhiInfoList.Add(aInfo);
        }

        isInitFinish = true;
    }
    public bool IsEnd()
    {
        return isInitFinish;
    }

    public static void InitiatePurchase(int index, string limitBuyId = "")
    {
        if (!NetManager.GetInstance().Connected)
        {
            // 当前连接断开,提示用户并不进行后续逻辑
            TipManager.GetInstance().ShowReconnectionTip();
            return;
        }

            // Entry 6 is refused while fundController.yueKaDay exceeds 5: a value of 6 shows tip
            // 5809 and returns, a value of 5 lets the purchase continue.
            if (index == 6 && fundController.yueKaDay > 5)
            {
                TipManager.GetInstance().ShowTip(5809);
                return;
            }
            // Only the two DraviTra channels also limit entry 100, using weeklyDay with the same
            // threshold of 5.
            if (AccountControl.Channel == ChannelType.Android_DraviTraFB || AccountControl.Channel == ChannelType.Android_DraviTra)
            {
                if (index == 100 && fundController.weeklyDay > 5)
                {
                    TipManager.GetInstance().ShowTip(5809);
                    return;
                }
            }

        int serverId = AccountControl.GetInstance().currentServerId;
        // isYueKa is 1 for entries 6 and 100 and 0 otherwise; it becomes the third field of
        // extInfo.
        int isYueKa = 0;
        if (index == 6 || index == 100)
        {
            isYueKa = 1;
        }

		string productName = string.Empty;
		productName = RechargePool.GetChongZhiInfo(index).productName;

        string productDes = string.Empty;
        // Description text: entries 6, 8 and 9 share string 1621, entry 100 uses string 6710, and
        // every other entry uses string 628.
        if (index == 6 || index == 8 || index == 9)
        {
            productDes = Config.ConfigString[1621];
        }
        else if (index == 100)
        {
            productDes = Config.ConfigString[6710];
        }
        else
        {
            productDes = Config.ConfigString[628];
        }

        // price is the table money in hundredths and rmb is its whole part, both truncated by the
        // int casts: money 6 gives price 600 and rmb 6, money 6.5 gives 650 and 6. Branches below
        // differ in which of the two they send.
        int price = (int)(RechargePool.GetChongZhiInfo(index).money * 100);
        int rmb = (int)RechargePool.GetChongZhiInfo(index).money;
        Player player = GameManager.GetInstance().GetPlayer();
        //透传服务器id和玩家id
        string extInfo = serverId + "," + GameManager.GetInstance().GetPlayer().id + "," + isYueKa;
        string orderNumberExtenInfo = serverId + "," + GameManager.GetInstance().GetPlayer().id + "," + index;
        //绑定是否选购限购礼包
        if (!string.IsNullOrEmpty(limitBuyId))
        {
            orderNumberExtenInfo = orderNumberExtenInfo + "," + limitBuyId;//支付平台统计标识
        }

        //乐视
        if (AccountControl.Channel == ChannelType.Android_LJ)
        {
            GameManager.IsChongZhi = true;
            string callbackUrl = Config.CallBackUrl;
            if (AccountControl.Channel == ChannelType.Android_LJ)
            {
                // With custom channel 190 the index is appended to extInfo as a fourth field, e.g.
                // "3,1001,0,2"; otherwise the three-field extInfo is sent. This SDK gets price in
                // hundredths plus the entry's diamond count.
                if (AccountControl.GetCustomChannel() == 190)
                {
                    LJSDK.Instance.pay(price, productDes, RechargePool.GetChongZhiInfo(index).diamond, extInfo + "," + index, callbackUrl);
                }
                else
                {
                    LJSDK.Instance.pay(price, productDes, RechargePool.GetChongZhiInfo(index).diamond, extInfo, callbackUrl);
                }
            }
        }
        //UC
        else if (AccountControl.Channel == ChannelType.Android_UC)
        {
            GameManager.IsChongZhi = true;
            string ucPayUrl = Config.ChanelCallbackUrl;
            Debug.Log("UcPayUrl : " + ucPayUrl);
            // Without a stored callback URL no payment starts in this call: ApplyPayIpAndPort asks
            // the server, OnApplyPayIpAndPort later stores the answer in Config.ChanelCallbackUrl,
            // and only a later InitiatePurchase call reaches the SDK. IsChongZhi is already set on
            // this path. The Android_Oppo and Android_360 branches follow the same pattern.
            if (string.IsNullOrEmpty(ucPayUrl))
            {
                chongZhiController.ApplyPayIpAndPort();
                TipManager.GetInstance().ShowTip(65024);
            }
            else
            {
                // This SDK receives rmb, the truncated whole amount, not the hundredths value.
                UCGameSdk.pay(rmb, 0, player.id.ToString(), player.name, player.level.ToString(), extInfo, ucPayUrl);
            }
        }
        //小米
        else if (AccountControl.Channel == ChannelType.Android_Mi)
        {
            GameManager.IsChongZhi = true;

            // party is the guild name, or empty when MyGuild is null; serverName is the current
            // server's Logicname, or empty when no ServerInfo is found. The same lookups repeat in
            // several branches below.
            GuildController guildController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController;
            string party = string.Empty;
            if (guildController.MyGuild != null)
            {
                party = guildController.MyGuild.Name;
            }
            string serverName = string.Empty;
            ServerInfo serverInfo = AccountControl.GetInstance().GetServerInfo(AccountControl.GetInstance().currentServerId);
            if (serverInfo != null)
            {
                serverName = serverInfo.Logicname;
            }
            MiGameSdk.pay(rmb, extInfo, player.Diamond, player.vipLevel, player.level, party, player.name, player.id.ToString(), serverName);

        }
        //oppo
        else if (AccountControl.Channel == ChannelType.Android_Oppo)
        {
            GameManager.IsChongZhi = true;
            string callbackUrl = Config.ChanelCallbackUrl;
            Debug.Log("OppoPayUrl : " + callbackUrl);
            if (string.IsNullOrEmpty(callbackUrl))
            {
                chongZhiController.ApplyPayIpAndPort();
                TipManager.GetInstance().ShowTip(65024);
            }
            else
            {
                // This SDK receives price in hundredths, productName and the index as text.
                OppoGameSdk.pay(price, productName, index.ToString(), callbackUrl, "雷霆舰队", player.name, player.id.ToString(), extInfo);
            }

        }
        //百度
        else if (AccountControl.Channel == ChannelType.Android_BD || AccountControl.Channel == ChannelType.Android_BD_GF)
        {
            GameManager.IsChongZhi = true;
            // Only productName, price in hundredths and extInfo vary here; the literals false and
            // 1 are passed unchanged.
            BDGameSdk.pay(false, productName, price, 1, extInfo);
        }
        else if (AccountControl.Channel == ChannelType.Android_360)
        {
            GameManager.IsChongZhi = true;
            string callbackUrl = Config.ChanelCallbackUrl;
            Debug.Log("360PayUrl : " + callbackUrl);
            if (string.IsNullOrEmpty(callbackUrl))
            {
                chongZhiController.ApplyPayIpAndPort();
                TipManager.GetInstance().ShowTip(65024);
            }
            else
            {
                P360GameSdk.pay(price, productName, index.ToString(), callbackUrl, "雷霆舰队", player.name, player.id.ToString(), extInfo);
            }
        }
        else if (AccountControl.Channel == ChannelType.Android_AiPai)
        {
            GameManager.IsChongZhi = true;
            string serverName = string.Empty;
            ServerInfo serverInfo = AccountControl.GetInstance().GetServerInfo(AccountControl.GetInstance().currentServerId);
            if (serverInfo != null)
            {
                serverName = serverInfo.Logicname;
            }
            // Both price arguments are the hundredths value as text, e.g. "600", and productName
            // is passed twice.
            AiPaiGameSDK.pay(RechargePool.GetChongZhiInfo(index).rechargeType.ToString(), price.ToString(), productName, productName, price.ToString(), serverId.ToString(), serverName, RechargePool.GetChongZhiInfo(index).diamond, player.level, (int)player.id, extInfo);
        }
        else if (AccountControl.Channel == ChannelType.Android_AnZhi)
        {
            GameManager.IsChongZhi = true;
            string serverName = string.Empty;
            ServerInfo serverInfo = AccountControl.GetInstance().GetServerInfo(AccountControl.GetInstance().currentServerId);
            if (serverInfo != null)
            {
                serverName = serverInfo.Logicname;
            }
            AnZhiGameSDK.pay(rmb.ToString(), productName, extInfo);

        }
        else if (AccountControl.Channel == ChannelType.Android_KuaiYong)
        {
            GameManager.IsChongZhi = true;
            string serverName = string.Empty;
            ServerInfo serverInfo = AccountControl.GetInstance().GetServerInfo(AccountControl.GetInstance().currentServerId);
            if (serverInfo != null)
            {
                serverName = serverInfo.Logicname;
            }

            // partyName falls back to the literal "无" only when unionName's text is empty;
            // ToString is called before the check, so a null unionName throws instead of falling
            // back.
            string userId = KuaiYongConfig.uid;
            string partyName = GameManager.GetInstance().GetPlayer().unionName.ToString();
            if (string.IsNullOrEmpty(partyName))
            {
                partyName = "无";
            }
            // The second argument is string concatenation, not addition: rechargeType 3 gives "3"
            // followed by 1000, i.e. "31000".
            KuaiYongGameSDK.pay(productName,
                                     RechargePool.GetChongZhiInfo(index).rechargeType.ToString() + 1000,
                                     productName,
                                     price,
                                     AccountControl.GetInstance().currentServerId.ToString(),
                                     userId,
                                     GameManager.GetInstance().GetPlayer().id.ToString(),
                                     GameManager.GetInstance().GetPlayer().name,
                                     GameManager.GetInstance().GetPlayer().level.ToString(),
                                     GameManager.GetInstance().GetPlayer().Diamond.ToString(),
                                     GameManager.GetInstance().GetPlayer().vipLevel.ToString(),
                                     partyName,
                                     serverName,
                                     extInfo);

        }
        else if (AccountControl.Channel == ChannelType.Android_YouLong)
        {
            GameManager.IsChongZhi = true;

            string serverName = string.Empty;
            ServerInfo serverInfo = AccountControl.GetInstance().GetServerInfo(AccountControl.GetInstance().currentServerId);
            if (serverInfo != null)
            {
                serverName = serverInfo.Logicname;
            }

            // The money is sent as its own text, e.g. "6", together with the index and limitBuyId;
            // no extInfo is passed.
            YouLongGameSDK.StartPay(AccountControl.GetInstance().currentServerId.ToString(), GameManager.GetInstance().GetPlayer().name,
                RechargePool.GetChongZhiInfo(index).money.ToString(), productName, index, limitBuyId);
        }
        else if (AccountControl.Channel == ChannelType.Android_Vivo)
        {
            GameManager.IsChongZhi = true;

            // The order request runs as a coroutine on GameManager; SendPurchasedUrl is passed as
            // it stands now, so it stays empty unless SetUrl has filled it earlier.
            GameManager.GetInstance().StartCoroutine(VivoPay(index, limitBuyId,chongZhiController.SendPurchasedUrl));
        }
        else if (AccountControl.Channel == ChannelType.Android_Tencent)
        {
            GameManager.IsChongZhi = true;

            // The byte cast leaves indices up to 255 unchanged, e.g. 100 stays 100; TencentConfig
            // keeps the value after this method returns.
            TencentConfig.rechargeIndex = (byte)index;

            int rechargeDiamond = RechargePool.GetChongZhiInfo(index).diamond;
            // Entry 6 always asks for 250 diamonds whatever the table says; other entries use the
            // table's diamond value.
            if (index == 6)
            {
                rechargeDiamond = 250;
            }
            TencentSdk.pay(rechargeDiamond);
        }
        else if (AccountControl.Channel == ChannelType.Android_IappPay
             || AccountControl.Channel == ChannelType.Android_Xmwan
             || AccountControl.Channel == ChannelType.Android_17huang
             || AccountControl.Channel == ChannelType.Android_Ptbus
             || AccountControl.Channel == ChannelType.Android_TTGame
              || AccountControl.Channel == ChannelType.Android_Media
              || AccountControl.Channel == ChannelType.Android_TieXue1
              || AccountControl.Channel == ChannelType.Android_TieXue2
              || AccountControl.Channel == ChannelType.Android_TieXue3
              || AccountControl.Channel == ChannelType.Android_TieXue4)
        {
            // IsChongZhi is not set here because IappPay sets it itself as soon as the coroutine
            // starts.
            GameManager.GetInstance().StartCoroutine(IappPay(index));
        }
        else if (AccountControl.Channel == ChannelType.Android_Mzw) // 魔指玩
        {
            GameManager.IsChongZhi = true;
            MzwSdk.pay(rmb, productDes, extInfo);
        }
        else if (AccountControl.Channel == ChannelType.Android_M4399)//4399
        {
            GameManager.IsChongZhi = true;
            // This channel gets its own underscore-separated string, e.g. "_1001_0" for player
            // 1001 and an entry with isYueKa 0; the server id is not included.
            string extString = "_" + player.id + "_" + isYueKa; 
            M4399GameSdk.pay(rmb, extString, productDes);
        }
        else if (AccountControl.Channel == ChannelType.Android_Kugou)//kugou
        {
            GameManager.IsChongZhi = true;
            KugouSdk.pay(rmb, serverId, extInfo);
        }
        else if (AccountControl.Channel == ChannelType.Android_Huawei)//huawei
        {
            GameManager.IsChongZhi = true;
            // The description chosen above is what gets passed as productId.
            string productId = productDes;
            HuaweiSdk.pay(rmb, productId, extInfo);
        }
        //啦啪
        else if (AccountControl.Channel == ChannelType.Android_LanGang)
        {
            GameManager.IsChongZhi = true;
           
            // String 515 is a template whose {A} placeholder is replaced by the entry's diamond
            // count, e.g. 300 diamonds turns "{A}" into "300".
            string lapaProductName = Config.ConfigString[515].Replace("{A}", RechargePool.GetChongZhiInfo(index).diamond.ToString());
            LanGangSDK.GetInstance().pay(rmb.ToString(), orderNumberExtenInfo, productName, index, RechargePool.GetChongZhiInfo(index).diamond.ToString(),lapaProductName, player.level.ToString());
        }
        else if (AccountControl.Channel == ChannelType.Android_DraviTra || AccountControl.Channel == ChannelType.Android_DraviTraFB)
        {
            GameManager.IsChongZhi = true;
            DraviTraPaySDK.StartPay(index, limitBuyId);
        }
        else if (AccountControl.Channel == ChannelType.Android_FenviTo)
        {
            GameManager.IsChongZhi = true;
            FenviToSDK.StartPay(rmb, productName, orderNumberExtenInfo, index, limitBuyId);
        }
        else if (AccountControl.Channel == ChannelType.Android_YunOS)
        { 
            GameManager.IsChongZhi = true;
            // The callback URL for this channel is a fixed literal instead of
            // Config.ChanelCallbackUrl.
            string callbackUrl = "http://madrnotify.gamehost.example/yunos/handleRecharge";
            YunOsSDK.StartPay(index, limitBuyId, productName, rmb.ToString(), callbackUrl);
        }
        else if (AccountControl.Channel == ChannelType.Android_PYW)
        {
            GameManager.IsChongZhi = true;
            PengYouWanGameSDK.StartPay(index, limitBuyId, productName, rmb, RechargePool.GetChongZhiInfo(index).rechargeType);
        }
        // A second, independent chain starts here and is evaluated whatever branch ran above.
        // Android_Sj is matched first; the next test goes by area type, not channel, so any other
        // channel whose area is Russian or Europe reaches that branch too, even if the first chain
        // already handled it.
        if (AccountControl.Channel == ChannelType.Android_Sj)
        {
            GameManager.IsChongZhi = true;
            // The Android_Sj purchase runs as a coroutine on BravoVel, started through GameManager
            // with the index and limitBuyId.
            GameManager.GetInstance().StartCoroutine(BravoVel.GetInstance().StartPurchaseGoolglePlay(index, limitBuyId));
        }
        else if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian || AccountControl.GetInstance().GetAreaType() == AreaType.Europe)
        {
            // When RussConfig.OpenRecharge is false, tip 19 is shown and IsChongZhi is left
            // unchanged.
            if(!RussConfig.OpenRecharge)
            {
                TipManager.GetInstance().ShowTip(19);
                return;
            }

            GameManager.IsChongZhi = true;
            RussPaySdk.StartPay(index, limitBuyId);
        }
        else if (AccountControl.Channel == ChannelType.Android_EFun)
        {
            // Android_EFun is reached only when the channel is not Android_Sj and the area is
            // neither Russian nor Europe.
            GameManager.IsChongZhi = true;
            Debug.LogError("index" + index);
            EFunGameSdk.StartPay(index, limitBuyId);
        }
    }

    /// <summary>
    /// Waits for StartPurchased to request an order id, then opens a payment page built from
    /// orderId and the entry's diamond count. StartPurchased clears orderId first, so a failed
    /// request leaves it empty and nothing is opened.
    /// </summary>
    public static IEnumerator StartPurchasedWP(int index, string goodsId)
    {
        yield return GameManager.GetInstance().StartCoroutine(chongZhiController.StartPurchased((byte)index, goodsId));
        if (!string.IsNullOrEmpty(chongZhiController.orderId))
        {
            string aliurl = "http://mwplogin.gamehost.example:10086/RechargeServer/rsyn/alipay/alipayapi.jsp?orderid=" + chongZhiController.orderId + "&diamond=" + RechargePool.GetChongZhiInfo(index).diamond;
            OpenXLiveController.GetInstance().PayItemByAliPay(aliurl);
        }
    }
    public void PayFor()
    {
    }
     /// <summary>
    /// 获取支付地址，并在包里存储起来
    /// </summary>
    public void ApplyPayIpAndPort()
    {
        // The answer arrives asynchronously through OnApplyPayIpAndPort, so
        // Config.ChanelCallbackUrl is still empty right after this call; SendPurchased and
        // SendPurchasedForRuss poll for it.
        ChongZhiAction.GetInstance().ApplyPayIpAndPort();
    }

    /// <summary>
    /// 充值时，获取充值地址响应
    /// </summary>
    /// <param name="url"></param>
    public void OnApplyPayIpAndPort(string url)
    {
        // Overwrites any earlier callback URL; an empty url keeps the Android_UC, Android_Oppo and
        // Android_360 branches of InitiatePurchase on the request-and-tip path.
        Config.ChanelCallbackUrl = url;
    }


    /// <summary>
    /// 请求充值数据
    /// </summary>
    public void ApplyChongZhiData()
    {
        // The response is handled by OnApplyChongZhiData.
        ChongZhiAction.GetInstance().ApplyChongZhiData();
    }

    /// <summary>
    /// 收到充值数据的响应
    /// </summary>
    /// <param name="list"></param>
    public void OnApplyChongZhiData(List<ChongZhiInfo> list)
    {
        // For each local entry, the first server entry with the same rechargeType supplies
        // extraDim and buyLimit. Local entries with no match keep their old values, server entries
        // with no local match are ignored, and the cost is local count times server count
        // comparisons.
        foreach (ChongZhiInfo info in chongZhiInfoList)
        {
            foreach (ChongZhiInfo d in list)
            {
                if (info.rechargeType == d.rechargeType)
                {
                    info.extraDim = d.extraDim;
                    info.buyLimit = d.buyLimit;
                    break;
                }
            }
        }

        //更新充值面板数据
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 自己备案测试
    /// </summary>
    /// <param name="index"></param>
    public static void BuyMoneySelf(byte index)
    {
        // Entries 6 and 100 go to BuyAllCardTest with the index; every other entry sends its money
        // as text, e.g. "6", to BuyMoneyTest.
        if (index == 6 || index == 100)
        {
            ChongZhiAction.GetInstance().BuyAllCardTest(index);
        }
        else
        {
            ChongZhiAction.GetInstance().BuyMoneyTest(RechargePool.GetChongZhiInfo(index).money.ToString());
        }
    }

    /// <summary>
    /// Builds a new list on each call, so callers can reorder it without touching chongZhiInfoList.
    /// Only entries with isDisplay 1 are kept; in review, entries flagged isYueKa are dropped,
    /// otherwise entries with rechargeType 7 are dropped. The parameterless Sort needs ChongZhiInfo
    /// to be comparable and throws InvalidOperationException if it is not.
    /// </summary>
    public List<ChongZhiInfo> GetChongZhiInfoList()
    {
        List<ChongZhiInfo> result = new List<ChongZhiInfo>();

        foreach (ChongZhiInfo info in chongZhiInfoList)
        {
            //WP8过审平台不显示月卡
            if (GameManager.isInReview)
            {
                if (!info.isYueKa && info.isDisplay == 1)
                {
                    result.Add(info);
                }
            }
            else
            {
                //超值月卡服务器不下发
                if (info.rechargeType != 7 && info.isDisplay == 1)
                {
                    result.Add(info);
                }
            }
        }

        //排序
        result.Sort();

        return result;
    }

    public void ApplyTencentChongZhi()
    {
        ChongZhiAction.GetInstance().ApplyTencentChongZhi();
    }

    public void ApplyTencentUserToken()
    {
        ChongZhiAction.GetInstance().ApplyTencentUserToken();
    }

    /// <summary>
    /// Requests a signed order from the recharge server with a GET built from VivoPayUrl, then
    /// passes the returned order number, access key, amount and signature to VivoGameSdk.pay along
    /// with the player's role data. A WaitInput overlay covers the request and is ended in both
    /// outcomes before any parsing.
    /// </summary>
    public static IEnumerator VivoPay(int index, string goodsId, string notifyurl)
    {
        LoadingControl.GetInstance().StartLoading(LoadModel.WaitInput, false);
        Player player = GameManager.GetInstance().GetPlayer();
        string price = RechargePool.GetChongZhiInfo(index).money.ToString();
        string orderNumber = string.Empty;
        string accessKey = string.Empty;
        string productName = string.Empty;
        string productDes = string.Empty;
        string signature = string.Empty;
        // blance is the diamond count followed by string 628; vip is "VIP" plus the level, e.g.
        // "VIP3".
        string blance = player.Diamond + Config.ConfigString[628];
        string vip = "VIP" + player.vipLevel;
        int level = player.level;
        string party = string.Empty;
        string roleId = player.id.ToString();
        string roleName = player.name;
        string serverName = string.Empty;
        int serId = AccountControl.GetInstance().currentServerId;
        GameManager.IsChongZhi = true;
        int isYueKa = 0;
        // Entries 6 and 100 set isYueKa and fill [A] in string 2540 with the price text; entry 8
        // gets only a name and leaves productDes empty; others are named by their diamond count
        // followed by string 628.
        if (index == 6)
        {
            isYueKa = 1;
            productName = Config.ConfigString[1621];
            productDes = Config.ConfigString[2540].Replace("[A]", price);
        }
        else if (index == 100)
        {
            isYueKa = 1;
            productName = Config.ConfigString[6710];
            productDes = Config.ConfigString[2540].Replace("[A]", price);
        }
        else if (index == 8)
        {
            productName = Config.ConfigString[3611];
        }
        else
        {
            productName = RechargePool.GetChongZhiInfo(index).diamond + Config.ConfigString[628];
            productDes = Config.ConfigString[2541];
        }
        
        GuildController guildController = player.GetHandler(HandlerType.Guild) as GuildController;
        if (guildController.MyGuild != null)
        {
            party = guildController.MyGuild.Name;
        }
        ServerInfo serverInfo = AccountControl.GetInstance().GetServerInfo(AccountControl.GetInstance().currentServerId);
        if (serverInfo != null)
        {
            serverName = serverInfo.Logicname;
        }
        //透传服务器id和玩家id
        string extInfo = serId + "," + player.id + "," + isYueKa;

        // Placeholders are replaced as raw text, e.g. index 2 and extInfo "3,1001,0" give
        // tradeId=2&extInfo=3,1001,0; the remaining parameters are appended after the template.
        string url = VivoPayUrl.Replace("{tradeId}", index.ToString());
        url = url.Replace("{extInfo}", extInfo);
        url = url
            + "&logic_id=" + AccountControl.GetInstance().currentServerId
            + "&player_id=" + GameManager.GetInstance().GetPlayer().id
            + "&channel=" + AccountControl.GetCustomChannel()
            + "&account_id=" + player.Account
            + "&recharge_type=" + (int)RechargePool.GetChongZhiInfo(index).rechargeType
            + "&is_month_card=" + isYueKa
            + "&goods_id=" + goodsId
            + "&diamond=" + (int)RechargePool.GetChongZhiInfo(index).diamond
            + "&real_money=" + RechargePool.GetChongZhiInfo(index).money
            + "&platform=" + Config.GetPlatform().ToString()
            + "&idfa=" + GameManager.GetDeviceID();
        // The WWW request starts when it is constructed; yield return suspends the coroutine until
        // it completes.
        WWW VivoPayWWW = new WWW(url);
        Debug.Log(VivoPayWWW.url);
        yield return VivoPayWWW;
        Debug.Log("VivoPay : " + VivoPayWWW.text);

        // Any non-null, non-empty error counts as failure: tip 20054 is shown and no payment
        // starts.
        if (VivoPayWWW.error != null && !VivoPayWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(LoadModel.WaitInput);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            LoadingControl.GetInstance().EndLoading(LoadModel.WaitInput);
            string jsonstr = VivoPayWWW.text;
            JsonData json = JsonMapper.ToObject(jsonstr);
            // respCode must be the string "200"; the explicit string casts throw if a field is not
            // a string, and by then the overlay has already ended.
            string respCode = (string)json["respCode"];
            if (respCode.Equals("200"))
            {
                orderNumber = (string)json["orderNumber"];
                accessKey = (string)json["accessKey"];
                // price is replaced by the server's orderAmount and must parse as an integer, e.g.
                // "600"; text such as "6.00" makes int.Parse throw.
                price = (string)json["orderAmount"];
                signature = (string)json["signature"];
                Debug.Log("----------------------------" + orderNumber + accessKey + price + signature + "----------------------------");
                VivoGameSdk.pay(orderNumber, accessKey, productName, productDes, int.Parse(price), blance, vip, level, party, roleId, roleName, serverName, signature, notifyurl);
            }
            else
            {
                TipManager.GetInstance().ShowFloatTip(Config.ConfigString[2539]);
            }

        }

    }

    /// <summary>
    /// Prepares the same player and product data as VivoPay, but posts a JSON order description as
    /// form field data to IappPayUrl and passes the returned transid to ApaySdk.pay. Here entry 6's
    /// name also has string 628 appended.
    /// </summary>
    public static IEnumerator IappPay(int index)
    {
        LoadingControl.GetInstance().StartLoading(LoadModel.WaitInput, false);
        Player player = GameManager.GetInstance().GetPlayer();
        string price = RechargePool.GetChongZhiInfo(index).money.ToString();
        string orderNumber = string.Empty;
        string accessKey = string.Empty;
        string productName = string.Empty;
        string productDes = string.Empty;
        string blance = player.Diamond + Config.ConfigString[628];
        string vip = "VIP" + player.vipLevel;
        int level = player.level;
        string party = string.Empty;
        string roleId = player.id.ToString();
        string roleName = player.name;
        string serverName = string.Empty;
        int serId = AccountControl.GetInstance().currentServerId;
        GameManager.IsChongZhi = true;
        int isYueKa = 0;
        if (index == 6)
        {
            isYueKa = 1;
            productName = Config.ConfigString[1621] + Config.ConfigString[628];
            productDes = Config.ConfigString[2540].Replace("[A]", price);
        }
        else if (index == 100)
        {
            isYueKa = 1;
            productName = Config.ConfigString[6710];
            productDes = Config.ConfigString[2540].Replace("[A]", price);
        }
        else if (index == 8)
        {
            productName = Config.ConfigString[3611];
        }
        else
        {
            productName = RechargePool.GetChongZhiInfo(index).diamond + Config.ConfigString[628];
            productDes = Config.ConfigString[2541];
        }

        GuildController guildController = player.GetHandler(HandlerType.Guild) as GuildController;
        if (guildController.MyGuild != null)
        {
            party = guildController.MyGuild.Name;
        }
        ServerInfo serverInfo = AccountControl.GetInstance().GetServerInfo(AccountControl.GetInstance().currentServerId);

        if (serverInfo != null)
        {
            serverName = serverInfo.Logicname;
        }
        //透传服务器id和玩家id
        string extInfo = serId + "," + player.id + "," + isYueKa;

        WWWForm loginForm = new WWWForm();
        // cporderid is the current local time in the device culture's default format plus a fixed
        // suffix.
        string cporderid = System.DateTime.Now.ToString() + "aly.valsanex";
        JsonData requestJson = new JsonData();
        requestJson["appid"] = "YOUR_IAPPPAY_APP_ID";
        requestJson["waresid"] = 1;
        requestJson["waresname"] = productName;
        requestJson["cporderid"] = cporderid;
        // price is the money as text, e.g. "6", not hundredths; it is later read with int.Parse,
        // so a fractional money value such as 6.5 makes that parse throw.
        requestJson["price"] = price;
        requestJson["currency"] = "RMB";
        requestJson["appuserid"] = roleId;
        requestJson["cpprivateinfo"] = extInfo;
        string requestJsonString = requestJson.ToJson();

        Debug.Log("data+++" + requestJsonString);
        loginForm.AddField("data", requestJsonString);
        WWW IappPayWWW;
        // Passing a WWWForm makes this a POST carrying the data field.
        IappPayWWW = new WWW(IappPayUrl, loginForm);
        Debug.Log(IappPayWWW.url);
        yield return IappPayWWW;
        Debug.Log("IappPay : " + IappPayWWW.text);

        if (IappPayWWW.error != null && !IappPayWWW.error.Equals(string.Empty))
        {
            LoadingControl.GetInstance().EndLoading(LoadModel.WaitInput);
            TipManager.GetInstance().ShowTip(20054);
        }
        else
        {
            LoadingControl.GetInstance().EndLoading(LoadModel.WaitInput);
            // The body is URL-unescaped as UTF-8 before JSON parsing, and code must be the string
            // "200".
            string jsonstr = WWW.UnEscapeURL(IappPayWWW.text, Encoding.UTF8);
            Debug.Log("IappPay : " + jsonstr);

            JsonData json = JsonMapper.ToObject(jsonstr);
            string respCode = (string)json["code"];
            if (respCode.Equals("200"))
            {
                orderNumber = (string)json["transid"];
                // transid is also stored in chongZhiController.orderId so it is still available
                // after the coroutine ends.
                chongZhiController.orderId = orderNumber;
                ApaySdk.pay(int.Parse(price), extInfo, orderNumber);
            }
            else
            {
                TipManager.GetInstance().ShowFloatTip(Config.ConfigString[2539]);
            }

        }

    }

    public IEnumerator GetWP8URLBack(byte index, string limitBuyId)
    {
        yield break;
    }

    public IEnumerator WP8StartPurchased(byte index, string goodsId, string orderIdurl)
    {
        yield break;
    }

    /// <summary>
    /// Posts a purchase result form to Config.ChanelCallbackUrl. If that URL is unknown it is
    /// requested, then polled every 0.1 s for at most 100 rounds, about 10 s; the post then goes to
    /// whatever the URL holds at that point. Only a body of exactly "1" is logged as success, and
    /// no other action depends on the answer.
    /// </summary>
    public IEnumerator SendPurchased(WWWForm form)
    {
        if (string.IsNullOrEmpty(Config.ChanelCallbackUrl))
        {
            chongZhiController.ApplyPayIpAndPort();
        }

        int count = 0;
        while (string.IsNullOrEmpty(Config.ChanelCallbackUrl) && count < 100)
        {
            count++;
            yield return new WaitForSeconds(0.1f);
        }

        string url = Config.ChanelCallbackUrl;
            WWW tWWW = new WWW(url, form);
            yield return tWWW;
            Debug.Log("tWWW : " + tWWW.text);

            if (tWWW.error != null && !tWWW.error.Equals(string.Empty))
            {
                Debug.Log(tWWW.error);
            }
            else
            {
                string strcode=tWWW.text;
                if (!string.IsNullOrEmpty(strcode) && strcode.Equals("1"))
                {
                    Debug.Log("Send Purchased Success!");
                }
            }
    }
    
    /// <summary>
    /// Reads pay_url and billing_url from getConfig for this channel's number. When billing_url is
    /// set, the WaitInput overlay is ended and the coroutine waits for DraviTraStartPurchased with
    /// that URL; a network error only ends the overlay, and an empty billing_url ends nothing here.
    /// </summary>
    public IEnumerator GetURLBack(byte index, string limitBuyId)
    {
        string urll = Config.LoginServerURL  + "getConfig?channel=" + (int)AccountControl.Channel;
        WWW tWWW = new WWW(urll);
        yield return tWWW;
        Debug.Log("tWWW : " + tWWW.text);

        if (tWWW.error != null && !tWWW.error.Equals(string.Empty))
        {
            Debug.Log("tWWW tWWW Error = " + tWWW.error);
            LoadingControl.GetInstance().EndLoading(LoadModel.WaitInput);
        }
        else
        {
            JsonData json = JsonMapper.ToObject(tWWW.text);
            googlePayUrl = (string)json["pay_url"];
            billing_url = (string)json["billing_url"];
            Debug.Log("GetURLBack  +googlePayUrl " + googlePayUrl);
            Debug.Log("GetURLBack  +billing_url " + billing_url);

            if (!string.IsNullOrEmpty(billing_url))
            {
                LoadingControl.GetInstance().EndLoading(LoadModel.WaitInput);

                yield return GameManager.GetInstance().StartCoroutine(chongZhiController.DraviTraStartPurchased(index, limitBuyId, billing_url));
            }
        }
    }

    /// <summary>
    /// Posts a DraviTra purchase result to googlePayUrl, fetching it from getConfig first when it
    /// is empty. Any answer other than a network error leads to toCurConsume(id); only "1" also
    /// reports the purchase through submitExtendData and getFBPayPurchase. The amount comes from
    /// indexid, so DraviTraStartPurchased must have run for this same purchase.
    /// </summary>
    public IEnumerator SendDraviTraPurchased(WWWForm form,string id)
    {
        if (string.IsNullOrEmpty(googlePayUrl))
        {
            string urll = Config.LoginServerURL + "getConfig?channel=" + (int)AccountControl.Channel;
            WWW tWWW = new WWW(urll);
            yield return tWWW;

            if (tWWW.error != null && !tWWW.error.Equals(string.Empty))
            {
                Debug.Log("tWWW  Error = " + tWWW.error);
                LoadingControl.GetInstance().EndLoading(LoadModel.WaitInput);
                LoadingControl.GetInstance().EndLoading(LoadModel.APICall);
            }
            else
            {
                JsonData json = JsonMapper.ToObject(tWWW.text);
                googlePayUrl = (string)json["pay_url"];

                Debug.Log(" getPurchasedUrl= " + googlePayUrl);
            }
        }

        if (!string.IsNullOrEmpty(googlePayUrl))
        {
            WWW tWWW = new WWW(googlePayUrl, form);
            yield return tWWW;
            Debug.Log("   SendDraviTraPurchased   tWWW : " + tWWW.text);
            if (tWWW.error != null && !tWWW.error.Equals(string.Empty))
            {
                Debug.Log(tWWW.error);
            }
            else
            {
                string strcode = tWWW.text;
                // curmoney is money in hundredths, e.g. 5 gives 500, passed as an int; curintmoney
                // is the money itself, sent as its text.
                float curmoney = RechargePool.GetChongZhiInfo(indexid).money * 100;
                float curintmoney = RechargePool.GetChongZhiInfo(indexid).money;
                if (!string.IsNullOrEmpty(strcode) && strcode.Equals("1"))
                {
                    DraviTraGameSDK.submitExtendData("buy",player.level,0, player.vipLevel, 0, 0, (int)curmoney, 0);
                    DraviTraGameSDK.getFBPayPurchase(curintmoney.ToString(), id);
                    DraviTraPaySDK.toCurConsume(id);
                   Debug.Log("Send Purchased Success!Reame curConsume id");
                }
                else
                {
                    DraviTraPaySDK.toCurConsume(id);
                    Debug.Log("Send Purchased failure!Reame curConsume id");
                }
            }
        }
    }

    /// <summary>
    /// Stores index in indexid for SendDraviTraPurchased, then requests an order id. orderIdurl
    /// only decides whether a request is made; the URL itself starts from the billing_url field,
    /// which GetURLBack passes in as the same value. An empty response body shows tip 65024 and
    /// ends both overlays, while a network error is only logged.
    /// </summary>
    public IEnumerator DraviTraStartPurchased(byte index, string goodsId, string orderIdurl)
    {
        indexid=index;
        DraviTraOrderid = string.Empty;
        byte isYueKa = 0;
        if (index == 6 || index == 100)
        {
            isYueKa = 1;
        }

        if (string.IsNullOrEmpty(orderIdurl))
        {
            Debug.Log("orderIdurl >>>>>>>>>"+orderIdurl);
        }
        else
        {
            int recharge_type = RechargePool.GetChongZhiInfo(index).rechargeType;

            DraviTraUurl = billing_url
                      + "?logic_id=" + AccountControl.GetInstance().currentServerId
                      + "&player_id=" + GameManager.GetInstance().GetPlayer().id
                      + "&channel_id=" + AccountControl.GetCustomChannel()
                      + "&account_id=" + AccountControl.udid
                      + "&recharge_type=" + recharge_type
                      + "&is_month_card=" + isYueKa
                      + "&goods_id=" + goodsId
                      + "&diamond=" + RechargePool.GetChongZhiInfo(index).diamond
                      + "&real_money=" + RechargePool.GetChongZhiInfo(index).money
                      + "&idfa=" + GameManager.GetDeviceID()
                      + "&platform=" + GameManager.GetPlatformId();
            Debug.Log("orderIdurl <<<<<<"+ orderIdurl);
            Debug.Log("DraviTraUurl =>>>>>> " + DraviTraUurl);
            WWW tWWW = new WWW(DraviTraUurl);
            yield return tWWW;
            Debug.Log("DraviTraStartPurchased tWWW text >>>>>>> " + tWWW.text);
            Debug.Log("DraviTraStartPurchased tWWW url  >>>>>>>" + tWWW.url);
            if (tWWW.error != null && !tWWW.error.Equals(string.Empty))
            {
                Debug.Log("DraviTraUurl tWWW Error = " + tWWW.error);
            }
            else
            {
                DraviTraOrderid = tWWW.text;
                Debug.Log("DraviTraOrderid >>>>>>"+tWWW.text);
                Debug.Log("DraviTraOrderid >>>>>>DraviTraOrderid" + DraviTraOrderid);
                if (string.IsNullOrEmpty(DraviTraOrderid))
                {
                    TipManager.GetInstance().ShowTip(65024);
                    LoadingControl.GetInstance().EndLoading(LoadModel.WaitInput);
                    LoadingControl.GetInstance().EndLoading(LoadModel.APICall);
                }
            }
        }
    }

    // 向服务器远程申请订单号
    public IEnumerator StartPurchased(byte index, string goodsId)
    {
        // orderId is cleared first so a failed request leaves it empty, which callers such as
        // StartPurchasedWP test. GetOrderIdUrl is fetched from BillingNo.jsp once and reused by
        // every later call.
        orderId = string.Empty;
        byte isYueKa = 0;
        if (index == 6 || index == 100)
        {
            isYueKa = 1;
        }

        if (string.IsNullOrEmpty(GetOrderIdUrl))
        {
            WWW getWWW = new WWW(Config.LoginServerURL + "User/BillingNo.jsp");

            yield return getWWW;
            if (getWWW.error != null && !getWWW.error.Equals(string.Empty))
            {
                Debug.Log(getWWW.error);
            }
            else
            {
                GetOrderIdUrl = getWWW.text;
                Debug.Log("GetOrderIdUrl = " + getWWW.text);
            }
        }

        // Without an order URL, tip 65024 is shown, the GetOrderId and APICall overlays end, and
        // no order is requested.
        if (string.IsNullOrEmpty(GetOrderIdUrl))
        {
            TipManager.GetInstance().ShowTip(65024);
            LoadingControl.GetInstance().EndLoading(LoadModel.GetOrderId);
            LoadingControl.GetInstance().EndLoading(LoadModel.APICall);
        }
        else
        {
            // The WPFULL query adds rmb and a random value from 1 to 9999, because Random.Range
            // with int arguments excludes its upper bound; other channels send the shorter query.
            if (AccountControl.Channel == ChannelType.WPFULL)
            {
                int i = Random.Range(1,10000);
                cururl = GetOrderIdUrl
                         + "?logicId=" + AccountControl.GetInstance().currentServerId
                         + "&pid=" + GameManager.GetInstance().GetPlayer().id
                         + "&channel=" + AccountControl.GetCustomChannel()
                         + "&moneyType=" + index
                         + "&month_card=" + isYueKa
                         + "&goodsId=" + goodsId
                         + "&rmb=" + RechargePool.GetChongZhiInfo(index).money
                         + "&random=" + i;
            }
            else
            {
                cururl = GetOrderIdUrl
                    + "?logicId=" + AccountControl.GetInstance().currentServerId
                    + "&pid=" + GameManager.GetInstance().GetPlayer().id
                    + "&channel=" + AccountControl.GetCustomChannel()
                    + "&moneyType=" + index
                    + "&month_card=" + isYueKa
                    + "&goodsId=" + goodsId;
            }
            Debug.Log("GetOrderIdUrl = " + cururl);
            WWW tWWW = new WWW(cururl);
            yield return tWWW;
            // A network error is only logged, leaving orderId empty and the overlays running; an
            // empty body shows tip 65024 and ends them.
            if (tWWW.error != null && !tWWW.error.Equals(string.Empty))
            {
                Debug.Log("GetOrderIdUrl tWWW Error = " + tWWW.error);
            }
            else
            {
                Debug.Log("tWWW : " + tWWW.text);
                orderId = tWWW.text;
                if (string.IsNullOrEmpty(orderId))
                {
                    TipManager.GetInstance().ShowTip(65024);
                    LoadingControl.GetInstance().EndLoading(LoadModel.GetOrderId);
                    LoadingControl.GetInstance().EndLoading(LoadModel.APICall);
                }
            }
        }
    }

     /// <summary>
     /// Fetches getConfig only when either cached URL is empty, so one successful SetUrl serves
     /// later purchases. Android_FenviTo and Android_YunOS use their own host, App_Store uses
     /// another, and the rest use Config.LoginServerURL. On success the WaitInput overlay started
     /// here is left for the calling flow to end.
     /// </summary>
     public IEnumerator GetPurchasedUrl()
     {
        if (string.IsNullOrEmpty(getPurchasedUrl) || string.IsNullOrEmpty(SendPurchasedUrl))
        {
            LoadingControl.GetInstance().StartLoading(LoadModel.WaitInput, false);
            
            string urll = Config.LoginServerURL + "getConfig?channel=" + (int)AccountControl.Channel;
            if (AccountControl.Channel == ChannelType.Android_FenviTo || AccountControl.Channel == ChannelType.Android_YunOS)//墨游
            {
                urll = "http://203.0.113.20:10005/getConfig?channel=" + (int)AccountControl.Channel;
            }
            if (AccountControl.Channel == ChannelType.App_Store)
            {
                urll = "http://mioslogin.gamehost.example:10002/getConfig?channel=" + (int)AccountControl.Channel;
            }
            Debug.LogError("get indent url:" + urll);
            WWW tWWW = new WWW(urll);

            yield return tWWW;
            // On a network error both overlays end and the URL fields keep their old values, which
            // callers check next.
            if (tWWW.error != null && !tWWW.error.Equals(string.Empty))
            {
                Debug.Log("tWWW  Error = " + tWWW.error);
                LoadingControl.GetInstance().EndLoading(LoadModel.WaitInput);
                LoadingControl.GetInstance().EndLoading(LoadModel.APICall);
            }
            else
            {
                SetUrl(tWWW.text);
            }
        }
     }
     
     /// <summary>
     /// billing_url goes to getPurchasedUrl and pay_url to SendPurchasedUrl. Any exception from
     /// parsing or casting is logged and swallowed; a field assigned before the failure keeps its
     /// new value, so a bad pay_url can leave only getPurchasedUrl updated.
     /// </summary>
     public void SetUrl(string str)
     {
         try
         {
             JsonData json = JsonMapper.ToObject(str);
             getPurchasedUrl = (string)json["billing_url"];
             SendPurchasedUrl = (string)json["pay_url"];
         }
         catch (System.Exception e)
         {
             Debug.Log(e.ToString());
         }
         Debug.Log(" getPurchasedUrl= " + getPurchasedUrl + "  payurl= " + SendPurchasedUrl);
     }

    public IEnumerator GetPurchasedUrlAndOrder(byte index, string limitBuyId)
    {
        orderId = string.Empty;
        // orderId is cleared above so that, if the URL fetch fails, no stale order id remains for
        // later steps.
        yield return GameManager.GetInstance().StartCoroutine(GetPurchasedUrl());
        if (!string.IsNullOrEmpty(getPurchasedUrl))
        {
            yield return GameManager.GetInstance().StartCoroutine(chongZhiController.StartPurchased_New(index, limitBuyId, getPurchasedUrl));
        }
        else
        {
            TipManager.GetInstance().ShowTip(65024);
            LoadingControl.GetInstance().EndLoading(LoadModel.WaitInput);
            LoadingControl.GetInstance().EndLoading(LoadModel.APICall);
        }
    }

    /// <summary>
    /// Requests an order id with a GET built on PurchasedUrl, passing server, player, channel,
    /// udid, recharge type, the isYueKa flag, goodsId, diamonds, money, device id and platform. The
    /// response body becomes orderId, and an empty body shows tip 65024. The WaitInput overlay is
    /// ended again at the end of every path, including network errors.
    /// </summary>
    public IEnumerator StartPurchased_New(byte index, string goodsId, string PurchasedUrl)
    {
        byte isYueKa = 0;
        if (index == 6 || index == 100)
        {
            isYueKa = 1;
        }
        if (string.IsNullOrEmpty(PurchasedUrl))
        {
            Debug.Log("PurchasedUrl =" +PurchasedUrl);
            LoadingControl.GetInstance().EndLoading(LoadModel.WaitInput);
            LoadingControl.GetInstance().EndLoading(LoadModel.APICall);
        }
        else
        {
                int recharge_type=RechargePool.GetChongZhiInfo(index).rechargeType;
                string tmp_Url= PurchasedUrl
                               + "?logic_id=" + AccountControl.GetInstance().currentServerId
                               + "&player_id=" + GameManager.GetInstance().GetPlayer().id
                               + "&channel_id=" + AccountControl.GetCustomChannel()
                               + "&account_id=" + AccountControl.udid
                               + "&recharge_type=" + recharge_type 
                               + "&is_month_card=" + isYueKa
                               + "&goods_id=" + goodsId
                               + "&diamond=" + RechargePool.GetChongZhiInfo(index).diamond
                               + "&real_money=" + RechargePool.GetChongZhiInfo(index).money
                               + "&idfa=" + GameManager.GetDeviceID()
                               + "&platform=" + GameManager.GetPlatformId();
                Debug.Log("tmp_Url  " + tmp_Url);
                WWW tWWW = new WWW(tmp_Url);

                yield return tWWW;
                Debug.Log("StartPurchased " + tWWW.text);
                if (tWWW.error != null && !tWWW.error.Equals(string.Empty))
                {
                    Debug.Log(" tWWW Error = " + tWWW.error);
                }
                else
                {
                    orderId = tWWW.text;
                    Debug.Log("oriderID=" + orderId);
                    if (string.IsNullOrEmpty(orderId))
                    {
                        TipManager.GetInstance().ShowTip(65024);
                        LoadingControl.GetInstance().EndLoading(LoadModel.WaitInput);
                        LoadingControl.GetInstance().EndLoading(LoadModel.APICall);
                    }
                }
            }

            LoadingControl.GetInstance().EndLoading(LoadModel.WaitInput);
        }

    /// <summary>
    /// Posts the final purchase form to SendPurchasedUrl, loading it through GetPurchasedUrl when
    /// missing. Answer "1" removes orderId from OrderCache, reports PurchasePrice in USD and clears
    /// it; "0" only removes the order; any other answer or a network error leaves it cached.
    /// orderId is read when the answer arrives, so it must still hold this purchase's id.
    /// </summary>
    public IEnumerator EndPurchased_New(WWWForm form)
    {
        LoadingControl.GetInstance().StartLoading(LoadModel.WaitInput, false);

        if (string.IsNullOrEmpty(SendPurchasedUrl))
        {
            yield return GameManager.GetInstance().StartCoroutine(chongZhiController.GetPurchasedUrl());
        }
        if (string.IsNullOrEmpty(SendPurchasedUrl))
        {
            TipManager.GetInstance().ShowTip(65024);
            LoadingControl.GetInstance().EndLoading(LoadModel.WaitInput);
            LoadingControl.GetInstance().EndLoading(LoadModel.APICall);
        }
        else
        {
            WWW tWWW = new WWW(SendPurchasedUrl, form);
            yield return tWWW;
            Debug.Log("tWWW : " + tWWW.text);

            if (tWWW.error != null && !tWWW.error.Equals(string.Empty))
            {
                Debug.Log(tWWW.error);
            }
            else
            {
                string strcode = tWWW.text;
                if (!string.IsNullOrEmpty(strcode) && strcode.Equals("1"))
                {
                    Debug.Log("Send Purchased Success!");
                    OrderCache.GetInstance().RemoveOrderId(orderId);
                    AppFlyerSdk.Pay("USD", PurchasePrice);
                    PurchasePrice = string.Empty;
                }
                else if (!string.IsNullOrEmpty(strcode) && strcode.Equals("0"))
                {
                    OrderCache.GetInstance().RemoveOrderId(orderId);
                }
            }

            LoadingControl.GetInstance().EndLoading(LoadModel.WaitInput);
            LoadingControl.GetInstance().EndLoading(LoadModel.APICall);
        }
    }


    /// <summary>
    /// Same flow as EndPurchased_New, but "1" reports RussPayCallMessage.PurchasePrice and both "1"
    /// and "0" call RussPaySdk.Consume(productId); OrderCache is not touched. After the post only
    /// WaitInput is ended, while the missing-URL path also ends APICall.
    /// </summary>
    public IEnumerator EndPurchased_Russ(WWWForm form, string productId)
    {
        LoadingControl.GetInstance().StartLoading(LoadModel.WaitInput, false);

        if (string.IsNullOrEmpty(SendPurchasedUrl))
        {
            yield return GameManager.GetInstance().StartCoroutine(chongZhiController.GetPurchasedUrl());
        }
        if (string.IsNullOrEmpty(SendPurchasedUrl))
        {
            TipManager.GetInstance().ShowTip(65024);
            LoadingControl.GetInstance().EndLoading(LoadModel.WaitInput);
            LoadingControl.GetInstance().EndLoading(LoadModel.APICall);
        }
        else
        {
            Debug.Log(SendPurchasedUrl);
            WWW tWWW = new WWW(SendPurchasedUrl, form);
            yield return tWWW;
            Debug.Log("tWWW : " + tWWW.text);

            if (tWWW.error != null && !tWWW.error.Equals(string.Empty))
            {
                Debug.Log(tWWW.error);
            }
            else
            {
                string strCode = tWWW.text;
                if (!string.IsNullOrEmpty(strCode) && strCode.Equals("1"))
                {
                    Debug.Log("Send Purchased Success!");
                    AppFlyerSdk.Pay("USD", RussPayCallMessage.PurchasePrice);
                    RussPayCallMessage.PurchasePrice = string.Empty;
                    RussPaySdk.Consume(productId);
                }
                else if (!string.IsNullOrEmpty(strCode) && strCode.Equals("0"))
                {
                    RussPaySdk.Consume(productId);
                }
            }

            LoadingControl.GetInstance().EndLoading(LoadModel.WaitInput);
        }
    }

    /// <summary>
    /// Waits up to about 10 s for the callback URL, then up to about 10 s more for
    /// RussPayCallMessage.PurchasePrice, checking every 0.1 s; a price that arrives after 2.3 s
    /// ends the second wait after about 23 rounds.
    /// </summary>
    public IEnumerator SendPurchasedForRuss(WWWForm form)
    {
        if (string.IsNullOrEmpty(Config.ChanelCallbackUrl))
        {
            chongZhiController.ApplyPayIpAndPort();
        }

        int count = 0;
        while (string.IsNullOrEmpty(Config.ChanelCallbackUrl) && count < 100)
        {
            count++;
            yield return new WaitForSeconds(0.1f);
        }

        int countdown = 0;
        while (string.IsNullOrEmpty(RussPayCallMessage.PurchasePrice) && countdown < 100)
        {
            countdown++;
            yield return new WaitForSeconds(0.1f);
        }
        // The price is added as real_money with whatever it holds after the wait, empty if it
        // never arrived.
        form.AddField("real_money", RussPayCallMessage.PurchasePrice);

        string url = Config.ChanelCallbackUrl;
        WWW tWWW = new WWW(url, form);
        yield return tWWW;
        Debug.Log("tWWW : " + tWWW.text);

        if (tWWW.error != null && !tWWW.error.Equals(string.Empty))
        {
            Debug.Log(tWWW.error);
        }
        else
        {
            string str = tWWW.text;
            if (!string.IsNullOrEmpty(str) && str.Equals("1"))
            {
                Debug.Log("Send Purchased Success!");
            }
        }
    }
}
