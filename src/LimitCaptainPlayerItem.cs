/*
 * Fills one leaderboard row from a LimitCaptainRankPlayer: SetItem writes rank and score as
 * decimal text and the name as given.
 */
using UnityEngine;

/// <summary>
/// 限时军官/战舰积分排行中的一行 (Config.LimitCaptainPlayerItem): 名次, 名字, 积分
/// </summary>
public class LimitCaptainPlayerItem : MonoBehaviour
{
    public UILabel rankLabel;
    public UILabel nameLabel;
    public UILabel scoreLabel;

    public void SetItem(LimitCaptainRankPlayer player)
    {
        rankLabel.text = player.rank.ToString();
        nameLabel.text = player.name;
        scoreLabel.text = player.score.ToString();
    }
}
