/// <summary>
/// Decodes server messages for a set of message IDs and applies them to the local player, currency,
/// backpack and UI, and also builds two outgoing requests. ProcessMessage is the entry point: it
/// switches on the message ID and hands the ByteBuffer to a handler that reads fields in the exact
/// order the server wrote them. Handlers reach shared state through singletons such as GameManager,
/// PanelManager and TipManager, and through player handler objects fetched by HandlerType.
/// OnApplyClientKey stores the key in AccountControl.key, and Reconnection later builds its
/// reconnect key from that value. A single shared instance is reached through GetInstance.
/// </summary>
public class CodeAction : IAction
{
    /// <summary>
    /// Message ID constants. ProcessMessage matches on some of them, plus the literal IDs 251 and
    /// 254.
    /// </summary>
    public const ushort errorFight = 443;
    public const ushort errorHeaderCmd = 444;
    public const ushort costCurrencyCmd = 445;
    public const ushort TakeGoodsCmd = 446;
    public const ushort DropGoodsCmd = 447;
    public const ushort ReConnectKeyCmd = 448;
    public const ushort TILI_RETIME = 449;
    public const ushort SERVER_TIME = 450;
    public const ushort ON_SERVER_TIME = 451;
    // 心法经验增加
    public const ushort xinfaAddExpAndLevelCmd = 456;
    public const ushort CapLevelUPdateCode = 256;

    /// <summary>
    /// Created on the first GetInstance call. The private constructor keeps other code from making
    /// more instances.
    /// </summary>
    static CodeAction instance;

    CodeAction()
    { }

    public static CodeAction GetInstance()
    {
        if(instance == null)
            instance = new CodeAction();
        return instance;
    }

    /// <summary>
    /// Each case consumes its own fields from readBytes. An ID with no case reaches default and
    /// throws, and that includes SERVER_TIME, ON_SERVER_TIME, xinfaAddExpAndLevelCmd and
    /// CapLevelUPdateCode.
    /// </summary>
    public void ProcessMessage(ushort msgId, Util.ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case errorHeaderCmd:
                OnNetCode(readBytes);
                break;
            case costCurrencyCmd:
                OnCurrency(readBytes);
                break;
            case CodeAction.TILI_RETIME:
                OnApplyRecoverJingLi(readBytes);
                break;
            case ReConnectKeyCmd:
                OnApplyClientKey(readBytes);
                break;
            case 251:
                OnApplyPlayerCurrentLevel(readBytes);
                break;
            // ID 254 is accepted without reading the buffer, so it does not reach the throwing
            // default.
            case 254:
                break;
            case TakeGoodsCmd:
                this.OnAddItem(readBytes);
                break;
            case DropGoodsCmd:
                this.OnRemoveItem(readBytes);
                break;
            case errorFight:
                OnError(readBytes);
                break;
            default: throw new System.Exception("Not Find CodeAction Receive Function,ID = " + msgId);
        }
    }

    /// <summary>
    /// Reads one UInt16 code and passes it to CodeInfo's general code handler.
    /// </summary>
    public void OnNetCode(Util.ByteBuffer readBytes)
    {
        ushort netCode = 0;
        readBytes.ReadUInt16(out netCode);
        CodeInfo.OnNetCode(netCode);
    }

    /// <summary>
    /// Same layout as OnNetCode, but the code goes to CodeInfo's fight-specific handler.
    /// </summary>
    public void OnError(Util.ByteBuffer readBytes)
    {
        ushort netCode = 0;
        readBytes.ReadUInt16(out netCode);
        CodeInfo.OnNetCodeForFight(netCode);
    }

    /// <summary>
    /// Sends message 1109 with no body, then calls EndLoading(0) right after the send call returns.
    /// </summary>
    public void ApplyRecoverJingLi()
    {
        GameClientNet.NetMsg.SendMsg(1109, null, true);

        LoadingControl.GetInstance().EndLoading(0);
    }

    /// <summary>
    /// The payload is one Int32, the current value, which is passed straight to the currency
    /// handler. The player title is refreshed only when PlayerTitle.IsHave() reports an existing
    /// one.
    /// </summary>
    public void OnApplyRecoverJingLi(Util.ByteBuffer readBytes)
    {
        int currentJingLi = 0;
        readBytes.ReadInt32(out currentJingLi);

        CurrencyController handler = (CurrencyController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY);
        handler.OnApplyRecoverJingLi(currentJingLi);

        if (PlayerTitle.IsHave())
        {
            PlayerTitle.GetInstance().Refresh();
        }
    }

    public void OnApplyClientKey(Util.ByteBuffer readBytes)
    {
        // The key replaces AccountControl.key first; timers are restarted and cached messages
        // resent after it.
        readBytes.ReadStringByInt16(out AccountControl.key);
        TimeManager.GetInstance().ReStartAllTime();
        GameClientNet.NetMsg.ReSendCatchMsg();
    }

    /// <summary>
    /// The payload is an Int16 entry count followed by entries of (byte currency type, Int32 new
    /// total). A tip is queued only for increases, and then the stored amount is overwritten with
    /// the new total.
    /// </summary>
    public void OnCurrency(Util.ByteBuffer readBytes)
    {
        // These early returns happen before anything is read, so the buffer is left unconsumed.
        if (GameManager.GetInstance().GetPlayer() == null) return;
        CurrencyController handler = (CurrencyController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY);
        if (handler == null)
            return;

        short num = 0;
        readBytes.ReadInt16(out num); //消耗的数量
        // A count of zero or a negative count skips the loop but still refreshes the title panel.
        for (int i = 0; i < num; i++)
        {
            byte type = 0;
            int num2 = 0;
            readBytes.ReadByte(out type); //消耗的货币类型
            readBytes.ReadInt32(out num2); //消耗的数量

            // A fresh Currency is built for each entry, so every queued tip is its own object.
            Currency ce = new Currency();
            switch ((Currency.CURRENCY_TYPE)type)
            {
                // The gain is the new total minus the amount the player holds now. For example,
                // holding 100 with a new total of 150 queues the configured prefix plus "50". A
                // decrease or no change queues nothing.
                case Currency.CURRENCY_TYPE.SailorSoul:
                    int subSailor = GameManager.GetInstance().GetPlayer().SailorSoul;
                    if (num2 - subSailor > 0)
                    {                    
                        ce.type = (Currency.CURRENCY_TYPE)type;
                        ce.context = Config.ConfigString[2705] + (num2 - subSailor);
                        TipManager.GetInstance().GetCurrencyList().Add(ce);
                    }
                    break;
                case Currency.CURRENCY_TYPE.DIAMOND:
                    int subDiamond = GameManager.GetInstance().GetPlayer().Diamond;
                    if (num2 - subDiamond > 0)
                    {                    
                        ce.type = (Currency.CURRENCY_TYPE)type;
                        ce.context = Config.ConfigString[168] + (num2 - subDiamond);
                        TipManager.GetInstance().GetCurrencyList().Add(ce);
                    }
                    break;
                case Currency.CURRENCY_TYPE.GOLD:
                    int subGold = GameManager.GetInstance().GetPlayer().gold;
                    if (num2 - subGold > 0)
                    {
                        ce.type = (Currency.CURRENCY_TYPE)type;
                        ce.context = Config.ConfigString[169] + (num2 - subGold);
                        TipManager.GetInstance().GetCurrencyList().Add(ce);
                    }
                    break;
                case Currency.CURRENCY_TYPE.STEEL:
                    int subSteel = GameManager.GetInstance().GetPlayer().Iron;
                    if (num2 - subSteel > 0)
                    {
                        ce.type = (Currency.CURRENCY_TYPE)type;
                        ce.context = Config.ConfigString[170] + (num2 - subSteel);
                        TipManager.GetInstance().GetCurrencyList().Add(ce);
                    }
                    break;
                case Currency.CURRENCY_TYPE.OIL:
                    int subOil = GameManager.GetInstance().GetPlayer().Oil;
                    if (num2 - subOil > 0)
                    {
                        ce.type = (Currency.CURRENCY_TYPE)type;
                        ce.context = Config.ConfigString[171] + (num2 - subOil);
                        TipManager.GetInstance().GetCurrencyList().Add(ce);
                    }
                    break;
                case Currency.CURRENCY_TYPE.COLORMETAL:
                    int subColor = GameManager.GetInstance().GetPlayer().ColorMetal;
                    if (num2 - subColor > 0)
                    {
                        ce.type = (Currency.CURRENCY_TYPE)type;
                        ce.context = Config.ConfigString[172] + (num2 - subColor);
                        TipManager.GetInstance().GetCurrencyList().Add(ce);
                    }
                    break;
                case Currency.CURRENCY_TYPE.PRECISIONPART:
                    int subPart = GameManager.GetInstance().GetPlayer().PartsSpare;
                    if (num2 - subPart > 0)
                    {
                        ce.type = (Currency.CURRENCY_TYPE)type;
                        ce.context = Config.ConfigString[173] + (num2 - subPart);
                        TipManager.GetInstance().GetCurrencyList().Add(ce);
                    }
                    break;
                case Currency.CURRENCY_TYPE.EXP:
                    int subExp = GameManager.GetInstance().GetPlayer().exp;
                    if (num2 - subExp > 0)
                    {
                        ce.type = (Currency.CURRENCY_TYPE)type;
                        ce.context = Config.ConfigString[174] + (num2 - subExp);
                        TipManager.GetInstance().GetCurrencyList().Add(ce);
                    }
                    break;
                case Currency.CURRENCY_TYPE.PRESTIGE:
                    int subPrestige = GameManager.GetInstance().GetPlayer().prestige;
                    if (num2 - subPrestige > 0)
                    {
                        ce.type = (Currency.CURRENCY_TYPE)type;
                        ce.context = Config.ConfigString[175] + (num2 - subPrestige);
                        TipManager.GetInstance().GetCurrencyList().Add(ce);
                    }
                    break;
                // Score differs from the other cases: it inserts "+" between prefix and amount and
                // shows the tip at once instead of adding it to the currency list.
                case Currency.CURRENCY_TYPE.SCORE:
                    int subScore = GameManager.GetInstance().GetPlayer().Score;
                    if (num2 - subScore > 0)
                    {
                        ce.type = (Currency.CURRENCY_TYPE)type;
                        ce.context = Config.ConfigString[2681] + "+" + (num2 - subScore);
                        TipManager.GetInstance().ShowOperationResultTip(ce.context);
                    }
                    break;
                case Currency.CURRENCY_TYPE.PVP_POINT:
                    int subPvPmerit = GameManager.GetInstance().GetPlayer().pvpPoint;
                    if (num2 - subPvPmerit > 0)
                    {
                        ce.type = (Currency.CURRENCY_TYPE)type;
                        ce.context = Config.ConfigString[185] + (num2 - subPvPmerit);
                        TipManager.GetInstance().GetCurrencyList().Add(ce);
                    }
                    break;
                case Currency.CURRENCY_TYPE.GUILD_POINT:
                    int subGuildMerit = GameManager.GetInstance().GetPlayer().guildPoint;
                    if (num2 - subGuildMerit > 0)
                    {
                        ce.type = (Currency.CURRENCY_TYPE)type;
                        ce.context = Config.ConfigString[2504] + (num2 - subGuildMerit);
                        TipManager.GetInstance().GetCurrencyList().Add(ce);
                    }
                    break;
                case Currency.CURRENCY_TYPE.CAPTAIN_POINT:
                    int subCaptainMerit = GameManager.GetInstance().GetPlayer().captainPoint;
                    if (num2 - subCaptainMerit > 0)
                    {
                        ce.type = (Currency.CURRENCY_TYPE)type;
                        ce.context = Config.ConfigString[2505] + (num2 - subCaptainMerit);
                        TipManager.GetInstance().GetCurrencyList().Add(ce);
                    }
                    break;
                // FEAT and FRIENDPOINT take the current amount from the currency handler rather
                // than a player field. Their tip text is built from ce.ChineseName after the type
                // is set.
                case Currency.CURRENCY_TYPE.FEAT:
                    int subFeat = handler.GetCurrencyAmount(Currency.CURRENCY_TYPE.FEAT);
                    if (num2 - subFeat > 0)
                    {
                        ce.type = (Currency.CURRENCY_TYPE)type;
                        ce.context = ce.ChineseName + (num2 - subFeat);
                        TipManager.GetInstance().GetCurrencyList().Add(ce);
                    }
                    break;
                case Currency.CURRENCY_TYPE.FRIENDPOINT:
                    int subFriendPoint = handler.GetCurrencyAmount(Currency.CURRENCY_TYPE.FRIENDPOINT);
                    if(num2 - subFriendPoint > 0)
                    {
                         ce.type = (Currency.CURRENCY_TYPE)type;
                         ce.context = ce.ChineseName + (num2 - subFriendPoint);
                         TipManager.GetInstance().GetCurrencyList().Add(ce);
                    }
                    break;
            }


           // This runs after the switch, so the comparison above still sees the old amount. Types
           // with no case skip the tip but are still stored and checked for feature opening.
           handler.SetCurrencyAmount((Currency.CURRENCY_TYPE)type, num2);//显示拥有
           handler.OpenCurrency((Currency.CURRENCY_TYPE)type); //判断功能开启
        }
        // The title panel is refreshed once, after every entry has been processed.
        PanelManager.GetInstance().RefrushTitlePanel();
    }
    //玩家应该在此升级，而不是服务器发Exp
    public void OnApplyPlayerCurrentLevel(Util.ByteBuffer readBytes)
    {

        // The level is captured before the overwrite below, so ShowCommentTip at the end receives
        // the level from before the update.
        byte LvUpStart = GameManager.GetInstance().GetPlayer().level;
        byte Lv = 0;
        readBytes.ReadByte(out Lv); //玩家等级

        // The previous level and exp are saved before level is replaced with the server value. exp
        // itself is not changed here.
        GameManager.GetInstance().GetPlayer().SetLastLvAndExp(GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().exp);
        GameManager.GetInstance().GetPlayer().level = Lv;

        GuideController handler = (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);

        // Guide checks, the panel refresh and the level-up tip all run with no comparison between
        // the old and new levels.
        handler.JudgeGuide();
        PanelManager.GetInstance().RefrushCurrentPanel();
        TipManager.GetInstance().ShowPlayerLevelUp();

        // The channel SDKs are notified with the new level. Other channels make no SDK call.
        if (AccountControl.Channel == ChannelType.Android_AiPai)
        {
            AiPaiGameSDK.tolevelUp(GameManager.GetInstance().GetPlayer().level, (int)GameManager.GetInstance().GetPlayer().id, AccountControl.GetInstance().currentServerId);
        }
        else if (AccountControl.Channel == ChannelType.Android_LanGang)
        {
            LanGangSDK.GetInstance().googleAchievementByLevelUp(Lv);
        }

        GameManager.GetInstance().ShowCommentTip(LvUpStart);
    }

    /// <summary>
    /// The reconnect key is the player's id in decimal followed by AccountControl.key. For example,
    /// id 1234 and key "ab" give "1234ab".
    /// </summary>
    public void Reconnection()
    {
        Player player = GameManager.GetInstance().GetPlayer();
        string key = player.id.ToString() + AccountControl.key;

        Util.ByteBuffer sendBytes = new Util.ByteBuffer();
        // The body is the UInt32 player id and then the key as an Int16-prefixed string, sent as
        // message 5001.
        sendBytes.WriteUInt32(player.id);
        sendBytes.WriteStringByInt16(key);

        GameClientNet.NetMsg.SendMsg(5001, sendBytes, true);
    }

    /// <summary>
    /// The payload is an Int16 entry count, then (UInt16 item id, Int16 amount) pairs. Each pair is
    /// added with the flag true.
    /// </summary>
    private void OnAddItem(Util.ByteBuffer buffer)
    {
        short len = 0;
        ushort goodId = 0;
        short goodNum = 0;
        buffer.ReadInt16(out len);
        Player player = GameManager.GetInstance().GetPlayer();
        BackpackController handler = (BackpackController)player.GetHandler(HandlerType.Backpack);
        for (int i = 0; i < len; i++) 
        {
            buffer.ReadUInt16(out goodId);
            buffer.ReadInt16(out goodNum);
            handler.AddItem(goodId, goodNum, true);
        }
        // The current panel is redrawn once after all items are added.
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// This uses the same pair layout as OnAddItem, but the count here is a single byte, which caps
    /// one message at 255 entries.
    /// </summary>
    private void OnRemoveItem(Util.ByteBuffer buffer)
    {
        byte len = 0;
        ushort goodId = 0;      //物品
        short goodNum = 0;      //数量
        buffer.ReadByte(out len);
        Player player = GameManager.GetInstance().GetPlayer();
        BackpackController handler = (BackpackController)player.GetHandler(HandlerType.Backpack);
        for (int i = 0; i < len; i++)
        {
            buffer.ReadUInt16(out goodId);
            buffer.ReadInt16(out goodNum);
            handler.RemoveItem(goodId, goodNum);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();

        // The tip is refreshed only when an instance exists, after the panel redraw.
        if (TimeToDimTip.GetInstance() != null)
        {
            TimeToDimTip.GetInstance().Refresh();
        }
    }

}
