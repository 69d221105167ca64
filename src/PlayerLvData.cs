/// <summary>
/// 玩家等级活动的一档奖励
/// </summary>
public class PlayerLvData : ActivityRewardData
{
    //需要达到的等级
    public byte rewardLv;
}
