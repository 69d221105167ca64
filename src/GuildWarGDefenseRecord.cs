/*
 * Guild defence record page: the total guild count used for paging, and this page's rows.
 */
using System.Collections.Generic;

/// <summary>
/// 公会防守战报
/// </summary>
public class GuildWarGDefenseRecord
{
    public short guildCount;
    public List<GuildWarGTGRecord> guildWarGTGRecordList = new List<GuildWarGTGRecord>();
}
