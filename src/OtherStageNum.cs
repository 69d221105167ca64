/// <summary>
/// 夺宝往期中奖: 期数、中奖者、中奖号码
/// </summary>
public class OtherStageNum
{
    public int StageNum;
    public string RolleName;
    public string WinNum;
}
