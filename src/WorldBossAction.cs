/*
 * Handles the world boss exchange with the server. Each public request method sends an odd message
 * id, and ProcessMessage routes the even reply ids to readers that fill the WorldBossController
 * and then refresh the current panel or open another one. Replies must be read field by field in
 * the exact order they are written, because the buffer carries no field markers. The start and
 * alive countdowns are MyTime objects kept in the controller; when one finishes it requests 9801
 * again, so the boss info refreshes itself.
 */
using System.Collections.Generic;
using Util;
using GameClientNet;

/// <summary>
/// 世界BOSS协议 9801..9810
/// </summary>
public class WorldBossAction : IAction
{
    static WorldBossAction instance;

    WorldBossController worldBossController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WorldBoss) as WorldBossController; }
    }

    public static WorldBossAction GetInstance()
    {
        if (instance == null)
        {
            instance = new WorldBossAction();
        }
        return instance;
    }

    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        // Ids not listed here are ignored without reading the buffer.
        switch (msgId)
        {
            case 9802: OnApplyInfo(readBytes); break;
            case 9804: OnApplyTopRank(readBytes); break;
            case 9806: OnCheckGuildPlayer(readBytes); break;
            case 9808: OnStartBattleForBoss(readBytes); break;
            case 9810: OnEndBattleForBoss(readBytes); break;
        }
    }

    /// <summary>
    /// BOSS信息 9801
    /// </summary>
    public void ApplyInfo()
    {
        NetMsg.SendMsg(9801, null, true);
    }

    //状态，开始倒计时，存活时间，bossId，舰长id，国家，血量百分比，加成，击杀者，我的伤害，我的排名，伤害播报
    void OnApplyInfo(ByteBuffer readBytes)
    {
        WorldBossController c = worldBossController;
        byte state;
        int startTime;
        int aliveTime;
        byte count;
        readBytes.ReadByte(out state);
        readBytes.ReadInt32(out startTime);
        readBytes.ReadInt32(out aliveTime);
        // Most fields go straight into the controller. State and the times go through locals
        // because they need a cast or the MyTime wrapper.
        readBytes.ReadInt32(out c.BossId);
        readBytes.ReadInt32(out c.CaptainId);
        readBytes.ReadByte(out c.nationId);
        readBytes.ReadFloat(out c.BossHp);
        readBytes.ReadInt16(out c.AddPercent);
        readBytes.ReadStringByInt16(out c.KillerName);
        readBytes.ReadInt32(out c.MySelf.DamageNum);
        readBytes.ReadInt32(out c.MySelf.Rank);
        c.State = (WorldBossController.BossState)state;
        // Reuses the existing timer when there is one, so repeated 9802 replies reset the
        // countdown instead of adding timers.
        c.StartTime = SetTime(c.StartTime, startTime);
        c.AliveTime = SetTime(c.AliveTime, aliveTime);
        // The damage broadcast list is replaced, not appended to; it holds count entries, each a
        // name followed by a damage value.
        readBytes.ReadByte(out count);
        c.damageList.Clear();
        for (int i = 0; i < count; i++)
        {
            BossDamageData data = new BossDamageData();
            readBytes.ReadStringByInt16(out data.name);
            readBytes.ReadInt32(out data.damage);
            c.damageList.Add(data);
        }
        c.CheckTeam();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Creates the timer only the first time and hooks ApplyInfo to its finish, so the hook is
    /// added once per timer. Later calls only set the remaining seconds; for example, 300 restarts
    /// the countdown at 300.
    /// </summary>
    MyTime SetTime(MyTime time, int seconds)
    {
        if (time == null)
        {
            time = TimeManager.GetInstance().AddTime(seconds);
            time.onFinish += ApplyInfo;
        }
        time.currentTime = seconds;
        return time;
    }

    /// <summary>
    /// 伤害排行 9803
    /// </summary>
    public void ApplyTopRank()
    {
        NetMsg.SendMsg(9803, null, true);
    }

    //玩家：数量，[id，名字，头像，等级，公会名，伤害]；公会：数量，[id，名字，等级，伤害，贡献]
    void OnApplyTopRank(ByteBuffer readBytes)
    {
        WorldBossController c = worldBossController;
        byte count;
        readBytes.ReadByte(out count);
        c.MainPlayerList.Clear();
        for (int i = 0; i < count; i++)
        {
            WorldBossPlayer player = new WorldBossPlayer();
            readBytes.ReadInt32(out player.Id);
            readBytes.ReadStringByInt16(out player.Name);
            readBytes.ReadByte(out player.Icon);
            readBytes.ReadByte(out player.Lv);
            readBytes.ReadStringByInt16(out player.GuildName);
            readBytes.ReadInt32(out player.DamageNum);
            // Rank is the 1-based position in the reply, so the first player read is shown as rank
            // 1.
            player.Rank = i + 1;
            c.MainPlayerList.Add(player);
        }
        // count is reused for the guild section, which follows the player section in the same
        // message.
        readBytes.ReadByte(out count);
        c.MainGuildList.Clear();
        for (int i = 0; i < count; i++)
        {
            WorldBossGuild guild = new WorldBossGuild();
            readBytes.ReadInt32(out guild.id);
            readBytes.ReadStringByInt16(out guild.name);
            readBytes.ReadByte(out guild.lv);
            readBytes.ReadInt32(out guild.damage);
            readBytes.ReadInt32(out guild.contribuition);
            guild.rank = i + 1;
            c.MainGuildList.Add(guild);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 查看公会成员伤害 9805
    /// </summary>
    public void CheckGuildPlayer(int guildId)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteInt32(guildId);
        NetMsg.SendMsg(9805, bb, true);
    }

    //数量，[id，名字，等级，职位，伤害]
    void OnCheckGuildPlayer(ByteBuffer readBytes)
    {
        byte count;
        readBytes.ReadByte(out count);
        worldBossController.MemberList.Clear();
        for (int i = 0; i < count; i++)
        {
            WorldBossPlayer player = new WorldBossPlayer();
            byte pos;
            readBytes.ReadInt32(out player.Id);
            readBytes.ReadStringByInt16(out player.Name);
            readBytes.ReadByte(out player.Lv);
            readBytes.ReadByte(out pos);
            readBytes.ReadInt32(out player.DamageNum);
            // The position byte maps straight onto GuildPosition values.
            player.Pos = (GuildPosition)pos;
            player.Rank = i + 1;
            worldBossController.MemberList.Add(player);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 挑战BOSS 9807
    /// </summary>
    public void StartBattleForBoss()
    {
        NetMsg.SendMsg(9807, null, true);
    }

    //BOSS血量百分比
    void OnStartBattleForBoss(ByteBuffer readBytes)
    {
        // Only the boss HP is read. The battle mode is set before StartBattle so that the battle
        // runs as a world boss fight.
        readBytes.ReadFloat(out worldBossController.BossHp);
        BattleController battleController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController;
        battleController.battleMode = BattleMode.WorldBoss;
        battleController.StartBattle();
    }

    /// <summary>
    /// 战斗结束，上报伤害 9809
    /// </summary>
    public void EndBattleForBoss(int damage)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteInt32(damage);
        // The damage reported here comes back in 9810 together with the rank and the rewards.
        NetMsg.SendMsg(9809, bb, true);
    }

    //伤害，排名，奖励
    void OnEndBattleForBoss(ByteBuffer readBytes)
    {
        WorldBossController c = worldBossController;
        byte count;
        readBytes.ReadInt32(out c.DamageValue);
        readBytes.ReadInt32(out c.MyRank);
        readBytes.ReadByte(out count);
        c.EndBattleRewardList.Clear();
        for (int i = 0; i < count; i++)
        {
            RewardData data = new RewardData();
            // Each reward is read as a type byte, an id ushort and an int32 count, in that order.
            readBytes.ReadByte(out data.rewardType);
            readBytes.ReadUInt16(out data.rewardId);
            readBytes.ReadInt32(out data.rewardCount);
            c.EndBattleRewardList.Add(data);
        }
        // Opens the balance panel rather than refreshing the current one, so the result shows
        // after the fight.
        PanelManager.GetInstance().ShowPanel(Config.WorldBossFightBalancePanel, false, true);
    }
}
