/// <summary>
/// 先进炮弹表（Data/advancedShell）一行
/// </summary>
public class AdvancedShellInfo
{
    public int id;
    public string name;
    public string icon;
    public string description;
    public int needTime;            //造一发所需秒数
    public float addDamageValue;    //伤害加成（万分比）
    /// <summary>
    /// These are per-shell values; the panel multiplies needGold by the build count to get the
    /// total cost.
    /// </summary>
    public int needGold;            //造一发所需金币
}
