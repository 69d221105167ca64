/*
 * Turns cross-server war requests into network messages and parses the server's replies back into
 * war data, player lists and chat entries. Each Apply method fills a ByteBuffer (or sends no body)
 * and calls NetMsg.SendMsg with a request id. ProcessMessage routes each incoming id to an On
 * handler, which reads fields in a fixed wire order and passes the results to the
 * CrossServerWarController of the current player. The class keeps no war state of its own: every
 * handler reaches the controller through a property that looks it up on each access. Several
 * handlers then refresh the current panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Util;
using GameClientNet;

public class CrossServerWarAction : IAction
{
    /// <summary>
    /// Created by the first GetInstance call, which does no locking.
    /// </summary>
    static CrossServerWarAction instance;

    public static CrossServerWarAction GetInstance()
    {
        if (instance == null)
        {
            instance = new CrossServerWarAction();
        }
        return instance;
    }

    /// <summary>
    /// Picks a handler by message id and ignores any id not listed here. Handlers read from
    /// readBytes in sequence, so every read advances the buffer. Ids 8009 and 8010 both go to
    /// OnApplyRefreshEnemy.
    /// </summary>
    public void ProcessMessage(ushort msgId, Util.ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 8002:
                OnApplyCrossServerWarData(readBytes);
                break;
            case 8004:
                OnApplyCrossServerWarViewerData(readBytes);
                break;
            case 8006:
                OnApplyCrossServerWarPlayerData(readBytes);
                break;
            case 8008:
                OnApplyGiveBuff(readBytes);
                break;
            case 8009:
                OnApplyRefreshEnemy(readBytes);
                break;
            case 8010:
                OnApplyRefreshEnemy(readBytes);
                break;
            case 8012:
                OnApplyCrossServerWarFight(readBytes);
                break;
            case 8014:
                OnApplyEndFight(readBytes);
                break;
            case 8016:
                OnApplyRankData(readBytes);
                break;
            case 8018:
                OnApplyPlayerBuffNum(readBytes);
                break;
            case 8022:
                OnApplyCrossServerChatData(readBytes);
                break;
            case 8026:
                OnApplyCheckCrossServerWarOpen(readBytes);
                break;

        }
    }
    //==================================Apply Feild========================================
    #region Apply Feild
    //apply default data
    public void ApplyCrossServerWarData()
    {
        // Sends no body; the reply is parsed by OnApplyCrossServerWarData.
        NetMsg.SendMsg(8001, null, true);
    }
    public void OnApplyCrossServerWarData(ByteBuffer readBytes)
    {
        // A new object is built here instead of updating the controller's, and the controller
        // replaces its data with it. Fields that other handlers fill, such as giveBuffNum,
        // selfRank or improveAtk, go back to their defaults until those replies arrive again.
        CrossServerWarData data = new CrossServerWarData();
        readBytes.ReadByte(out data.warStateSign);
        readBytes.ReadInt16(out data.lastRank);
        readBytes.ReadByte(out data.stateSign);
        readBytes.ReadInt32(out data.openTime);
        readBytes.ReadUInt16(out data.onceImproveAtk);
        readBytes.ReadUInt16(out data.onceImproveHp);
        readBytes.ReadUInt16(out data.maxImproveProp);
        Byte playerNum;
        readBytes.ReadByte(out playerNum);
        List<CrossServerWarPlayerData> playerDataList = new List<CrossServerWarPlayerData>();
        // Each entry is one position slot, and slot i gets positionId i. An id and a name follow
        // only when sign is 1, so an empty slot uses a single byte. For example, signs 1,0,1 read
        // byte,int,string; byte; byte,int,string.
        for (int i = 0; i < playerNum; i++)
        {
            CrossServerWarPlayerData playerData = new CrossServerWarPlayerData();
            int playerId = 0;
            readBytes.ReadByte(out playerData.sign);
            if (playerData.IsPlayerInPosition)
            {
                readBytes.ReadInt32(out playerId);
                readBytes.ReadStringByInt16(out playerData.playerName);
            }
            playerData.positionId = (Byte)i;
            // An empty slot keeps playerId 0, so its id string is "0".
            playerData.playerId = playerId.ToString();
            if (!playerData.IsPlayerInPosition)
            {
                // For each empty slot, sets to 0 a PlayerPrefs int whose key is the local player
                // id, then "_CSW_", then the slot. For example, id 42 and slot 3 give the key
                // "42_CSW_3".
                PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "_CSW_" + playerData.positionId, 0);
            }
            playerDataList.Add(playerData);
        }
        data.GetCorssServerWarPlayerDataList().Clear();
        data.GetCorssServerWarPlayerDataList().AddRange(playerDataList);
        // The controller stores this object and sets its open-time countdown from data.openTime.
        crossServerWarController.OnApplyCrossServerWarData(data);
    }
    //apply viewer data
    public void ApplyCrossServerWarViewerData()
    {
        NetMsg.SendMsg(8003, null, true);
    }
    public void OnApplyCrossServerWarViewerData(ByteBuffer readBytes)
    {
        // Writes into the controller's current data object. Before an 8002 reply has arrived, that
        // object is the default one the controller was created with.
        CrossServerWarData data = crossServerWarController.crossServerWarData;
        readBytes.ReadByte(out data.giveBuffNum);
        readBytes.ReadByte(out data.maxGiveBuffNum);
        readBytes.ReadUInt16(out data.giveBuffCostDiamond);
        readBytes.ReadByte(out data.chatCostDiamond);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    //apply player data
    public void ApplyCrossServerWarPlayerData()
    {
        NetMsg.SendMsg(8005, null, true);
    }
    public void OnApplyCrossServerWarPlayerData(ByteBuffer readBytes)
    {
        // Reads rank and end time, then keeps parsing the same buffer with OnApplyPlayerBuffNum
        // and OnApplyCrossServerWarViewerData. The reply therefore carries those two layouts
        // appended in that order, and each of them also refreshes the current panel.
        CrossServerWarData data = crossServerWarController.crossServerWarData;
        readBytes.ReadUInt16(out data.selfRank);
        readBytes.ReadInt32(out data.warEndTime);
        // Adds one to the received rank, so 0 is stored as 1. Every rank parsed in this class gets
        // the same shift.
        data.selfRank++;
        OnApplyPlayerBuffNum(readBytes);
        OnApplyCrossServerWarViewerData(readBytes);
        // Starts the end countdown; when it finishes, the controller's endTime.onFinish requests
        // the war data again.
        crossServerWarController.endTime.currentTimeByDouble = data.warEndTime;
    }
    //apply give buff op
    public void ApplyGiveBuff(string targetId)
    {
        // The body is only the target id, written with an Int16 length prefix.
        ByteBuffer strFootprint = new ByteBuffer();
        strFootprint.WriteStringByInt16(targetId);
        NetMsg.SendMsg(8007, strFootprint, true);
    }
    //apply give buff op
    public void OnApplyGiveBuff(ByteBuffer readBytes)
    {
        // The reply carries a target id, the updated count of buffs given, and a reward list that
        // OnApplyGiveBuffReward parses from the rest of the buffer.
        CrossServerWarData data = crossServerWarController.crossServerWarData;
        string targetId;
        readBytes.ReadStringByInt16(out targetId);
        readBytes.ReadByte(out data.giveBuffNum);
        OnApplyGiveBuffReward(readBytes);
        CrossServerRankPanel panel = PanelManager.GetInstance().GetPanel(Config.CrossServerRankPanel) as CrossServerRankPanel;
        if (panel != null && panel.gameObject.activeSelf == true)
        {
            // When the rank panel is visible, asks again for the page it shows. The start is
            // (currentRankPage - 1) * cellOfPage, so page 3 at 20 per page asks from entry 40.
            int startId = (crossServerWarController.currentRankPage - 1) * crossServerWarController.cellOfPage;
            crossServerWarController.ApplyRankData(startId, panel.serverToggle.value);
        }
        CrossServerBattleFieldPanel BattlePanel = PanelManager.GetInstance().GetPanel(Config.CrossServerBattleFieldPanel) as CrossServerBattleFieldPanel;
        if (BattlePanel != null && BattlePanel.gameObject.activeSelf == true)
        {
            // The battle field panel shows a short list, so it asks again for only the first 10
            // entries.
            crossServerWarController.ApplyRankData(0, BattlePanel.toggleSelfServer.value, 10);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    //apply refresh enemy
    public void ApplyRefreshEnemy()
    {
        NetMsg.SendMsg(8009, null, true);
    }
    public void OnApplyRefreshEnemy(ByteBuffer readBytes)
    {
        // Reads a byte count, then for each enemy reads id, name, icon, level, rank and fight
        // power. The list replaces the controller's enemy list.
        byte count;
        readBytes.ReadByte(out count);
        List<CrossServerWarPlayerData> enemyList = new List<CrossServerWarPlayerData>();
        for (int i = 0; i < count; i++)
        {
            CrossServerWarPlayerData data = new CrossServerWarPlayerData();
            readBytes.ReadStringByInt16(out data.playerId);
            readBytes.ReadStringByInt16(out data.playerName);
            readBytes.ReadByte(out data.playerIcon);
            readBytes.ReadByte(out data.playerLv);
            readBytes.ReadUInt16(out data.playerRank);
            readBytes.ReadInt32(out data.playerFightPower);
            data.playerRank++;
            enemyList.Add(data);
        }
        crossServerWarController.OnApplyRefreshEnemy(enemyList);
    }
    //apply cross server war fight
    public void ApplyCrossServerWarFight(string targetId)
    {
        ByteBuffer strFootprint = new ByteBuffer();
        strFootprint.WriteStringByInt16(targetId);
        NetMsg.SendMsg(8011, strFootprint, true);
    }
    //apply cross server war fight
    public void OnApplyCrossServerWarFight(ByteBuffer readBytes)
    {
        // Fight reply: target id, ship count, each ship parsed by WarshipAction for a separate
        // fight player built for the enemy, then that player's block, then the enemy's attack and
        // hp improvement values.
        string targetId;
        readBytes.ReadStringByInt16(out targetId);
        Byte shipNum;
        readBytes.ReadByte(out shipNum);
        List<AbsWarship> enemyShipList = new List<AbsWarship>();
        Player player = WarshipAction.GetInstance().CreateFightPlayer();
        for (int i = 0; i < shipNum; i++)
        {
            AbsWarship oShip = WarshipAction.GetInstance().OnApplyEnemyShipData(readBytes, player);
            if (oShip != null)
            {
                // Ships get their team position in read order, and the first one read is made
                // flagship. A null result from the parser still takes a slot in the list.
                oShip.posInTeam = i;
                if (i == 0)
                {
                    oShip.SetFlagShip(true);
                }
            }
            enemyShipList.Add(oShip);
        }
        WarshipAction.GetInstance().OnApplyEnemyPlayer(readBytes, player);
        // The two improvement values are stored on the enemy fight player's own war handler, not
        // on the local player's controller.
        CrossServerWarController crossWarController = player.GetHandler(HandlerType.CrossServerWar) as CrossServerWarController;
        ushort improveAtk;
        readBytes.ReadUInt16(out improveAtk);
        ushort improveHp;
        readBytes.ReadUInt16(out improveHp);
        crossWarController.crossServerWarData.improveAtk = improveAtk;
        crossWarController.crossServerWarData.improveHp = improveHp;
        WarshipController.RefreshSpellBuff(enemyShipList, enemyShipList);
        // The controller attaches these ships to the matching enemy and starts the battle only if
        // the list is not empty.
        crossServerWarController.OnApplyCrossServerWarFight(targetId, enemyShipList);
    }
    //apply end fight
    public void ApplyEndFight(string targetId, int selfTotalHp, int enemyTotalHp)
    {
        // Body: target id, own and enemy hp totals, then the id and damage of the own ship with
        // the largest single hit, or two zeros when there is no such ship.
        ByteBuffer strFootprint = new ByteBuffer();
        strFootprint.WriteStringByInt16(targetId);
        strFootprint.WriteInt32(selfTotalHp);
        strFootprint.WriteInt32(enemyTotalHp);
        AbsWarship mvpShip = battleController.GetMyOnceMaxDamageShip();

        if (mvpShip != null)
        {
            strFootprint.WriteInt32(mvpShip.id);
            strFootprint.WriteInt32(mvpShip.onceMaxDamage);
        }
        else
        {
            strFootprint.WriteInt32(0);
            strFootprint.WriteInt32(0);
        }
        // Sent with SendMsgNeedCatchEncrypted, listing 8014, the reply id handled by
        // OnApplyEndFight.
        NetMsg.SendMsgNeedCatchEncrypted(8013, new ushort[] { 8014 }, strFootprint, true);
    }
    //apply end fight
    public void OnApplyEndFight(ByteBuffer readBytes)
    {
        CrossServerWarData data = crossServerWarController.crossServerWarData;
        int selfRank;
        Byte isWin;
        readBytes.ReadByte(out isWin);
        readBytes.ReadInt32(out selfRank);
        // The rank arrives as a 32-bit int. It is shifted by one and cast to ushort, so values
        // above 65534 wrap.
        data.selfRank = (ushort)(selfRank + 1);
        // Only a byte of exactly 1 counts as a win; any other value is stored as a loss.
        if (isWin == 1)
        {
            crossServerWarController.isPlayerWin = true;
        }
        else
        {
            crossServerWarController.isPlayerWin = false;
        }
        // Both the rank and the result are stored before the balance panel is shown.
        PanelManager.GetInstance().ShowPanel(Config.CrossServerFightBalancePanel, false, false);
    }
    //apply rank data
    public void ApplyRankData(int startId, int length, bool isSelfServer)
    {
        ByteBuffer strFootprint = new ByteBuffer();
        strFootprint.WriteInt32(startId);
        strFootprint.WriteInt32(length);
        // After start and length, the server choice is sent as one byte, 1 or 0.
        if (isSelfServer)
        {
            strFootprint.WriteByte(1);
        }
        else
        {
            strFootprint.WriteByte(0);
        }
        NetMsg.SendMsg(8015, strFootprint, true);
    }
    //apply rank data
    public void OnApplyRankData(ByteBuffer readBytes)
    {
        int ArrayLenth;
        // The first int is the total number of ranked players, which the controller uses for the
        // page count. The second int is how many entries follow in this reply.
        readBytes.ReadInt32(out ArrayLenth);

        int playerNum;
        readBytes.ReadInt32(out playerNum);
        List<CrossServerWarPlayerData> rankDataList = new List<CrossServerWarPlayerData>();
        for (int i = 0; i < playerNum; i++)
        {
            CrossServerWarPlayerData playerData = new CrossServerWarPlayerData();
            readBytes.ReadUInt16(out playerData.playerRank);
            readBytes.ReadStringByInt16(out playerData.playerId);
            readBytes.ReadStringByInt16(out playerData.playerName);
            readBytes.ReadInt32(out playerData.receiveBuffNum);
            playerData.playerRank++;
            rankDataList.Add(playerData);
        }
        crossServerWarController.OnApplyRankData(ArrayLenth, rankDataList);
    }
    //apply player buff num
    public void ApplyPlayerBuffNum()
    {
        NetMsg.SendMsg(8017, null, true);
    }
    //apply player buff num
    public void OnApplyPlayerBuffNum(ByteBuffer readBytes)
    {
        CrossServerWarData data = crossServerWarController.crossServerWarData;
        readBytes.ReadInt32(out data.receiveBuffNum);
        readBytes.ReadUInt16(out data.improveAtk);
        readBytes.ReadUInt16(out data.improveHp);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    //apply cross server chat,coN:聊天内容
    public void ApplyCrossServerChat(string context)
    {
        ByteBuffer strFootprint = new ByteBuffer();
        strFootprint.WriteStringByInt16(context);
        NetMsg.SendMsg(8019, strFootprint, true);
    }

    //apply cross server chat data
    public void ApplyCrossServerChatData(int index, int length)
    {
        ByteBuffer strFootprint = new ByteBuffer();
        strFootprint.WriteInt32(index);
        strFootprint.WriteInt32(length);
        NetMsg.SendMsg(8021, strFootprint, true);
    }

    //apply cross server chat data
    public void OnApplyCrossServerChatData(ByteBuffer readBytes)
    {
        int chatCount;
        readBytes.ReadInt32(out chatCount);
        List<CrossServerWarChatInfo> chatInfoList = new List<CrossServerWarChatInfo>();
        // Each entry starts with an index, an int that is read and set aside, and a type byte. The
        // fields that follow depend on the type, and a type outside the four cases reads nothing
        // more before the next entry.
        for (int i = 0; i < chatCount; i++)
        {
            CrossServerWarChatInfo data = new CrossServerWarChatInfo();
            readBytes.ReadInt32(out data.index);
            int _nuse;
            readBytes.ReadInt32(out _nuse);
            readBytes.ReadByte(out data.chatType);
            switch ((CrossServerWarChatType)data.chatType)
            {
                case CrossServerWarChatType.CHAT:
                    readBytes.ReadStringByInt16(out data.playerName);
                    readBytes.ReadStringByInt16(out data.text);
                    break;
                case CrossServerWarChatType.FIGHT_REPORT:
                    readBytes.ReadStringByInt16(out data.playerName);
                    readBytes.ReadStringByInt16(out data.targetName);
                    readBytes.ReadInt32(out data.playerRank);
                    data.playerRank++;
                    break;
                case CrossServerWarChatType.RECEIVE_BUFF:
                    readBytes.ReadStringByInt16(out data.playerName);
                    readBytes.ReadStringByInt16(out data.targetName);
                    break;
                case CrossServerWarChatType.NOTICE:
                    readBytes.ReadStringByInt16(out data.text);
                    break;
            }
            chatInfoList.Add(data);
        }
        // The controller appends these entries to its full chat history instead of replacing it.
        crossServerWarController.OnApplyCrossServerChatData(chatInfoList);
    }
    //显示奖励
    public void OnApplyGiveBuffReward(ByteBuffer readBytes)
    {
        // Reads a byte count, then type, id and amount for each reward, and shows them all as
        // added items.
        Byte rewardNum = 0;
        readBytes.ReadByte(out rewardNum);
        List<RewardData> rewardDataList = new List<RewardData>();
        for (int i = 0; i < rewardNum; i++)
        {
            RewardData rewardData = new RewardData();
            readBytes.ReadByte(out rewardData.rewardType);
            readBytes.ReadUInt16(out rewardData.rewardId);
            readBytes.ReadInt32(out rewardData.rewardCount);
            rewardDataList.Add(rewardData);
        }
        TipManager.GetInstance().ShowAddItem(rewardDataList);
    }
    #endregion

    //apply check cross war open
    public void ApplyCheckCrossServerWarOpen()
    {
        NetMsg.SendMsg(8025, null, true);
    }
    public void OnApplyCheckCrossServerWarOpen(ByteBuffer readBytes)
    {
        // The controller's IsBuildingOpen is true only when this byte is 1.
        readBytes.ReadByte(out crossServerWarController.openSign);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    //==================================Get Feild========================================
    #region Get Feild
    CrossServerWarController crossServerWarController
    {
        get
        {
            // The handler is looked up on every access, so it follows whichever player GameManager
            // holds. The result is null if that handler is missing or of another type.
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossServerWar) as CrossServerWarController;
        }
    }

    WarshipController warshipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }

    BattleController battleController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        }
    }
    #endregion
}
