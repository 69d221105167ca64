/*
 * Groups a union's identity with its islands and members. The island list is private, but
 * GetCrossNationIslandList returns the live list itself, and the 8104 reply handler fills it in
 * place.
 */
using System.Collections.Generic;

/// <summary>
/// 一个联盟的岛屿与成员
/// </summary>
public class CrossNationUnionIslands
{
    public string unionId = string.Empty;
    public string unionName = string.Empty;
    public byte nationId;
    List<CrossNationIsland> islandList = new List<CrossNationIsland>();
    public List<CrossNationUnionPlayer> playerList = new List<CrossNationUnionPlayer>();

    public List<CrossNationIsland> GetCrossNationIslandList()
    {
        return islandList;
    }
}
