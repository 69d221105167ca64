/*
 * Handler that keeps the player reference and plain bless values: attack, armor, crit and
 * resist-crit additions, the converted wish count, the strengthen-now flag and per-short-key ship
 * data. IsEnd always returns true.
 */
using System.Collections.Generic;


public class GodBlessController : IHandler
{
    Player player;
    public int addAtk;
    public int addArm;
    public int addCrit;
    public int addResistCrit;
    public int returnCount;            //转换后的许愿值
    public bool strengthNow;           //立刻强化
    public Dictionary<short, GodBlessShipData> shipDataList = new Dictionary<short, GodBlessShipData>();

    public HandlerType GetHanderType()
    {
        return HandlerType.GodBless;
    }

    public void Init(Player oPlayer)
    {
        this.player = oPlayer;
    }

    public bool IsEnd()
    {
        return true;
    }
}
