/// <summary>
/// Per-level VIP table row read through VipPool by level. VipAction copies
/// addUplevelUnitTimeWaitqueue into the ship-house waiting count when a new VIP level arrives.
/// </summary>
public class VipInfo
{
    public int level;
    public int needMoney;
    public int addEnergyLimit;
    public int addBuyEnergyCount;
    public int addRefreshDailyMissionCount;
    public int addBuildingTimequeue;
    public int addEliteGuankaCount;
    public int addEpicGuankaCount;
    public int addUplevelUnitTimeWaitqueue;
    public int addUplevelUnitTimeRunqueue;
    public string awardItemId;
    public int awardCredit;
    public string description;
    public byte isSaodang;
    public byte isSaodangTen;
    public int miaoCd;
    public int freeTime;
}
