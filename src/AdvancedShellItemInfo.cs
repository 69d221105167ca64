/// <summary>
/// 玩家某种先进炮弹的库存与建造进度
/// </summary>
public class AdvancedShellItemInfo
{
    public int shellID;
    public int totalHaveCount;      //库存
    public byte buildStatus;        //0 空闲，1 建造中
    public int passTime;            //已进行时间
    public int remainingTime;       //总计需要时间
    public int totalBuildCount;     //本次建造总数
    public int haveBuildCount;      //已造好数量
}
