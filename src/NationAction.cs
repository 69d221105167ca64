/*
 * Sends and receives the nation messages for guilds and players. Each request has an odd id, and
 * ProcessMessage routes the reply, which has the next even id. Every reply first updates the
 * NationManager cache and then refreshes the current panel. For guild replies, SetGuildNationData
 * also copies the nation onto the player's own guild and onto matching guilds in both guild lists.
 */
using System.Collections.Generic;
using Util;
using GameClientNet;

/// <summary>
/// 国家协议（公会国家由GuildAction转来，玩家国家由MilitaryRankAction转来）
/// </summary>
public class NationAction : IAction
{
    static NationAction instance;

    public static NationAction GetInstance()
    {
        if (instance == null)
        {
            instance = new NationAction();
        }
        return instance;
    }

    GuildController guildController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController; }
    }

    /// <summary>
    /// Only the four reply ids are handled; any other id is ignored.
    /// </summary>
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 3782: OnSetGuildNation(readBytes); break;
            case 3784: OnApplyGuildNationList(readBytes); break;
            case 4932: OnApplyPlayerNationList(readBytes); break;
            case 4934: OnSetPlayerNation(readBytes); break;
        }
    }

    /// <summary>
    /// 设置公会国家 3781 -> 3782
    /// </summary>
    public void SetGuildNation(int guildId, int nationId)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt32(guildId);
        // The nation id is cast to one byte, so only 0-255 survive; 300 would be sent as 44.
        buffer.WriteByte((byte)nationId);
        NetMsg.SendMsg(3781, buffer, true);
    }

    void OnSetGuildNation(ByteBuffer readBytes)
    {
        int guildId;
        byte nationId;
        readBytes.ReadInt32(out guildId);
        readBytes.ReadByte(out nationId);
        // The cache and the guild objects are updated before EnterGuild and the refresh, so the
        // refreshed panel already shows the new nation.
        SetGuildNationData(guildId, nationId);
        //新建的公会此时还没有数据，申请进入
        if (guildController.MyGuild.id == 0 || guildController.MyGuild.id == guildId)
        {
            GuildAction.GetInstance().EnterGuild();
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 申请公会国家列表 3783 -> 3784
    /// </summary>
    public void ApplyGuildNationList(List<int> guildIds)
    {
        NetMsg.SendMsg(3783, WriteIds(guildIds), true);
    }

    void OnApplyGuildNationList(ByteBuffer readBytes)
    {
        short count;
        // The reply is a 16-bit count followed by that many pairs of a 32-bit guild id and a
        // 1-byte nation id.
        readBytes.ReadInt16(out count);
        for (int i = 0; i < count; i++)
        {
            int guildId;
            byte nationId;
            readBytes.ReadInt32(out guildId);
            readBytes.ReadByte(out nationId);
            SetGuildNationData(guildId, nationId);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 申请玩家国家列表 4931 -> 4932
    /// </summary>
    public void ApplyPlayerNationList(List<int> playerIds)
    {
        NetMsg.SendMsg(4931, WriteIds(playerIds), true);
    }

    void OnApplyPlayerNationList(ByteBuffer readBytes)
    {
        short count;
        readBytes.ReadInt16(out count);
        for (int i = 0; i < count; i++)
        {
            int playerId;
            byte nationId;
            readBytes.ReadInt32(out playerId);
            readBytes.ReadByte(out nationId);
            NationManager.GetInstance().SetPlayerNation(playerId, nationId);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 设置玩家国家 4933 -> 4934
    /// </summary>
    public void SetPlayerNation(int nationId)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte((byte)nationId);
        NetMsg.SendMsg(4933, buffer, true);
    }

    void OnSetPlayerNation(ByteBuffer readBytes)
    {
        byte nationId;
        readBytes.ReadByte(out nationId);
        Player player = GameManager.GetInstance().GetPlayer();
        // The player's own nation and the shared player cache both get the same NationPool entry.
        player.nation = NationPool.GetNationInfo(nationId);
        NationManager.GetInstance().SetPlayerNation((int)player.id, nationId);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    ByteBuffer WriteIds(List<int> ids)
    {
        ByteBuffer buffer = new ByteBuffer();
        // The request is a 16-bit count followed by 32-bit ids, the same layout the list replies
        // use; an empty list sends just a count of 0.
        buffer.WriteInt16((short)ids.Count);
        foreach (int id in ids)
        {
            buffer.WriteInt32(id);
        }
        return buffer;
    }

    /// <summary>
    /// 记下公会国家，并写到已知的公会上
    /// </summary>
    void SetGuildNationData(int guildId, int nationId)
    {
        NationManager.GetInstance().SetGuildNation(guildId, nationId);
        // The value is read back from the cache, so it is whatever NationPool holds for that id,
        // which may be null.
        NationInfo info = NationManager.GetInstance().GetGuildNationId(guildId);
        if (guildController.MyGuild.id == guildId)
        {
            guildController.MyGuild.nation = info;
        }
        foreach (Guild guild in guildController.GuildList)
        {
            if (guild.id == guildId)
            {
                guild.nation = info;
            }
        }
        // Both guild lists are scanned completely, so every entry with this guild id is updated,
        // not just the first one.
        foreach (Guild guild in guildController.guildWarManager.guildList)
        {
            if (guild.id == guildId)
            {
                guild.nation = info;
            }
        }
    }
}
