/*
 * The prestige-claim activity page. It finds the medal tier for the player's level, shows that
 * tier's prestige, and switches between the claim button and the claimed marker using the activity
 * controller's isCanRewardMedal flag.
 */
using UnityEngine;

/// <summary>
/// 领取声望活动页: 玩家等级对应的授勋 (Data/shouxun, 每10级一档), 今天能否领取
/// </summary>
public class AwardMedalItemGroup : AbsActivityItemGroup
{
    public UILabel labPrestige;
    public GameObject awardButton;
    public GameObject awardedObj;

    /// <summary>玩家等级的授勋: 每10级一档, 没有这一档则取下一档</summary>
    public static AwardMedalsInfo GetAwardInfo(int level)
    {
        // Starts at tier level/10+1 and steps down to 1, returning the first tier the pool has;
        // for example, level 37 tries 4, then 3, 2 and 1.
        for (int id = level / 10 + 1; id > 0; id--)
        {
            AwardMedalsInfo info = AwardMedalsPool.GetAwardMedalsInfo((ushort)id);
            if (info != null)
                return info;
        }
        return null;
    }

    public override void Refresh()
    {
        AwardMedalsInfo info = GetAwardInfo(GameManager.GetInstance().GetPlayer().level);
        labPrestige.text = info == null ? string.Empty : "+" + info.awardPrestige;
        awardButton.SetActive(info != null && activityController.isCanRewardMedal);
        // The claimed marker depends only on the flag, so it stays hidden whenever the flag is
        // set, even if no tier was found.
        awardedObj.SetActive(!activityController.isCanRewardMedal);
    }

    public void OnAward()
    {
        AwardMedalsInfo info = GetAwardInfo(GameManager.GetInstance().GetPlayer().level);
        if (info != null)
            activityController.ApplyAwardMedal((byte)info.id);
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.CLAIM_PRESTIGE;
    }
}
