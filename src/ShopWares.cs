/// <summary>
/// 联合战舰/军需商店的一个商品
/// </summary>
public class ShopWares
{
    public int id;
    public int positionIndex;
    public byte rewardType;
    public ushort rewardId;
    public int waresCount;
    /// <summary>剩余可购买次数</summary>
    public int buyLimit;
    public bool isNoBuyLimit;
    public bool IsLock;
    public Currency needCurrency = new Currency();

    /// <summary>
    /// Copies only the reward type, id and count; buy limit, lock state and price are not carried
    /// over.
    /// </summary>
    public RewardData GetRewardData()
    {
        RewardData data = new RewardData();
        data.rewardType = rewardType;
        data.rewardId = rewardId;
        data.rewardCount = waresCount;
        return data;
    }
}
