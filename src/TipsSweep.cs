/*
 * Builds one line per sweep fight: config string 1133 with {a} set to the fight number, a colon,
 * then each reward as name x count.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 扫荡结果: each fight's rewards
/// </summary>
public class TipsSweep : MonoBehaviour
{
    public UILabel labResult;

    public void SetItemValue(List<FightResult> list)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        foreach (FightResult result in list)
        {
            sb.Append(Config.ConfigString[1133].Replace("{a}", result.FightTimes.ToString())).Append(':');
            foreach (RewardData reward in result.GetRewardItemList())
                sb.Append(' ').Append(reward.GetRewardName()).Append(" x").Append(reward.rewardCount);
            // Example: fight 3 with two of one reward ends as ": name x2" after the config text
            // for 3.
            sb.Append('\n');
        }
        labResult.text = sb.ToString();
    }

    public void OnClick()
    {
        NGUITools.Destroy(gameObject);
    }
}
