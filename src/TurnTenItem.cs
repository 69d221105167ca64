/*
 * Shows one result of a ten-spin run: the name with its count, the icon, and a background tinted
 * by the reward's quality, or by level for warships.
 */
using UnityEngine;

public class TurnTenItem : MonoBehaviour, IItemValue
{
    private RewardData data;
    public UILabel Num;
    public UIIcon Icon;
    public UISprite bg;

    public void SetItemValue(object item)
    {
        // The item must not be null, since its fields are read straight away.
        data = (RewardData)item;
        Num.text = data.GetRewardName() + "x" + data.rewardCount.ToString();
        Icon.SetIcon(data.GetRewardInfo(), 70, 70);
        // Currency rewards get a white background; a reward of any other unlisted type keeps
        // whatever colour bg already had.
        if (data.GetRewardInfo() is Currency)
        {
            bg.color = Color.white;
        }
        else if (data.GetRewardInfo() is BackpackInfo)
        {
            bg.color = Config.GetColor(((BackpackInfo)data.GetRewardInfo()).quality);
        }
        else if (data.GetRewardInfo() is OfficerInfo)
        {
            bg.color = Config.GetColor(((OfficerInfo)data.GetRewardInfo()).quality);
        }
        else if (data.GetRewardInfo() is SailorInfo)
        {
            bg.color = Config.GetColor(((SailorInfo)data.GetRewardInfo()).quality);
        }
        else if (data.GetRewardInfo() is WarshipInfo)
        {
            bg.color = Config.GetShipColor(((WarshipInfo)data.GetRewardInfo()).lv);
        }
    }

    public object GetItemValue()
    {
        return data;
    }

    public void AnimationStart()
    {
        // Plays the same turn sound used for the lucky-draw result reveal.
        MusicManager.instance.Play(AudioConfig.turnTen, null);
    }
}
