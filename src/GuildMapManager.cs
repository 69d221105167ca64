/*
 * Holds the guild map table fetched from GuildMapPool; it is null until Init runs.
 */
using System.Collections.Generic;

/// <summary>
/// 联盟地图管理器
/// </summary>
public class GuildMapManager
{
    public Dictionary<int, GuildMapInfo> mapTable;

    public void Init()
    {
        mapTable = GuildMapPool.GetGuildMapTable();
    }
}
