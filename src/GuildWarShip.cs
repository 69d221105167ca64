/*
 * Holds one ship's guild war state: ids, hp in ten-thousandths, its battle ship object and its
 * repair costs.
 */
using System.Collections.Generic;

/// <summary>
/// 公会战（及战神赛）队伍中的一艘船
/// </summary>
public class GuildWarShip
{
    public int infoId;
    public int index;
    //血量万分比
    public int hp;
    public int hp2;
    public int hpVolume;
    public int mFightPower;
    public AbsWarship ship;
    //修理消耗
    public List<Currency> currencyList = new List<Currency>();
}
