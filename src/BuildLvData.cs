/// <summary>
/// 建筑升级活动的一档奖励
/// </summary>
public class BuildLvData : ActivityRewardData
{
    //需要达到的等级
    public byte rewardLv;
}
