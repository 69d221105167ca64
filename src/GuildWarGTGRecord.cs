/*
 * One guild-versus-guild record with its per-player defence records. GetGuildWarPDefenseRecord
 * skips records without a defending player. It returns the first record whose defending player has
 * the given id, or null when none match.
 */
using System.Collections.Generic;

/// <summary>
/// 公会对公会战报
/// </summary>
public class GuildWarGTGRecord
{
    public string time;
    public Guild attackGuild;
    public Guild DefenseGuild;
    public bool isWin;
    public short playerCount;
    public List<GuildWarPDefenseRecord> guildWarPDefenseRecordList = new List<GuildWarPDefenseRecord>();

    public GuildWarPDefenseRecord GetGuildWarPDefenseRecord(int playerId)
    {
        foreach (GuildWarPDefenseRecord record in guildWarPDefenseRecordList)
        {
            if (record.defensePlayer != null && record.defensePlayer.id == playerId)
            {
                return record;
            }
        }
        return null;
    }
}
