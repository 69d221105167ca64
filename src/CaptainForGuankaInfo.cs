/*
 * Holds one row of enemy captain skill data for stages. addCombat and the ten level fields stay as
 * raw strings, and Combat_List starts empty until a caller fills it.
 */
using System.Collections.Generic;

/// <summary>
/// 关卡敌方舰长的技能（Data/captainCombat）：每级技能id以$分隔
/// </summary>
public class CaptainForGuankaInfo
{
    public int id;
    //每个技能等级所需战力，以$分隔
    public string addCombat;
    public List<int> Combat_List = new List<int>();
    public string level1;
    public string level2;
    public string level3;
    public string level4;
    public string level5;
    public string level6;
    public string level7;
    public string level8;
    public string level9;
    public string level10;
}
