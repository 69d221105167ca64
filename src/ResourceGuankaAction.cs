/*
 * Handles the resource stage network traffic. Each Apply method writes a request into a ByteBuffer
 * and sends it. ProcessMessage routes each reply id to the matching On handler, which reads fields
 * in the exact order the server wrote them. Replies update the ResourceGuankaController, fetched
 * from the current player on every access, so the stage list, reward list, experience and
 * remaining times live there. Success and failure replies open the end panel, start-battle replies
 * hand off to the BattleController, and info and sweep replies refresh the current panel. In the
 * America area, results and sweeps also report stage type and energy cost to the SDK, which reads
 * CurInfo, so CurInfo must be set.
 */
using System.Collections.Generic;
using UnityEngine;
using Util;

public class ResourceGuankaAction : IAction
{
    #region 单实例方法
    /// <summary>
    /// Shared instance, created on the first GetInstance call; the constructor is public, so other
    /// code can still make separate instances.
    /// </summary>
    private static ResourceGuankaAction instance;

    public ResourceGuankaAction() { }

    public static ResourceGuankaAction GetInstance()
    {
        if (instance == null)
        {
            instance = new ResourceGuankaAction();
        }
        return instance;
    }

    #endregion
    private ResourceGuankaController resourceGuankaController
    {
        get
        {
            // Looked up on each access, so it follows whatever player GameManager currently holds;
            // the as-cast yields null if the handler has another type.
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ResourceGuanka) as ResourceGuankaController;
        }
    }

    private BattleController battleController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        // Reply ids not listed here are ignored without any effect.
        switch (msgId)
        {
            //收到资源关卡信息协议
            case 7602:
                OnApplyInfo(readBytes);
                break;
            //开始资源关卡战斗的回应
            case 7604:
                OnApplyStartBattle(readBytes);
                break;
            //打完资源关卡成功的回应
            case 7606:
                OnApplyBattleSucess(readBytes);
                break;
            //打完资源关卡失败的回应
            case 7608:
                OnApplyBattleFaild(readBytes);
                break;
            //扫荡的回应
            case 7610:
                OnApplySweep(readBytes);
                break;
        }
    }

    /// <summary>
    /// 资源关卡信息
    /// </summary>
    public void ApplyInfo(byte type)
    {
        ByteBuffer writeBuffer = new ByteBuffer();
        writeBuffer.WriteByte(type);
        // The reply arrives as 7602 and is parsed by OnApplyInfo.
        GameClientNet.NetMsg.SendMsg(7601,writeBuffer, true);
    }

    public void OnApplyInfo(ByteBuffer readBytes)
    {
        // The list is rebuilt from scratch on every reply, so stages the server leaves out
        // disappear from it.
        resourceGuankaController.InfoList.Clear();
        byte count;
        // The entry count is one byte, so a reply holds at most 255 stages; each entry is a byte
        // type, a ushort stage id and a byte of remaining times.
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            byte type;
            readBytes.ReadByte(out type);
            ushort guankaId;
            readBytes.ReadUInt16(out guankaId);
            byte times;
            readBytes.ReadByte(out times);
            // Static stage data comes from the pool by id; the reply only supplies the remaining
            // times.
            ResourceGuankaInfo info = ResourceGuankaPool.GetInfo((short)guankaId);
            info.times = times;
            resourceGuankaController.InfoList.Add(info);
        }
        // Sorting uses ResourceGuankaInfo.CompareTo, lowest quality first; for example qualities
        // 3, 1, 2 end up as 1, 2, 3.
        resourceGuankaController.InfoList.Sort();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 开始资源关卡战斗
    /// </summary>
    public void ApplyStartBattle(byte type, short id)
    {
        ByteBuffer writeBuffer = new ByteBuffer();
        writeBuffer.WriteByte(type);
        writeBuffer.WriteInt16(id);
        // The reply 7604 is handled by OnApplyStartBattle.
        GameClientNet.NetMsg.SendMsg(7603,writeBuffer, true);
    }


    public void OnApplyStartBattle(ByteBuffer readBytes)
    {
        byte type;
        readBytes.ReadByte(out type);
        ushort Id;
        readBytes.ReadUInt16(out Id);
        // The mode is assigned before StartBattle, so the battle starts already flagged as a
        // resource stage.
        battleController.battleMode = BattleMode.ResourceGuanka;
        battleController.StartBattle();
    }

    /// <summary>
    /// 胜利
    /// </summary>
    public void ApplyBattleSucess(byte type, short id)
    {
        ByteBuffer writeBuffer = new ByteBuffer();
        writeBuffer.WriteByte(type);
        writeBuffer.WriteInt16(id);
        // Both result reply ids, 7606 and 7608, are passed along with the request; ProcessMessage
        // routes whichever one comes back.
        GameClientNet.NetMsg.SendMsgNeedCatchEncrypted(7605, new ushort[] { 7606, 7608 }, writeBuffer, false);
    }

    public void OnApplyBattleSucess(ByteBuffer readBytes)
    {
        // Rewards from any earlier result are dropped first, so the end panel only sees this
        // battle's rewards.
        resourceGuankaController.RewardList.Clear();

        byte type;
        readBytes.ReadByte(out type);
        ushort Id;
        readBytes.ReadUInt16(out Id);

        byte times;
        readBytes.ReadByte(out times);
        // Precondition: this stage must already be in InfoList from an earlier info reply;
        // otherwise GetInfo returns null here.
        resourceGuankaController.GetInfo((short)Id).times = times;

        int Exp;
        readBytes.ReadInt32(out Exp);
        resourceGuankaController.ExpNum = Exp;

        // Currency block: a byte count, then for each entry a byte currency id and an int32
        // amount, stored as rewardType 1, which GetCurrencyData filters on.
        byte num;
        readBytes.ReadByte(out num);
        for (int i = 0; i < num; i++)
        {
            RewardData Reward = new RewardData();
            Reward.rewardType = 1;
            byte type1;
            readBytes.ReadByte(out type1);
            Reward.rewardId = type1;
            int id;
            readBytes.ReadInt32(out id);
            Reward.rewardCount = id;
            resourceGuankaController.RewardList.Add(Reward);
        }

        // Item block: a ushort count, then for each entry a ushort item id and a ushort count,
        // stored as rewardType 3, which GetItemData filters on.
        ushort itemNum;
        readBytes.ReadUInt16(out itemNum);
        for (int i = 0; i < itemNum; i++)
        {
            RewardData Reward = new RewardData();
            Reward.rewardType = 3;

            ushort type1;
            readBytes.ReadUInt16(out type1);
            Reward.rewardId = (ushort)type1;

            ushort num1;
            readBytes.ReadUInt16(out num1);
            Reward.rewardCount = num1;
            resourceGuankaController.RewardList.Add(Reward);
        }
        //是否第一次通关
        if (PlayerPrefs.GetInt(GameManager.GetInstance().GetPlayer().id + "ResourceGuanka" + type + Id) == 0)
        {
            PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "ResourceGuanka" + type + Id, 1);
         }

        // The panel is opened only after RewardList is filled, because its goods display reads
        // that list.
        PanelManager.GetInstance().ShowPanel(Config.ResourceGuanakEndPanel, false, true);

        // Only types 1 to 3 are reported, and any other type sends nothing; the energy value comes
        // from CurInfo, not from the reply.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            if (type == 1)
            {
                DraviTraGameSDK.submitExtendData("resource1",
                    GameManager.GetInstance().GetPlayer().level,
                    GameManager.GetInstance().GetPlayer().LastExp,
                    resourceGuankaController.CurInfo.needEnergy,
                    0,
                    0,
                    0,
                    0);
            }
            else if (type == 2)
            {
                DraviTraGameSDK.submitExtendData("resource2",
                   GameManager.GetInstance().GetPlayer().level,
                   GameManager.GetInstance().GetPlayer().LastExp,
                   resourceGuankaController.CurInfo.needEnergy,
                   0,
                   0,
                   0,
                   0);
            }
            else if (type == 3)
            {
                DraviTraGameSDK.submitExtendData("resource3",
                   GameManager.GetInstance().GetPlayer().level,
                   GameManager.GetInstance().GetPlayer().LastExp,
                   resourceGuankaController.CurInfo.needEnergy,
                   0,
                   0,
                   0,
                   0);
            }
        }
    }

    /// <summary>
    /// 失败
    /// </summary>
    public void ApplyBattleFaild(byte type, short id)
    {
        ByteBuffer writeBuffer = new ByteBuffer();
        writeBuffer.WriteByte(type);
        writeBuffer.WriteInt16(id);
        // Uses the same pair of reply ids as the success request.
        GameClientNet.NetMsg.SendMsgNeedCatchEncrypted(7607, new ushort[] { 7606, 7608 }, writeBuffer, false);
    }

    /// <summary>
    /// The failure reply carries only a type and a stage id; RewardList, times and ExpNum are left
    /// unchanged.
    /// </summary>
    public void OnApplyBattleFaild(ByteBuffer readBytes)
    {
        byte type;
        readBytes.ReadByte(out type);

        ushort Id;
        readBytes.ReadUInt16(out Id);

        // The panel chooses the win or lose view from BattleController.IsWin, not from which reply
        // arrived.
        PanelManager.GetInstance().ShowPanel(Config.ResourceGuanakEndPanel, false, true);

        if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            if (type == 1)
            {
                DraviTraGameSDK.submitExtendData("resource1",
                    GameManager.GetInstance().GetPlayer().level,
                    GameManager.GetInstance().GetPlayer().LastExp,
                    resourceGuankaController.CurInfo.needEnergy,
                    0,
                    0,
                    0,
                    0);
            }
            else if (type == 2)
            {
                DraviTraGameSDK.submitExtendData("resource2",
                   GameManager.GetInstance().GetPlayer().level,
                   GameManager.GetInstance().GetPlayer().LastExp,
                   resourceGuankaController.CurInfo.needEnergy,
                   0,
                   0,
                   0,
                   0);
            }
            else if (type == 3)
            {
                DraviTraGameSDK.submitExtendData("resource3",
                   GameManager.GetInstance().GetPlayer().level,
                   GameManager.GetInstance().GetPlayer().LastExp,
                   resourceGuankaController.CurInfo.needEnergy,
                   0,
                   0,
                   0,
                   0);
            }
        }
    }

    /// <summary>
    /// 扫荡
    /// </summary>
    public void ApplySweep(byte type, short id)
    {
        ByteBuffer writeBuffer = new ByteBuffer();
        writeBuffer.WriteByte(type);
        writeBuffer.WriteInt16(id);
        // The reply 7610 is handled by OnApplySweep.
        GameClientNet.NetMsg.SendMsg(7609,writeBuffer, true);
    }

    public void OnApplySweep(ByteBuffer readBytes)
    {
        byte TimesNum = 0;
        byte num = 0;
        // One byte gives the number of sweep runs, and each run is read in full before the next
        // one.
        readBytes.ReadByte(out TimesNum);
        List<FightResult> results = new List<FightResult>();
        for (int i = 0; i < TimesNum; i++)
        {
            FightResult result = new FightResult();
            // Adds i + 1 to FightTimes, so the runs are numbered from 1 when the field starts at
            // zero.
            result.FightTimes += (i + 1);
            results.Add(result);

            // Every sweep run is recorded as a win.
            result.isWin = true;

            // Each run starts with an int32 amount, stored as currency id 7. The counted currency
            // and item blocks follow it, with the same layouts as in the success reply.
            RewardData Reward = new RewardData();
            Reward.rewardType = 1;
            Reward.rewardId = 7;
            readBytes.ReadInt32(out Reward.rewardCount);

            readBytes.ReadByte(out num);
            result.AddReward(Reward);
            for (int j = 0; j < num; j++)
            {
                RewardData Reward1 = new RewardData();
                Reward1.rewardType = 1;
                byte type;
                readBytes.ReadByte(out type);
                Reward1.rewardId = type;
                readBytes.ReadInt32(out Reward1.rewardCount);
                result.AddReward(Reward1);
            }

            ushort itemNum = 0;
            readBytes.ReadUInt16(out itemNum);
            for (int j = 0; j < itemNum; j++)
            {
                RewardData Reward1 = new RewardData();
                Reward1.rewardType = 3;
                readBytes.ReadUInt16(out Reward1.rewardId);
                ushort num1;
                readBytes.ReadUInt16(out num1);
                Reward1.rewardCount = num1;
                result.AddReward(Reward1);
            }
        }
        // The remaining times come after all the runs and are written to CurInfo, so CurInfo must
        // be the stage that was swept.
        byte times;
        readBytes.ReadByte(out times);
        resourceGuankaController.CurInfo.times = times;


        TipManager.GetInstance().ShowSweep(results);
        PanelManager.GetInstance().RefrushCurrentPanel();

        if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            // The stage type is taken from CurInfo here, because the sweep reply does not carry
            // one.
            if (resourceGuankaController.CurInfo.type == 1)
            {
                DraviTraGameSDK.submitExtendData("resource1",
                    GameManager.GetInstance().GetPlayer().level,
                    GameManager.GetInstance().GetPlayer().LastExp,
                    resourceGuankaController.CurInfo.needEnergy,
                    0,
                    0,
                    0,
                    0);
            }
            else if (resourceGuankaController.CurInfo.type == 2)
            {
                DraviTraGameSDK.submitExtendData("resource2",
                   GameManager.GetInstance().GetPlayer().level,
                   GameManager.GetInstance().GetPlayer().LastExp,
                   resourceGuankaController.CurInfo.needEnergy,
                   0,
                   0,
                   0,
                   0);
            }
            else if (resourceGuankaController.CurInfo.type == 3)
            {
                DraviTraGameSDK.submitExtendData("resource3",
                   GameManager.GetInstance().GetPlayer().level,
                   GameManager.GetInstance().GetPlayer().LastExp,
                   resourceGuankaController.CurInfo.needEnergy,
                   0,
                   0,
                   0,
                   0);
            }
        }
    }
}
