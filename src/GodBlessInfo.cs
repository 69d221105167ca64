/// <summary>
/// Plain data for one bless type: wish, diamond and seastone costs, three ratio fields and four
/// stat additions.
/// </summary>
public class GodBlessInfo
{
    public byte type;
    public int needWishNum;
    public int needDiamondNum;
    public int needSeastoneNum;  //转换后的海神值
    public int twoRatio;
    public int threeRatio;
    public int fourRatio;
    public int attAddNum;
    public int hpAddNum;
    public int addCritNum;
    public int addResistcritNum;
}
