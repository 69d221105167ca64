/*
 * Map node with an id, a nextId string and a list of next ids.
 */
using System.Collections.Generic;

/// <summary>
/// 联盟地图节点（Data/lianmengMap）
/// </summary>
public class GuildMapInfo
{
    public int id;
    public string nextId = string.Empty;
    public List<int> nextIdList = new List<int>();
}
