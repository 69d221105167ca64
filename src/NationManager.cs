/*
 * A lazily created singleton that caches nations. It keeps two dictionaries, one keyed by guild id
 * and one keyed by player id, and both hold NationPool entries.
 */
using System.Collections.Generic;

/// <summary>
/// 公会和玩家所属国家的缓存
/// </summary>
public class NationManager
{
    static NationManager instance;
    Dictionary<int, NationInfo> guildNation = new Dictionary<int, NationInfo>();
    Dictionary<int, NationInfo> playerNation = new Dictionary<int, NationInfo>();

    public static NationManager GetInstance()
    {
        if (instance == null)
        {
            instance = new NationManager();
        }
        return instance;
    }

    /// <summary>
    /// Returns null for a guild with no cached nation.
    /// </summary>
    public NationInfo GetGuildNationId(int guildId)
    {
        NationInfo info;
        guildNation.TryGetValue(guildId, out info);
        return info;
    }

    public NationInfo GetPlayerNation(int playerId)
    {
        NationInfo info;
        playerNation.TryGetValue(playerId, out info);
        return info;
    }

    public void SetGuildNation(int guildId, int nationId)
    {
        // This overwrites any earlier entry. A nation id missing from NationPool stores null, and
        // a later lookup cannot tell that apart from an uncached guild.
        guildNation[guildId] = NationPool.GetNationInfo(nationId);
    }

    public void SetPlayerNation(int playerId, int nationId)
    {
        playerNation[playerId] = NationPool.GetNationInfo(nationId);
    }
}
