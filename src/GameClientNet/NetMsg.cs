// The game's message layer: sends requests through NetManager and routes each received message to its Action.
using System;
using System.Collections.Generic;
using UnityEngine;
using Util;

namespace GameClientNet
{
    /// <summary>
    /// Shared static state: routes is fixed at type load, and catchList grows with each
    /// SendMsgNeedCatchEncrypted call until replies or Init remove its entries.
    /// </summary>
    public static class NetMsg
    {
        // 勋章 (MedalAction)
        public const ushort MSG6501_HONOR_INFO = 6501;
        /// <summary>
        /// Ids 6501–6508 fall inside the 6500–6599 route, so any of them that arrives is handed to
        /// MedalAction.
        /// </summary>
        public const ushort MSG6502_HONOR_INFO = 6502;
        public const ushort MSG6503_SAVE_WEARING_HONOR = 6503;
        public const ushort MSG6504_SAVE_WEARING_HONOR = 6504;
        public const ushort MSG6505_BUY_HONOR = 6505;
        public const ushort MSG6506_BUY_HONOR = 6506;
        public const ushort MSG6507_UPGRADE_HONOR = 6507;
        public const ushort MSG6508_UPGRADE_HONOR = 6508;

        /// <summary>
        /// Inclusive id range [from, to] paired with a factory that returns the Action parsing
        /// those ids.
        /// </summary>
        private class Route
        {
            public ushort from, to;
            /// <summary>
            /// A factory rather than an instance, so the Action is fetched again on every lookup
            /// and singletons are created only when first needed.
            /// </summary>
            public Func<IAction> action;
        }

        /// <summary>
        /// The ints are cast to ushort; every range listed fits in 0–65535.
        /// </summary>
        private static Route R(int from, int to, Func<IAction> action)
        {
            return new Route { from = (ushort)from, to = (ushort)to, action = action };
        }

        /// <summary>
        /// Message id (range, inclusive) → the Action that parses it. The first match wins, so
        /// single ids inside another module's range come first.
        /// </summary>
        private static readonly List<Route> routes = new List<Route>
        {
            R(3332, 3339, () => FundAction.GetInstance()),
            R(1420, 1429, () => WarShipAwakenChallengeAction.GetInstance()),
            R(5331, 5349, () => PeakArenaAction.GetInstance()),
            R(6105, 6112, () => FundAction.GetInstance()),
            R(200, 499, () => CodeAction.GetInstance()),
            R(1000, 1099, () => PlayerAction.GetInstance()),        // ActionId
            R(1200, 1299, () => ShipHouseAction.GetInstance()),
            R(1300, 1399, () => ConstructionAction.GetInstance()),
            R(1400, 1499, () => BackpackAction.GetInstance()),      // OpCodes
            R(1500, 1599, () => OfficerAction.GetInstance()),
            R(1600, 1699, () => GuankaAction.GetInstance()),
            R(1800, 1899, () => ShipBluePrintsAction.GetInstance()),
            R(2000, 2099, () => ShopAction.GetInstance()),
            R(2100, 2199, () => ChatAction.GetInstance()),          // ChatOpCode, ManagerOpCode
            R(2300, 2399, () => ShopAction.GetInstance()),
            R(2400, 2499, () => FriendAction.GetInstance()),        // MsgID (friends)
            R(2500, 2599, () => SchoolAction.GetInstance()),        // MsgID (school)
            R(2600, 2699, () => RankAction.GetInstance()),          // MsgId
            R(2700, 2799, () => ShareMissionAction.GetInstance),    // MsgID1
            R(2800, 2899, () => GuideAction.GetInstance()),         // MessageId
            R(2900, 2999, () => MissionAction.GetInstance()),       // CommandId
            R(3200, 3299, () => VipAction.GetInstance()),
            R(3300, 3399, () => NoticeAction.GetInstance()),
            R(3400, 3499, () => SystemOptionAction.GetInstance()),
            R(3500, 3504, () => PersistTimeAction.GetInstance()),
            R(3505, 3509, () => getNextDayAction.Getinstance()),
            R(3700, 3799, () => GuildAction.GetInstance()),
            R(3800, 3899, () => GuildGuankaAction.GetInstance()),   // MessageDefine
            R(4900, 4999, () => MilitaryRankAction.GetInstance()),
            R(5300, 5399, () => ArenaAction.GetInstance()),
            R(5400, 5499, () => SailorAction.GetInstance()),
            R(5600, 5999, () => ActivityAction.GetInstance()),
            R(6100, 6199, () => LimitActivityAction.GetInstance()),
            R(6300, 6399, () => GuildWarAction.GetInstance()),
            R(6500, 6599, () => MedalAction.GetInstance()),
            R(6600, 6999, () => LimitActivityAction.GetInstance()),
            R(7200, 7499, () => ShipFactoryAction.GetInstance()),
            R(7600, 7699, () => ResourceGuankaAction.GetInstance()),
            R(8000, 8099, () => CrossServerWarAction.GetInstance()),
            R(9170, 9189, () => AdvancedShellAction.GetInstance()),
            R(9190, 9209, () => LuckyTreasureAction.GetInstance()),
            R(9600, 9699, () => CaptainExerciseAction.GetInstance()),
            // ---- the Actions written after the first commit are added below ----
            R(1100, 1199, () => WarshipAction.GetInstance()),
            R(5500, 5599, () => ClimbingAction.GetInstance()),
            R(6400, 6499, () => ChampionGameAction.GetInstance()),
            R(7700, 7799, () => InstituteAction.GetInstance()),
            R(7800, 7899, () => ArtBookAction.GetInstance()),
            R(8100, 8199, () => CrossNationUnionWarAction.GetInstance()),
            R(9700, 9709, () => GodBlessAction.GetInstance()),
            R(9710, 9729, () => LuckyDrawAction.GetInstance()),
            R(9730, 9739, () => ActiveRrewardAction.GetInstance()),
            R(9740, 9749, () => StoredValueRankingAction.f_instance),
            R(9750, 9759, () => LimitCaptainAction.GetInstance()),
            R(9760, 9769, () => MailAction.GetInstance()),
            R(9800, 9899, () => WorldBossAction.GetInstance()),
        };

        /// <summary>
        /// A request kept for resending; body is the same ByteBuffer object passed to the send.
        /// </summary>
        private class CatchMsg
        {
            public ushort msgId;
            public ushort[] replyIds;
            public ByteBuffer body;
        }

        /// <summary>Requests kept until one of their replies arrives, sent again after a reconnection.</summary>
        private static readonly List<CatchMsg> catchList = new List<CatchMsg>();
        /// <summary>
        /// False until the first Init, which therefore always clears catchList.
        /// </summary>
        private static bool inited;

        public static void Init(bool clearCatch)
        {
            // Later calls clear only when clearCatch is true, so a reconnection with false keeps
            // pending requests for ReSendCatchMsg.
            if (clearCatch || !inited) catchList.Clear();
            inited = true;
        }

        /// <summary>The Action that parses message msgId, or null.</summary>
        public static IAction GetAction(ushort msgId)
        {
            // Linear scan in list order; the first range containing msgId wins. E.g. 3335 matches
            // 3332–3339 (FundAction) before 3300–3399 (NoticeAction), and 1425 matches 1420–1429
            // before 1400–1499 (BackpackAction).
            for (int i = 0; i < routes.Count; i++)
            {
                if (msgId >= routes[i].from && msgId <= routes[i].to) return routes[i].action();
            }
            // Ids outside every range, e.g. 1700 or 3000, have no Action.
            return null;
        }

        /// <summary>Hands one message to its Action.</summary>
        public static void Dispatch(ushort msgId, ByteBuffer body)
        {
            IAction action = GetAction(msgId);
            // An unrouted message is logged and dropped; the body is not read.
            if (action == null)
            {
                Debug.LogWarning("NetMsg: no Action for message " + msgId);
                return;
            }
            action.ProcessMessage(msgId, body);
        }

        /// <summary>Sends a request; with isLoading the loading screen shows until a message comes back.</summary>
        public static bool SendMsg(ushort msgId, ByteBuffer body = null, bool isLoading = false)
        {
            // While disconnected nothing is sent and no loading screen starts.
            if (!NetManager.GetInstance().Connected)
            {
                Debug.Log("NetMsg: not connected, message " + msgId + " not sent");
                return false;
            }
            // The loading screen is ended by RecvMsg on the next message of any id, not only on
            // this request's reply.
            if (isLoading && LoadingControl.GetInstance() != null)
            {
                LoadingControl.GetInstance().StartLoading(0, false, 1f);
            }
            return NetManager.GetInstance().Send(msgId, body);
        }

        /// <summary>Sends a request and keeps it until one of replyIds arrives, so that a reconnection sends it again.</summary>
        public static bool SendMsgNeedCatchEncrypted(ushort msgId, ushort[] replyIds, ByteBuffer body, bool isLoading)
        {
            // The entry is stored before sending, so it stays queued for ReSendCatchMsg even when
            // SendMsg returns false because the client is disconnected.
            CatchMsg m = new CatchMsg();
            m.msgId = msgId;
            // Null becomes an empty array, which no received id can match, so such an entry stays
            // until Init clears the list.
            m.replyIds = replyIds ?? new ushort[0];
            m.body = body;
            // Each call adds a new entry, so sending the same request twice queues it twice.
            catchList.Add(m);
            return SendMsg(msgId, body, isLoading);
        }

        public static void ReSendCatchMsg()
        {
            // Loops over a snapshot; entries remain in catchList, so each is sent again on every
            // call until a matching reply removes it. Resends never show the loading screen.
            List<CatchMsg> list = new List<CatchMsg>(catchList);
            for (int i = 0; i < list.Count; i++)
            {
                SendMsg(list[i].msgId, list[i].body, false);
            }
        }

        /// <summary>Takes the messages that have arrived and hands each to its Action (once a frame).</summary>
        public static void RecvMsg()
        {
            NetManager net = NetManager.GetInstance();
            if (!net.Connected) return;
            foreach (KeyValuePair<ushort, ByteBuffer> msg in net.Receive())
            {
                // Runs before dispatch and removes every pending entry whose replyIds contain this
                // id. E.g. two queued requests that both expect 9704 are both dropped by one 9704.
                catchList.RemoveAll(c => Array.IndexOf(c.replyIds, msg.Key) >= 0);
                if (LoadingControl.GetInstance() != null)
                {
                    LoadingControl.GetInstance().EndLoading(0);
                }
                // An exception thrown by an Action is logged, and the loop goes on with the next
                // received message.
                try
                {
                    Dispatch(msg.Key, msg.Value);
                }
                catch (Exception e)
                {
                    Debug.LogError("NetMsg: message " + msg.Key + ": " + e);
                }
            }
        }
    }
}
