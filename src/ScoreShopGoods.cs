/// <summary>
/// One voucher shop entry: its two voucher prices, its purchase limit and the reward it gives.
/// </summary>
public class ScoreShopGoods
{
    public int id;

    public int orgNeedVoucher;

    public int needVoucher;

    public short limitCount;

    public RewardData rewardData;
}
