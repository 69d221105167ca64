/*
 * Holds a guild war team's id, name, owner and ships, with a list of their ship objects in the
 * same order and a lookup by infoId.
 */
using System.Collections.Generic;

/// <summary>
/// 公会战队伍
/// </summary>
public class GuildWarTeam
{
    public int id;
    public string name;
    public Player player;
    public List<GuildWarShip> shipList = new List<GuildWarShip>();

    /// <summary>
    /// 出战战舰（与shipList一一对应）
    /// </summary>
    public List<AbsWarship> fightShipList
    {
        get
        {
            List<AbsWarship> list = new List<AbsWarship>();
            foreach (GuildWarShip s in shipList)
            {
                // Null ship objects are kept, so indexes stay matched with shipList.
                list.Add(s.ship);
            }
            return list;
        }
    }

    public GuildWarShip GetShip(int infoId)
    {
        foreach (GuildWarShip s in shipList)
        {
            // Returns the first match, so any later ship with the same infoId is never returned.
            if (s.infoId == infoId)
            {
                return s;
            }
        }
        return null;
    }
}
