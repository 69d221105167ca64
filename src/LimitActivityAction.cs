/*
 * Handles the client side of the limited-time activity network messages. Most request methods send
 * an odd message id, some with a small payload written into a ByteBuffer. ProcessMessage routes
 * each incoming even id to its On... handler, and any id it does not list goes to FundAction. Each
 * handler reads fields in exactly the order the server wrote them, because a skipped or extra read
 * shifts every later field. Results are stored on the player's LimitActivityController, or on
 * SpringManager for the festival. Most handlers end by refreshing the current panel so the UI
 * redraws from the new state.
 */
using GameClientNet;
using UnityEngine;
using System.Collections.Generic;
using Util;
using System;

public class LimitActivityAction : IAction {
    /// <summary>
    /// Created lazily by GetInstance and shared by all callers. The constructor is public, so code
    /// that calls it directly gets a separate instance.
    /// </summary>
    private static LimitActivityAction instance;
    public LimitActivityAction() { }

    /// <summary>
    /// Builds the instance on first use. There is no locking, so it relies on being called from a
    /// single thread.
    /// </summary>
    public static LimitActivityAction GetInstance() {
        if (instance == null) {
            instance = new LimitActivityAction();
        }
        return instance;
    }

    /// <summary>
    /// Dispatches a server response by id. The buffer is positioned at the payload, and each
    /// handler consumes it in wire order.
    /// </summary>
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes) {
        switch (msgId) {
            case 6102: {
                    OnApplyLimitActivityList(readBytes);
                    break;
                }
            case 6104: {
                    OnApplyClaimActivityReward(readBytes);
                    break;
                }
            case 6602: {
                    OnApplyLimitShip(readBytes);
                    break;
                }
            case 6604: {
                    OnBuyLimitShopGoods(readBytes);
                    break;
                }
            case 6702: {
                    OnApplyTiroData(readBytes);
                    break;
                }
            case 6704: {
                    OnGetTiroDim(readBytes);
                    break;
                }
            case 6802: {
                    OnApplyPurchaseLottery(readBytes);
                    break;
                }
            case 6804: {
                    OnPurchaseLotteryGetReward(readBytes);
                    break;
                }
            case 6806: {
                    OnApplyVipDayGift(readBytes);
                    break;
                }
            case 6808: {
                    OnApplyVipWeekGift(readBytes);
                    break;
                }
            case 6810: {
                    OnApplyBuyVipDayGift(readBytes);
                    break;
                }
            case 6812: {
                    OnApplyBuyVipWeekGift(readBytes);
                    break;
                }
            case 6814: {
                    OnApplyDiscount(readBytes);
                    break;
                }
            case 6816: {
                    OnApplyScoreShop(readBytes);
                    break;
                }
            // Overload resolution picks the ByteBuffer response overload of BugScoreShopGoods
            // here, not the ushort request overload.
            case 6818: {
                    BugScoreShopGoods(readBytes);
                    break;
                }
            case 6820: {
                    OnApplyRechargeRebate(readBytes);
                    break;
                }
            case 6822: {
                    OnApplyLimitBuyData(readBytes);
                    break;
                }
            case 6824: {
                    OnApplyNextLimitBuyStartTime(readBytes);
                    break;
                }
            case 6826: {
                    OnBuyLimit(readBytes);
                    break;
                }
            case 6902: {
                    OnApplyRefreshSpringFestival(readBytes);
                    break;
                }
            case 6904:
                {
                    OnApplyExChangeSpringItem(readBytes);
                    break;
                }
            case 6828: {
                    OnApplyLimitActivityRedPoint(readBytes);
                    break;
                }
            case 6830: {
                    OnApplyTiroRedPoint(readBytes);
                    break;
                }
            // Any id not listed above, for example a fund message, is handed on unchanged to
            // FundAction.
            default: {
                    FundAction.GetInstance().ProcessMessage(msgId, readBytes);
                    break;
                }
        }
    }

    /// <summary>
    /// 请求限时活动列表
    /// </summary>
    public void ApplyLimitActivityList() {
        NetMsg.SendMsg(6101);
    }


    /// <summary>
    /// 反馈限时活动列表
    /// </summary>
    public void OnApplyLimitActivityList(ByteBuffer readBytes) {
        
        // Layout of the list response: a byte activity count, then one record per activity, then a
        // byte-counted list of type bytes. Because both counts are bytes, each list holds at most
        // 255 entries.
        List<LimitActivityData> list = new List<LimitActivityData>();
        byte count = 0;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++) {

            LimitActivityData data = new LimitActivityData();
            readBytes.ReadByte(out data.activityType);
            readBytes.ReadUInt16(out data.activityId);
            readBytes.ReadStringByInt16(out data.startTime);
            readBytes.ReadStringByInt16(out data.endTime);
            readBytes.ReadByte(out data.day);
            
            // These four fields are always present, whatever the activity type.
            readBytes.ReadInt32(out data.giftBagPrice);
            readBytes.ReadInt32(out data.finishNum);
            readBytes.ReadByte(out data.canClaim);
            readBytes.ReadByte(out data.claimed);
            // Each reward record is a byte type, a ushort id, an int32 count and a string. The
            // string is read here, although other reward lists in this class do not carry one.
            byte rewardCount = 0;
            readBytes.ReadByte(out rewardCount);
            for (int j = 0; j < rewardCount; j++) {
                RewardData rewrad = new RewardData();
                readBytes.ReadByte(out rewrad.rewardType);
                readBytes.ReadUInt16(out rewrad.rewardId);
                readBytes.ReadInt32(out rewrad.rewardCount);
                readBytes.ReadStringByInt16(out rewrad.name);
                data.AddRewardData(rewrad);
            }
            // Only RANK_REWARD records carry a title and a context string. For any other type,
            // reading them would consume the next activity's bytes.
            if (data.activityType == (byte)ActivityType.RANK_REWARD) {
                readBytes.ReadStringByInt16(out data.title);
                readBytes.ReadStringByInt16(out data.context);
            }
            // The server's int32 remaining time is converted through TimeManager.AddTimeByDouble,
            // and the result is kept on the record as leftTime.
            int svTime = 0;
            readBytes.ReadInt32(out svTime);
            data.leftTime = TimeManager.GetInstance().AddTimeByDouble(svTime);
            list.Add(data);
        }
        // A trailing list of activity type bytes, widened to int and passed on alongside the
        // activity list.
        byte cou;
        List<int> lastTypeList = new List<int>();
        readBytes.ReadByte(out cou);
        for (int i = 0; i < cou; i++) {
            byte typee;
            readBytes.ReadByte(out typee);
            lastTypeList.Add((int)typee);
        }
        // The controller receives the complete parsed list in one call and does not update it
        // incrementally.
        limitActivityController.OnApplyLimitActivityList(list, lastTypeList);
    }


    /// <summary>
    /// 请求领取活动
    /// </summary>
    public void ApplyClaimActivityReward(ushort activityId) {
        // Payload is just the ushort activity id. The 6104 reply echoes that id back to
        // OnApplyClaimActivityReward.
        ByteBuffer writeBuffer = new ByteBuffer();
        writeBuffer.WriteUInt16(activityId);
        NetMsg.SendMsg(6103, writeBuffer);
    }


    public void OnApplyClaimActivityReward(ByteBuffer readBytes) {
        ushort activityId = 0;
        readBytes.ReadUInt16(out activityId);
        limitActivityController.OnApplyClaimActivityReward(activityId);
    }

    /// <summary>
    /// 请求船只礼包
    /// </summary>
    public void ApplyLimitShip() {
        NetMsg.SendMsg(6601);
    }

    public void OnApplyLimitShip(ByteBuffer buffer) {
        // The goods list is cleared first, so the response replaces it completely. A count of zero
        // leaves the shop empty.
        limitActivityController.limitShopManager.goodsList.Clear();

        byte count = 0;
        buffer.ReadByte(out count);
        for (int i = 0; i < count; i++) {
            byte typeByte;
            UInt16 p2;
            Int32 p3, p4, p5;
            Int16 p6;
            // Each goods record is a fixed 17 bytes: a type byte, a ushort id, three int32 values
            // and an int16. That is 1+2+4+4+4+2.
            buffer.ReadByte(out typeByte);
            buffer.ReadUInt16(out p2);
            buffer.ReadInt32(out p3);
            buffer.ReadInt32(out p4);
            buffer.ReadInt32(out p5);
            buffer.ReadInt16(out p6);

            LimitShopGoodsData data = new LimitShopGoodsData();

            // Mapping from the wire: p3 is the goods count, p4 the original price, p5 the current
            // price and p6 the remaining purchase limit.
            data.id = p2;
            data.type = (RewardType)typeByte;
            data.goodsCount = p3;
            data.orgPrice = p4;
            data.price = p5;
            data.limitCount = p6;
            limitActivityController.limitShopManager.goodsList.Add(data);
        }
        // Refreshes only after the whole list is rebuilt, so the panel never draws a partial shop.
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 购买限时商店东西
    /// </summary>
    public void BuyLimitShopGoods(ushort id) {
        ByteBuffer writeBuffer = new ByteBuffer();
        writeBuffer.WriteUInt16(id);
        NetMsg.SendMsg(6603, writeBuffer);
    }

    public void OnBuyLimitShopGoods(ByteBuffer buffer) {

        ushort id;
        buffer.ReadUInt16(out id);
        // Finds the locally cached goods entry by the id the server echoes back. Only its limit
        // count is then changed.
        LimitShopGoodsData data = limitActivityController.limitShopManager.GetLimitShopGoodData(id);

        Int16 limitCount;
        // The server sends the new remaining purchase count, which overwrites the local value
        // rather than being decremented locally.
        buffer.ReadInt16(out limitCount);
        data.limitCount = limitCount;

        // Hands the bought item's reward data to ActivityController.AddTurnReward.
        activityController.AddTurnReward(data.rewardData);

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 请求天降横财
    /// </summary>
    public void ApplyTiroData() {
        NetMsg.SendMsg(6701);
    }
    public void OnApplyTiroData(ByteBuffer buffer) {
        // A fresh TiroData replaces the controller's previous one, so no earlier field survives
        // this response.
        TiroData data = new TiroData();
        byte isOpen, isCanget;
        buffer.ReadByte(out isOpen);
        buffer.ReadByte(out isCanget);
        data.isCanGet = isCanget;
        data.isOpen = isOpen;
        // The read order is: open flag, can-get flag, dim, limitCount, totilDim, then
        // tiroLimitTime.
        buffer.ReadInt32(out data.dim);
        buffer.ReadByte(out data.limitCount);
        buffer.ReadInt32(out data.totilDim);
        buffer.ReadByte(out data.tiroLimitTime);
        limitActivityController.tiroData = data;
        PanelManager.GetInstance().RefrushCurrentPanel();


    }

    /// <summary>
    /// 领取天降横财
    /// </summary>
    public void GetTiroDim() {
        NetMsg.SendMsg(6703);
    }

    public void OnGetTiroDim(ByteBuffer buffer) {

        // If no TiroData has been received yet, the payload is not read at all and only the panel
        // refresh happens.
        TiroData data = limitActivityController.tiroData;
        if (data != null) {
            // The tip is built from data.dim before the buffer is read, so it shows the amount
            // held from the previous response. The dim read below then replaces it with the
            // server's new value.
            TipManager.GetInstance().ShowPropertyTextItem(Config.ConfigString[628] + "+" + data.dim);
            MusicManager.instance.Play(AudioConfig.UI_Award_BT);
            byte isCanGet;
            buffer.ReadByte(out isCanGet);
            data.isCanGet = isCanGet;
            buffer.ReadInt32(out data.dim);
            buffer.ReadByte(out data.limitCount);

        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 请求购买彩票
    /// </summary>
    public void ApplyPurchaseLottery() {
        NetMsg.SendMsg(6801);
    }

    /// <summary>
    /// 请求购买彩票返回
    /// </summary>
    public void OnApplyPurchaseLottery(ByteBuffer buffer) {
        // The grade list is rebuilt from scratch on every response.
        limitActivityController.purchaseLotteryManager.gradeList.Clear();
        byte count = 0;
        buffer.ReadByte(out count);
        for (int i = 0; i < count; i++) {
            // Each grade is an int32 money value, then a byte-counted list of slots (a byte
            // position plus a type, id and count reward), then two bytes: lastCount and
            // lastGetCount.
            PurchaseLotteryGrade purchaseLotteryGrade = new PurchaseLotteryGrade();
            buffer.ReadInt32(out purchaseLotteryGrade.money);
            byte purchaseLotteryDataCount = 0;
            buffer.ReadByte(out purchaseLotteryDataCount);
            purchaseLotteryGrade.purchaseLotteryDataList.Clear();
            for (int j = 0; j < purchaseLotteryDataCount; j++) {
                PurchaseLotteryData purchaseLotteryData = new PurchaseLotteryData();
                buffer.ReadByte(out purchaseLotteryData.pos);
                // Reads straight into purchaseLotteryData.rewardData, so this relies on the
                // PurchaseLotteryData constructor creating that object.
                buffer.ReadByte(out purchaseLotteryData.rewardData.rewardType);
                buffer.ReadUInt16(out purchaseLotteryData.rewardData.rewardId);
                buffer.ReadInt32(out purchaseLotteryData.rewardData.rewardCount);
                purchaseLotteryGrade.purchaseLotteryDataList.Add(purchaseLotteryData);
            }
            buffer.ReadByte(out purchaseLotteryGrade.lastCount);
            buffer.ReadByte(out purchaseLotteryGrade.lastGetCount);
            limitActivityController.purchaseLotteryManager.gradeList.Add(purchaseLotteryGrade);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 请求领取购买彩票的奖励
    /// </summary>
    /// <param name="grade"></param>
    public void PurchaseLotteryGetReward(int grade) {
        ByteBuffer writeBuffer = new ByteBuffer();
        // The grade goes out as an int32. The 6804 reply echoes it so the handler can find the
        // same grade.
        writeBuffer.WriteInt32(grade);
        NetMsg.SendMsg(6803, writeBuffer);
    }

    public void OnPurchaseLotteryGetReward(ByteBuffer buffer) {
        int grade;
        buffer.ReadInt32(out grade);
        // The grade is looked up by the echoed value, and its lastCount is overwritten in place
        // from the next bytes.
        PurchaseLotteryGrade purchaseLotteryGrade = limitActivityController.purchaseLotteryManager.GetGrade(grade);
        byte pos;
        buffer.ReadByte(out pos);
        buffer.ReadByte(out purchaseLotteryGrade.lastCount);
        // The position is not stored on the data. It is passed with the grade to the lottery item
        // group on LimitActivityPanel, which the cast expects to be a
        // PurchaseLotteryActivityItemGroup.
        PurchaseLotteryActivityItemGroup purchaseLotteryActivityItemGroup = (PurchaseLotteryActivityItemGroup)LimitActivityPanel.GetInstance().GetActivityItemGroup(ActivityType.PURCHASE_LOTTERY);
        purchaseLotteryActivityItemGroup.OnGetReward(grade, pos);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 请求每日特惠礼包
    /// </summary>
    public void ApplyVipDayGift() {
        NetMsg.SendMsg(6805);
    }

    /// <summary>
    /// 返回请求每日特惠礼包
    /// </summary>
    public void OnApplyVipDayGift(ByteBuffer readBytes) {
        // The daily and weekly gift responses share this manager and its single list, so whichever
        // response arrives last is the one the manager holds.
        LimitVipDateGiftManager limitVipDateGiftManager = limitActivityController.limitVipDateGiftManager;
        limitVipDateGiftManager.GetLimitVipDateGiftDataList().Clear();
        byte count = 0;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++) {
            // Each gift record is a byte VIP level, a byte state, int32 original and current
            // prices, and a byte-counted reward list.
            LimitVipDateGiftData limitVipDateGiftData = new LimitVipDateGiftData();
            readBytes.ReadByte(out limitVipDateGiftData.vipLv);
            readBytes.ReadByte(out limitVipDateGiftData.state);
            readBytes.ReadInt32(out limitVipDateGiftData.originalPrice);
            readBytes.ReadInt32(out limitVipDateGiftData.currentPrice);
            byte rewardCount = 0;
            readBytes.ReadByte(out rewardCount);
            for (int j = 0; j < rewardCount; j++) {
                RewardData rewrad = new RewardData();
                // These reward records carry no name string, unlike the ones in the activity list.
                readBytes.ReadByte(out rewrad.rewardType);
                readBytes.ReadUInt16(out rewrad.rewardId);
                readBytes.ReadInt32(out rewrad.rewardCount);
                limitVipDateGiftData.AddRewardData(rewrad);
            }
            limitVipDateGiftManager.AddLimitVipDateGiftData(limitVipDateGiftData);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 请求VIP周礼包
    /// </summary>
    public void ApplyVipWeekGift() {
        NetMsg.SendMsg(6807);
    }

    public void OnApplyVipWeekGift(ByteBuffer readBytes) {
        // Parsed exactly like the daily gift response, including clearing the same shared list
        // first.
        LimitVipDateGiftManager limitVipDateGiftManager = limitActivityController.limitVipDateGiftManager;
        limitVipDateGiftManager.GetLimitVipDateGiftDataList().Clear();
        byte count = 0;
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++) {
            LimitVipDateGiftData limitVipDateGiftData = new LimitVipDateGiftData();
            readBytes.ReadByte(out limitVipDateGiftData.vipLv);
            readBytes.ReadByte(out limitVipDateGiftData.state);
            readBytes.ReadInt32(out limitVipDateGiftData.originalPrice);
            readBytes.ReadInt32(out limitVipDateGiftData.currentPrice);
            byte rewardCount = 0;
            readBytes.ReadByte(out rewardCount);
            for (int j = 0; j < rewardCount; j++) {
                RewardData rewrad = new RewardData();
                readBytes.ReadByte(out rewrad.rewardType);
                readBytes.ReadUInt16(out rewrad.rewardId);
                readBytes.ReadInt32(out rewrad.rewardCount);
                limitVipDateGiftData.AddRewardData(rewrad);
            }
            limitVipDateGiftManager.AddLimitVipDateGiftData(limitVipDateGiftData);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 购买VIP每日特权礼包
    /// </summary>
    /// <param name="vipLv"></param>
    public void ApplyBuyVipDayGift(byte vipLv) {
        ByteBuffer writeBuffer = new ByteBuffer();
        // Payload is one byte, the VIP level of the gift being bought. The weekly variant below
        // uses the same shape under 6811.
        writeBuffer.WriteByte(vipLv);
        NetMsg.SendMsg(6809, writeBuffer);
    }

    /// <summary>
    /// 返回购买VIP每日特权礼包
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyBuyVipDayGift(ByteBuffer readBytes) {
        byte vipLv;
        readBytes.ReadByte(out vipLv);
        byte state;
        readBytes.ReadByte(out state);
        // Only the state of the gift matching the echoed VIP level changes. The rest of the list
        // is left as it is.
        limitActivityController.limitVipDateGiftManager.SetVipDataState(vipLv, state);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 购买VIP每周特权礼包
    /// </summary>
    /// <param name="vipLv"></param>
    public void ApplyBuyVipWeekGift(byte vipLv) {
        ByteBuffer writeBuffer = new ByteBuffer();
        writeBuffer.WriteByte(vipLv);
        NetMsg.SendMsg(6811, writeBuffer);
    }

    /// <summary>
    /// 返回购买VIP每周限定礼包
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyBuyVipWeekGift(ByteBuffer readBytes) {
        byte vipLv;
        readBytes.ReadByte(out vipLv);
        byte state;
        readBytes.ReadByte(out state);
        // Uses the same SetVipDataState call as the daily purchase, so the entry is found by VIP
        // level alone.
        limitActivityController.limitVipDateGiftManager.SetVipDataState(vipLv, state);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    /// <summary>
    /// 请求折扣
    /// </summary>
    public void ApplyDiscount(ActivityType type) {
        // The activity type enum is sent as a single byte, so its values must fit in 0–255.
        byte activityType = (byte)type;
        ByteBuffer writeBuffer = new ByteBuffer();
        writeBuffer.WriteByte(activityType);
        NetMsg.SendMsg(6813, writeBuffer);
    }

    /// <summary>
    /// 返回折扣
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyDiscount(ByteBuffer readBytes) {
        byte type;
        readBytes.ReadByte(out type);
        int discount;
        readBytes.ReadInt32(out discount);
        // Adds the entry or overwrites it, keyed by activity type. Two replies for SHIP_DISCOUNT
        // carrying 80 and then 70 leave 70 in the dictionary.
        if (!limitActivityController.discountDic.ContainsKey((ActivityType)type)) {
            limitActivityController.discountDic.Add((ActivityType)type, discount);
        } else {
            limitActivityController.discountDic[(ActivityType)type] = discount;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    /// <summary>
    /// 请求积分兑换
    /// </summary>
    public void ApplyScoreShop() {
        NetMsg.SendMsg(6815);
    }

    /// <summary>
    /// 返回积分兑换
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyScoreShop(ByteBuffer readBytes) {
        // The response has two sections in order: byte-counted voucher acquisition ways, each a
        // way byte and a count byte, and then byte-counted goods. Each list is cleared just before
        // its own section is read.
        ScoreShop scoreShop = limitActivityController.scoreShop;
        byte voucherGetWayCount;
        readBytes.ReadByte(out voucherGetWayCount);
        scoreShop.voucherGetWayList.Clear();
        for (int i = 0; i < voucherGetWayCount; i++) {
            byte way;
            readBytes.ReadByte(out way);
            byte count;
            readBytes.ReadByte(out count);
            VoucherGetWayData voucherGetWayData = new VoucherGetWayData();
            voucherGetWayData.way = (VoucherGetWay)way;
            voucherGetWayData.count = count;
            scoreShop.voucherGetWayList.Add(voucherGetWayData);
        }
        byte scoreShopGoodsCount;
        readBytes.ReadByte(out scoreShopGoodsCount);
        scoreShop.goodsList.Clear();
        for (int i = 0; i < scoreShopGoodsCount; i++) {
            // Each goods record is a type, a ushort id and an int32 count, then int32 original and
            // current voucher costs, then an int16 purchase limit.
            ScoreShopGoods scoreShopGoods = new ScoreShopGoods();
            scoreShopGoods.rewardData = new RewardData();
            readBytes.ReadByte(out scoreShopGoods.rewardData.rewardType);
            readBytes.ReadUInt16(out scoreShopGoods.rewardData.rewardId);
            readBytes.ReadInt32(out scoreShopGoods.rewardData.rewardCount);
            readBytes.ReadInt32(out scoreShopGoods.orgNeedVoucher);
            readBytes.ReadInt32(out scoreShopGoods.needVoucher);
            readBytes.ReadInt16(out scoreShopGoods.limitCount);
            scoreShop.goodsList.Add(scoreShopGoods);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    } 

    /// <summary>
    /// 请求购买积分商品
    /// </summary>
    /// <param name="id"></param>
    public void BugScoreShopGoods(ushort id) {
        ByteBuffer writeBuffer = new ByteBuffer();
        writeBuffer.WriteUInt16(id);
        NetMsg.SendMsg(6817, writeBuffer);
    }

    /// <summary>
    /// 返回购买积分商品
    /// </summary>
    public void BugScoreShopGoods(ByteBuffer readBytes) {
        // Reply overload, reached through ProcessMessage case 6818. The id is read first to locate
        // the goods entry.
        UInt16 id;
        readBytes.ReadUInt16(out id);
        ScoreShopGoods scoreShopGoods = limitActivityController.GetScoreShopGoods(id);
        // When no goods entry matches the id, the limit count is left unread, but the sound and
        // the refresh still run.
        if (scoreShopGoods != null) {
            readBytes.ReadInt16(out scoreShopGoods.limitCount);
        }
       MusicManager.instance.Play(AudioConfig.UI_Award_BT);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }


    /// <summary>
    /// 充值返利 
    /// </summary>

    public void ApplyRechargeRebate()
    {
        NetMsg.SendMsg(6819);
    }
    public void OnApplyRechargeRebate(ByteBuffer readBytes)
    {
        byte percent;
        int maxDiamond;
        int curRebateDiam;

        // Layout: a byte rebate percent, an int32 maximum diamonds, then an int32 rebate amount so
        // far. All three go onto the controller's rechargeRebateData.
        readBytes.ReadByte(out percent);
        readBytes.ReadInt32(out maxDiamond);
      

        readBytes.ReadInt32(out curRebateDiam);
        limitActivityController.rechargeRebateData.percent = percent;
        limitActivityController.rechargeRebateData.maxDiamond = maxDiamond;
        limitActivityController.rechargeRebateData.curRebateDiam = curRebateDiam ;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 请求限时购买列表
    /// </summary>
    public void ApplyLimitBuyData() {
        NetMsg.SendMsg(6821);
    }

    /// <summary>
    /// 返回限时购买列表
    /// </summary>
    public void OnApplyLimitBuyData(ByteBuffer readBytes) {
        // The time entries that the previous list registered with TimeManager are removed before
        // the list is cleared. Without this step, the old countdowns would stay registered after
        // their records are gone.
        for (int i = 0; i < limitActivityController.limitBuyDataList.Count; i++) {
            if (limitActivityController.limitBuyDataList[i] != null) {
                TimeManager.GetInstance().RemoveTime(limitActivityController.limitBuyDataList[i].time);
            }
        }
        limitActivityController.limitBuyDataList.Clear();
        byte limitBuyCount;
        readBytes.ReadByte(out limitBuyCount);
        // The response has up to three sections, and every one of them uses limitBuyCount. The
        // main records come first, then an optional area-specific section, then the purchase
        // counts.
        for (int i = 0; i < limitBuyCount; i++) {
            LimitBuyData data = new LimitBuyData();
            readBytes.ReadInt32(out data.id);
            readBytes.ReadStringByInt16(out data.name);
            readBytes.ReadInt16(out data.proVaule);


            int time = 0;
            readBytes.ReadInt32(out time);
            // Each record registers its own countdown through TimeManager.AddTime. The result is
            // stored as data.time, which the removal loop above later uses.
            data.time = TimeManager.GetInstance().AddTime(time);
            readBytes.ReadByte(out data.rechargeType);
            byte rewardCount;
            readBytes.ReadByte(out rewardCount);
            data.rewardList.Clear();
            for (int j = 0; j < rewardCount; j++) {
                RewardData rewardData = new RewardData();
                readBytes.ReadByte(out rewardData.rewardType);
                readBytes.ReadUInt16(out rewardData.rewardId);
                readBytes.ReadInt32(out rewardData.rewardCount);
                data.rewardList.Add(rewardData);
            }
           
            limitActivityController.limitBuyDataList.Add(data);
        }

        // The proVaule2 section is read only for the Russian and Europe area types. The other area
        // types therefore expect a response without it.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Russian || AccountControl.GetInstance().GetAreaType() == AreaType.Europe)
        {
            for (int i = 0; i < limitBuyCount; i++) {
                int tempId;
                readBytes.ReadInt32(out tempId);
                short proValue2;
                LimitBuyData tempData = limitActivityController.GetLimitBuyData(tempId);
                // The int16 is read even when the id matches no record, which keeps the stream
                // aligned for the section that follows.
                readBytes.ReadInt16(out proValue2);

                if (tempData != null)
                {
                    tempData.proVaule2 = proValue2;
                }
            }
        }

        // The final section gives each id its maximum and used purchase counts as single bytes.
        for (int i = 0; i < limitBuyCount; i++) {
            int id;
            readBytes.ReadInt32(out id);
            byte maxLimitCount;
            readBytes.ReadByte(out maxLimitCount);
            byte useCount;
            readBytes.ReadByte(out useCount);

            // Finds the record by id among the records just parsed above.
            LimitBuyData data = limitActivityController.GetLimitBuyData(id);
            data.maxCount = maxLimitCount;
            data.useCount = useCount;
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }


    /// <summary>
    /// 请求下次活动时间
    /// </summary>
    public void ApplyNextLimitBuyStartTime() {
        NetMsg.SendMsg(6823);
    }

    /// <summary>
    /// 返回下次活动时间
    /// </summary>
    public void OnApplyNextLimitBuyStartTime(ByteBuffer readBytes) {
        int time;
        readBytes.ReadInt32(out time);
        // The raw int32 is passed to the controller unconverted. This handler does not refresh the
        // panel.
        limitActivityController.SetApplyNextLimitBuyStartTime(time);
    }


    /// <summary>
    /// 请求是否有活动开启
    /// </summary>
    public void ApplyLimitActivityRedPoint() {
        NetMsg.SendMsg(6827);
    }

    /// <summary>
    /// 返回是否有活动开启
    /// </summary>
    public void OnApplyLimitActivityRedPoint(ByteBuffer readBytes) {
        byte type;
        readBytes.ReadByte(out type);
        // The flag is true only when the byte equals 1, and any other value clears it.
        limitActivityController.isLimitActivityRedPoint = type == 1;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }


    /// <summary>
    /// 请求限时活动天降横才是否有可以领
    /// </summary>
    public void ApplyTiroRedPoint() {
        NetMsg.SendMsg(6829);
    }

    /// <summary>
    /// 返回限时活动天降横才是否有可以领
    /// </summary>
    public void OnApplyTiroRedPoint(ByteBuffer readBytes) {
        byte type;
        readBytes.ReadByte(out type);
        // Same rule as the activity red point: only a byte value of 1 sets the flag.
        limitActivityController.isTiroRedPoint = type == 1;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }


    /// <summary>
    /// 限时购买
    /// </summary>
    public void BuyLimit(LimitBuyData data) {
            // Sends no message of its own. The purchase goes through
            // ChongZhiController.InitiatePurchase with the record's recharge type and its id as a
            // string, and the result arrives later as 6826.
            ChongZhiController.InitiatePurchase(data.rechargeType, data.id.ToString());
    }

    /// <summary>
    /// 返回购买
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnBuyLimit(ByteBuffer readBytes) {

        // The reply is a byte-counted list of granted rewards, each a type, an id and an int32
        // count.
        byte count;
        readBytes.ReadByte(out count);
        List<RewardData> rewardList = new List<RewardData>();
        for (int i = 0; i < count; i++) {
            RewardData rewardData = new RewardData();
            readBytes.ReadByte(out rewardData.rewardType);
            readBytes.ReadUInt16(out rewardData.rewardId);
            readBytes.ReadInt32(out rewardData.rewardCount);
            rewardList.Add(rewardData);

        }
        TipManager.GetInstance().ShowAddItem(rewardList);
        // Requests the limit-buy list again (6821), so the remaining purchase counts come from the
        // server rather than being adjusted locally.
        ApplyLimitBuyData();
    }


    /// <summary>
    /// 请求刷新春节活动
    /// </summary>
    public void ApplyRefreshSpringFestival() {
        NetMsg.SendMsg(6901);
    }

    /// <summary>
    /// 返回刷新春节活动
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyRefreshSpringFestival(ByteBuffer readBytes)
    {
        SpringManager springManager = SpringManager.Instance;
        List<SpringItemData> springItemDataList = SpringManager.Instance.GetSpringItemDataList();
        // The shared festival item list is emptied before any bytes are read.
        springItemDataList.Clear();
      
        // The row count is read straight into SpringManager.row. When it is zero, nothing else
        // follows: the list stays empty, the end time is not read, and only the refresh runs.
        readBytes.ReadByte(out springManager.row);
        if (springManager.row != 0) {
            readBytes.ReadByte(out springManager.festivalType);
            for (int i = 0; i < springManager.row; i++) {
                SpringItemData springItemData = new SpringItemData();
                readBytes.ReadInt32(out springItemData.rowID);
                readBytes.ReadByte(out springItemData.rowItemCount);
                // Item rewards inside a row use an int16 count, which is widened into the int32
                // field. This is unlike the exchange reward below, which uses int32 on the wire.
                for (int j = 0; j < springItemData.rowItemCount; j++) {
                    RewardData rewardData = new RewardData();
                    readBytes.ReadByte(out rewardData.rewardType);
                    readBytes.ReadUInt16(out rewardData.rewardId);
                    Int16 rewardCount;
                    readBytes.ReadInt16(out rewardCount);
                    rewardData.rewardCount = rewardCount;
                    springItemData.GetRewardDataList().Add(rewardData);
                }
                // After its items, each row carries the reward the exchange grants and how many
                // exchanges remain.
                readBytes.ReadByte(out springItemData.rewardData.rewardType);
                readBytes.ReadUInt16(out springItemData.rewardData.rewardId);
                readBytes.ReadInt32(out springItemData.rewardData.rewardCount);
                readBytes.ReadInt16(out springItemData.canExchangeCount);
                springItemDataList.Add(springItemData);
            }
            string endTime = String.Empty;
            // The end time string comes once, after all rows, and goes with the festival type to
            // LimitActivityPanel.IsFestival.
            readBytes.ReadStringByInt16(out endTime);
            LimitActivityPanel.GetInstance().IsFestival(springManager.festivalType, endTime);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 请求兑换道具
    /// </summary>
    /// <param name="data"></param>
    public void ApplyExChangeSpringItem(SpringItemData data) {
        ByteBuffer writeBuffer = new ByteBuffer();
        // Only the row id is sent. The server identifies the exchange by row.
        writeBuffer.WriteInt32(data.rowID);
        NetMsg.SendMsg(6903, writeBuffer);
    }

    /// <summary>
    /// 返回兑换道具
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyExChangeSpringItem(ByteBuffer readBytes) {
        List<SpringItemData> list = SpringManager.Instance.GetSpringItemDataList();
        int rowID;
        readBytes.ReadInt32(out rowID);
        // A row id of 0 in the reply means the exchange failed. Tip 31001 is shown and nothing
        // more is read.
        if (rowID == 0) {
            TipManager.GetInstance().ShowTip(31001);
        } else { 
            Int16 i;
            List<RewardData> showReward = new List<RewardData>();
            RewardData data = new RewardData();
            // The remaining exchange count is written to every cached row whose id matches, and
            // then the granted reward record is read and shown.
            readBytes.ReadInt16(out i);
            foreach (SpringItemData temp in list)
            {
                if (temp.rowID == rowID)
                    temp.canExchangeCount = i;
            }
            readBytes.ReadByte(out data.rewardType);
            readBytes.ReadUInt16(out data.rewardId);
            readBytes.ReadInt32(out data.rewardCount);
            showReward.Add(data);
            TipManager.GetInstance().ShowAddItem(showReward);
        }
       
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Resolved again on every access through the player's handler table. The as cast gives null if
    /// the handler is not a LimitActivityController.
    /// </summary>
    private LimitActivityController limitActivityController {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController; }
    }

    private ChongZhiController chongZhiController {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi) as ChongZhiController; }
    }

    private ActivityController activityController {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController; }
    }

}
