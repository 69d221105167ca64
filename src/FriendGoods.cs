/*
 * Holds one friend-point shop entry. Each read of rewardData builds a new RewardData from id, type
 * and count; price and currency are left out.
 */
using UnityEngine;

public class FriendGoods{

	public short id;
	public byte type;
	public int count;
	public int price;
    public Currency.CURRENCY_TYPE currencyTypeId =Currency.CURRENCY_TYPE.FRIENDPOINT;

    public RewardData rewardData{
        get{
            RewardData reward = new RewardData
            {
                rewardId = (ushort)id,
                rewardType = type,
                rewardCount = count
            };
            return reward;
        }
    }
}
