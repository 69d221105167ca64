/*
 * Holds one player's defense result inside a guild war record.
 */
using System.Collections.Generic;

public class GuildWarPDefenseRecord
{
    public GuildPlayer defensePlayer;
    public short defenseCount;
    public List<GuildWarPTPRecord> recordList = new List<GuildWarPTPRecord>();
    public GuildPlayer killPlayer;
}
