/*
 * Holds one factory level's table row. The raw $-separated enemy and drop strings stay as read,
 * while parsed ids are added one at a time through the Add methods. The getters return the live
 * lists, not copies.
 */
using System.Collections.Generic;

/// <summary>
/// 战舰工厂表（Data/warshipFactory）一行：一个等级的关卡，敌舰与掉落以 $ 分隔
/// </summary>
public class BattleShipFactoryInfo
{
    public byte level;
    public string name;
    public int needPlayerLevel;
    public int maxFightTime;
    public string enemyShipIds = string.Empty;
    public string dropShow = string.Empty;
    private List<ushort> enemyShipIdList = new List<ushort>();
    private List<ushort> dropItemIdList = new List<ushort>();

    public void AddEnemyShipId(ushort id) { enemyShipIdList.Add(id); }
    public void AddDropItemId(ushort id) { dropItemIdList.Add(id); }
    public List<ushort> GetEnemyShipIdList() { return enemyShipIdList; }
    public List<ushort> GetDropItemIdList() { return dropItemIdList; }
}
