/*
 * Handles the guild Guanka network exchange. Each Apply method writes a request through NetMsg,
 * and ProcessMessage routes the matching reply id to an On method. That method reads the
 * ByteBuffer field by field into the shared GuildGuankaController, then refreshes or opens a
 * panel. Reads are strictly sequential, so every field the server writes must be read in the same
 * order and width, even when its value is discarded. A battle runs ApplyStartBattle and then
 * ApplyEndBattle, and ApplyReward follows a card click that has set RewardPos.
 */
using System.Collections.Generic;
using UnityEngine;
using Util;
using GameClientNet;

public class GuildGuankaAction : IAction
{
    /// <summary>
    /// 单例
    /// </summary>
    private static GuildGuankaAction instance;

    /// <summary>
    /// Lazily creates the single shared instance on the first call.
    /// </summary>
    public static GuildGuankaAction GetInstance()
    {
        if (instance == null)
        {
            instance = new GuildGuankaAction();
        }
        return instance;
    }

    #region 接受消息
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        // Reply ids not listed here are ignored.
        switch (msgId)
        {
            case (ushort)MessageDefine.GUILD_GUANKA_INFO_GET_START:
                OnApplyInfo(readBytes);
                break;
            case (ushort)MessageDefine.GUILD_GUANKA_DAMAGE_START:
                OnApplyStartBattle(readBytes);
                break;
            case (ushort)MessageDefine.GUILD_GUANKA_DAMAGE_END:
                OnApplyEndBattle(readBytes);
                break;
            case (ushort)MessageDefine.GUILD_GUANKA_REWARD_RANK_CHECK_START:
                OnApplyCheckReward(readBytes);
                break;
            case (ushort)MessageDefine.GUILD_GUANKA_REWARD_GET_START:
                OnApplyReward(readBytes);
                break;
            case (ushort)MessageDefine.GUILD_GUANKA_RANK_START:
                OnApplyRank(readBytes);
                break;
            case (ushort)MessageDefine.GUILD_GUANKA_RANK_CHECK_START:
                OnApplyCheckRank(readBytes);
                break;
            case (ushort)MessageDefine.GUILD_GUANKA_BUY_TIMES_START:
                OnApplyBuyTimes(readBytes);
                break;
        }
    }

    #region 军团副本关键数据
    public void ApplyInfo()
    {
        // IsHaveData is cleared before sending and set back to true only after OnApplyInfo has
        // parsed the whole reply, so panels can tell pending data from loaded data.
        guildGuankaController.IsHaveData = false;
        NetMsg.SendMsg((ushort)MessageDefine.GUILD_GUANKA_INFO_GET_REQ, null, true);
    }
    public void OnApplyInfo(ByteBuffer buffer)
    {
        // Per-stage state and the progress ranking are both rebuilt from scratch on each reply.
        guildGuankaController.ReSetListData();
        guildGuankaController.ProgressRankList.Clear();
        byte MaxNum;
        buffer.ReadByte(out MaxNum);
        for (int i = 0; i < MaxNum; i++)
        {
            ushort id;
            buffer.ReadUInt16(out id);
            GuildGuankaData data = guildGuankaController.GetGuankaData(id);
            byte isOpen;
            buffer.ReadByte(out isOpen);
            /// 0是关闭 1是开启 2是领取了奖励
            byte isGetReward;
            buffer.ReadByte(out isGetReward);
            // State becomes 0 when the stage is closed. Otherwise it is 1 if the reward is not yet
            // taken and 2 once taken. For example, isOpen 1 with isGetReward 0 gives State 1,
            // which CardItem treats as openable.
            if (isOpen == 0)
            {
                //关闭
                data.State = 0;
            }
            else
            {
                if (isGetReward == 0)
                {
                    //没有领取奖励
                    data.State = 1;
                }
                else
                {
                    //领取了奖励
                    data.State = 2;
                }
            }
            float hp;
            buffer.ReadFloat(out hp);
            // The float hp is truncated toward zero, so 12.9 is stored as 12.
            data.hp = (int)hp;
            // The entry read last becomes LastGuankaData; with MaxNum 0 the field is left
            // unchanged.
            if (i == MaxNum - 1)
            {
                guildGuankaController.LastGuankaData = data;
            }
        }

        //排名的刷新	

        byte rankNum;
        buffer.ReadByte(out rankNum);

        for (int i = 0; i < rankNum; i++)
        {
            GuildProgressRankData temp = new GuildProgressRankData();

            int memberID;
            buffer.ReadInt32(out memberID);
            temp.id = memberID;
            // Rank is the zero-based position in the reply order.
            temp.Rank = i;
            string name;
            buffer.ReadStringByInt16(out name);
            temp.Name = name;
            int progress;
            buffer.ReadInt32(out progress);
            temp.Progress = progress;

            long damage;
            // The damage value is read only to advance the buffer; skipping the read would
            // misalign every later field.
            buffer.ReadInt64(out damage);

            guildGuankaController.ProgressRankList.Add(temp);
        }

        byte count;
        buffer.ReadByte(out count);
        byte restcount;
        buffer.ReadByte(out restcount);
        ushort diamond;
        buffer.ReadUInt16(out diamond);

        guildGuankaController.ChallengeNum = count;
        guildGuankaController.RestChallengeNum = restcount;
        guildGuankaController.BuyNeedDiaNum = diamond;
        guildGuankaController.IsHaveData = true;
        // The refresh comes last, after IsHaveData is true, so the redrawn panel sees the complete
        // data.
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion

    #region 开始攻打
    public void ApplyStartBattle(short id)
    {
        ByteBuffer writer = new ByteBuffer();
        // The stage id is sent as a 16-bit value.
        writer.WriteInt16(id);
        NetMsg.SendMsg((ushort)MessageDefine.GUILD_GUANKA_DAMAGE_START_REQ, writer, true);
    }
    public void OnApplyStartBattle(ByteBuffer buffer)
    {
        ushort id;
        buffer.ReadUInt16(out id);
        byte shipcount;
        buffer.ReadByte(out shipcount);
        // The enemy list is cleared before the ship loop so a new battle never inherits ships from
        // the previous one.
        guildGuankaController.EnemyShipList.Clear();

        for (int i = 0; i < shipcount; i++)
        {
            int shipid;
            buffer.ReadInt32(out shipid);
            int hp;
            buffer.ReadInt32(out hp);
            // Ships with hp 0 or less are skipped, but the loop index still serves as the
            // position. With hp values 5, 0 and 7, ships are added at positions 0 and 2.
            if (hp > 0)
            {
                guildGuankaController.AddEnemyShip(shipid, i, hp);
            }
        }
        // The mode is set before StartBattle so the battle starts in guild Guanka mode.
        battleController.battleMode = BattleMode.GuildGuanka;
        battleController.StartBattle();
    }
		
    #endregion

    #region 结束攻打

    public void ApplyEndBattle(short id, List<GuildGuankaShip> shiplist)
    {
        ByteBuffer writer = new ByteBuffer();
        writer.WriteInt16(id);
        // The layout is the stage id, then the ship count as one byte, then a position byte and a
        // damage int per ship. It ends with the id and onceMaxDamage of the ship with the highest
        // single hit.
        writer.WriteByte((byte)shiplist.Count);
        for (int i = 0; i < shiplist.Count; i++)
        {
            writer.WriteByte((byte)shiplist[i].pos);
            writer.WriteInt32(shiplist[i].GetDamageHp());
        }

        AbsWarship ship = battleController.GetMyOnceMaxDamageShip();

        // With no such ship, two zero ints keep the message layout the same.
        if (ship != null)
        {
            writer.WriteInt32(ship.id);
            writer.WriteInt32(ship.onceMaxDamage);
        }
        else
        {
            writer.WriteInt32(0);
            writer.WriteInt32(0);
        }

        // The reply id GUILD_GUANKA_DAMAGE_END is passed in an array alongside the request id.
        NetMsg.SendMsgNeedCatchEncrypted((ushort)MessageDefine.GUILD_GUANKA_DAMAGE_END_REQ, new ushort[]{(ushort)MessageDefine.GUILD_GUANKA_DAMAGE_END}, writer, true);
    }
    public void OnApplyEndBattle(ByteBuffer buffer)
    {
        byte result;
        // result and onceMaxHurt are read only to reach the reward fields that follow.
        buffer.ReadByte(out result);

        int onceMaxHurt;
        buffer.ReadInt32(out onceMaxHurt);
        RewardData reward = new RewardData();
        byte type;
        buffer.ReadByte(out type);
        int rewardid;
        buffer.ReadInt32(out rewardid);
        int count;
        buffer.ReadInt32(out count);
        reward.rewardType = type;
        // The reward id arrives as an int and is narrowed to ushort.
        reward.rewardId = (ushort)rewardid;
        reward.rewardCount = count;
        guildGuankaController.KillReward = reward;
        PanelManager.GetInstance().ShowPanel(Config.GuildGuankaEndPanel, false, true);
    }
    #endregion

    #region 查看奖励排行
    public void ApplyCheckReward(short id)
    {
        ByteBuffer writer = new ByteBuffer();
        writer.WriteInt16(id);
        NetMsg.SendMsg((ushort)MessageDefine.GUILD_GUANKA_REWARD_RANK_CHECK_START_REQ, writer, true);
    }
    public void OnApplyCheckReward(ByteBuffer buffer)
    {
        guildGuankaController.MemberRewardList.Clear();

        int killId;
        // killId is matched against each member's id to flag the member who made the kill.
        buffer.ReadInt32(out killId);
        int maxNum;
        buffer.ReadInt32(out maxNum);

        for (int i = 0; i < maxNum; i++)
        {
            GuildGuankaMemberRewardData data = new GuildGuankaMemberRewardData();
            int id;
            string name;
            int type;
            int Reward;
            int num;
            string time;
            buffer.ReadInt32(out id);
            buffer.ReadStringByInt16(out name);
            buffer.ReadInt32(out type);
            buffer.ReadInt32(out Reward);
            buffer.ReadInt32(out num);
            buffer.ReadStringByInt16(out time);
            RewardData rewardData = new RewardData();
            rewardData.rewardType = (byte)type;
            rewardData.rewardId = (ushort)Reward;
            rewardData.rewardCount = num;
            data.name = name;
            data.rewardData = rewardData;
            data.time = time;
            if (id == killId)
            {
                data.IsKiller = true;
            }
            guildGuankaController.MemberRewardList.Add(data);
        }
        // The list is sorted with its element type's default ordering before the refresh.
        guildGuankaController.MemberRewardList.Sort();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion

    #region 开启宝箱
    public void ApplyReward(short id)
    {
        ByteBuffer writer = new ByteBuffer();
        writer.WriteInt16(id);
        NetMsg.SendMsg((ushort)MessageDefine.GUILD_GUANKA_REWARD_GET_REQ, writer, true);
    }
    public void OnApplyReward(ByteBuffer buffer)
    {
        // Reads the opened reward first, then a count of other rewards that fill slots 0 onward.
        // The opened reward is then stored in slot 5.
        byte type;
        buffer.ReadByte(out type);
        ushort rewardid;
        buffer.ReadUInt16(out rewardid);
        int num;
        buffer.ReadInt32(out num);

        byte rewardCount;
        buffer.ReadByte(out rewardCount);
        for (int i = 0; i < rewardCount; i++)
        {
            RewardData data = new RewardData();
            byte oldtype;
            ushort oldrewardid;
            int oldnum;
            buffer.ReadByte(out oldtype);
            buffer.ReadUInt16(out oldrewardid);
            buffer.ReadInt32(out oldnum);
            data.rewardType = oldtype;
            data.rewardId = oldrewardid;
            data.rewardCount = oldnum;
            guildGuankaController.RewardList[i] = data;
        }

        RewardData temp = new RewardData();
        temp.rewardType = type;
        temp.rewardId = rewardid;
        temp.rewardCount = num;

        guildGuankaController.RewardList[5] = temp;

        // The opened reward is swapped into the slot at RewardPos, and that slot's previous reward
        // moves to slot 5. With RewardPos 2, slot 2 gets the opened reward and slot 5 gets the old
        // slot 2 entry. With RewardPos 5, slot 5 ends up holding the opened reward.
        for (int i = 0; i < guildGuankaController.RewardList.Count; i++)
        {
            if (i == guildGuankaController.RewardPos)
            {
                RewardData info = new RewardData();
                info = guildGuankaController.RewardList[i];
                guildGuankaController.RewardList[i] = temp;
                guildGuankaController.RewardList[5] = info;
            }
        }

        // Marking the stage as State 2 makes later CardItem clicks show the tip instead of sending
        // another request. The card animation coroutine runs on GameManager.
        guildGuankaController.curGuankaData.State = 2;
        PanelManager.GetInstance().RefrushCurrentPanel();
        GameManager.GetInstance().StartCoroutine(GuildGuankaPanel.GetInstance().detailItem.OpenCardAni());
    }

    #endregion

    #region 排行奖励
    public void ApplyRank(byte pageNum)
    {
        ByteBuffer writer = new ByteBuffer();
        // pageNum is zero-based, matching nowPageNum in the reply.
        writer.WriteByte(pageNum);
        NetMsg.SendMsg((ushort)MessageDefine.GUILD_GUANKA_RANK_START_REQ, writer, true);
    }
    public void OnApplyRank(ByteBuffer buffer)
    {
        guildGuankaController.ProgressRankList.Clear();
        ushort all;
        buffer.ReadUInt16(out all);
        // MaxPageNum is all divided by 4, rounded up, with at least one page: all 0 gives 1, all 8
        // gives 2, and all 10 gives 10/4 + 1 = 3.
        if (all == 0 || all % 4 != 0)
        {
            guildGuankaController.MaxPageNum = all / 4 + 1;
        }
        else
        {
            guildGuankaController.MaxPageNum = all / 4;
        }

        //客户端进行处理，加一进行实际显示
        byte nowPageNum;
        buffer.ReadByte(out nowPageNum);
        // The server page is zero-based; NowPageNum stores it one-based for display.
        guildGuankaController.NowPageNum = nowPageNum + 1;

        int start = nowPageNum * 4;

        // Only entries of the current page are read. With all 10 and page 2, start is 8 and end is
        // min(12, 10) = 10, so two entries are read with Rank 8 and 9.
        int end = Mathf.Min(start + 4, all);

        int count = 0;

        for (int i = start; i < end; i++)
        {
            int id;
            buffer.ReadInt32(out id);

            string name;
            buffer.ReadStringByInt16(out name);
            int progress;
            buffer.ReadInt32(out progress);
            long damage;
            buffer.ReadInt64(out damage);

            GuildProgressRankData temp = new GuildProgressRankData();
            temp.Rank = 4 * nowPageNum + count;
            temp.id = id;
            temp.Name = name;
            temp.Progress = progress;
            count++;
            guildGuankaController.ProgressRankList.Add(temp);
        }

        byte state;
        buffer.ReadByte(out state);
        // A state byte of 1 means one extra entry with its own rank follows and goes to
        // MyGuildProgress. Otherwise MyGuildProgress keeps its earlier value.
        if (state == 1)
        {
            GuildProgressRankData myself = new GuildProgressRankData();

            int rank;
            buffer.ReadInt32(out rank);

            int id;
            buffer.ReadInt32(out id);

            string name;
            buffer.ReadStringByInt16(out name);
            int progress;
            buffer.ReadInt32(out progress);
            long damage;
            buffer.ReadInt64(out damage);
            myself.Rank = rank;
            myself.id = id;
            myself.Name = name;
            myself.Progress = progress;
            guildGuankaController.MyGuildProgress = myself;

        }

        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion

    #region 查看进度排行
    public void ApplyCheckRank(int id)
    {
        ByteBuffer writer = new ByteBuffer();
        writer.WriteInt32(id);
        NetMsg.SendMsg((ushort)MessageDefine.GUILD_GUANKA_RANK_CHECK_START_REQ, writer, true);
    }
    public void OnApplyCheckRank(ByteBuffer buffer)
    {
        ushort count;
        // count is a ushort, so one reply holds at most 65535 members.
        buffer.ReadUInt16(out count);
        guildGuankaController.MemberProgressList.Clear();
        for (int i = 0; i < count; i++)
        {
            GuildProgressMemberData data = new GuildProgressMemberData();

            int rank;
            buffer.ReadInt32(out rank);

            int progress;
            buffer.ReadInt32(out progress);

            string name;
            buffer.ReadStringByInt16(out name);

            int postion;
            buffer.ReadInt32(out postion);
            // data.rank is the zero-based reply position i.
            data.rank = i;
            data.Damage = progress;
            data.Name = name;
            // The position int is narrowed to a byte before conversion to GuildPosition.
            data.pos = (GuildPosition)(byte)postion;
            guildGuankaController.MemberProgressList.Add(data);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion

    #region 购买次数
    public void ApplyBuyTimes()
    {
        NetMsg.SendMsg((ushort)MessageDefine.GUILD_GUANKA_BUY_TIMES_START_REQ, null, true);
    }
    public void OnApplyBuyTimes(ByteBuffer buffer)
    {
        int oldCount;
        buffer.ReadInt32(out oldCount);
        int count;
        buffer.ReadInt32(out count);

        // Counts from the reply are applied at once. ApplyInfo then requests the full data again,
        // which clears IsHaveData until that reply arrives.
        guildGuankaController.RestChallengeNum = count;
        guildGuankaController.ChallengeNum = oldCount;

        ApplyInfo();

        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion
    #endregion

    #region Get Method
    /// <summary>
    /// Both lookups run on every access, so handlers are not cached here.
    /// </summary>
    GuildGuankaController guildGuankaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GuildGuanka) as GuildGuankaController; }
    }
    BattleController battleController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }
    #endregion

}
