/*
 * Rewards for one scene in three tiers, each a RewardData list paired with a string field.
 */
using System.Collections.Generic;

public class SceneRewardInfo
{
	public int sceneId;
	public List<RewardData> firstReward 		= new List <RewardData>();
	public List<RewardData> secondReward 		= new List <RewardData>();
	public List<RewardData> thirdReward 		= new List <RewardData>();

	public string firstBin;
	public string secondBin;
	public string thirdBin;
}
