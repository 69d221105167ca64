/*
 * Fills one reward cell with a name, an icon, a quality background and an optional count.
 * SetItemValue takes a boxed prop id and looks it up in PropPool. SetData and SetDataNoCount take
 * a RewardData and branch on whether its reward info is a BackpackInfo or a Currency. Only SetData
 * shows the "X" count label. GetItemValue returns the component itself.
 */
using UnityEngine;

public class GuankaGoodsItem : MonoBehaviour, IItemValue
{
    public int id;
    public UILabel name;
    public UIIcon GoodsIcon;
    public Animation ani;
    public UISprite Bg;
    public UILabel label_count;

    public void SetItemValue(object item)
    {
        // Unboxes the argument, so item must be a boxed int.
        id = (int)item;
        PropInfo info = PropPool.GetInfo(id);
        // The count label is hidden first, so a reused cell never keeps an old count.
        label_count.gameObject.SetActive(false);
        if (info != null)
        {
            name.text = info.name;
            GoodsIcon.SetIcon<PropInfo>(info);
            if (Bg != null)
            {
                // Builds a temporary RewardData with rewardType 3 only to read the quality. The
                // cast below requires GetRewardInfo to return a BackpackInfo for it.
                RewardData data = new RewardData();
                data.rewardId = (ushort)id;
                data.rewardType = 3;
                BackpackInfo backinfo = (BackpackInfo)data.GetRewardInfo();
                Bg.spriteName = Config.GetQualityForSpriteName(backinfo.quality);
            }
        }   
    }

    public void SetData(object item)
    {
        RewardData data = (RewardData)item;
        // Every update in SetData, including the name and icon, sits inside this check, so a cell
        // without Bg stays unchanged. Reward info that is neither BackpackInfo nor Currency is
        // also left untouched here.
        if (Bg != null)
        {
            if (data.GetRewardInfo() is BackpackInfo)
            {
                BackpackInfo info = (BackpackInfo)data.GetRewardInfo();
                Bg.spriteName = Config.GetQualityForSpriteName(info.quality);
                name.text = info.name;
                GoodsIcon.SetIcon<BackpackInfo>(info);
                label_count.gameObject.SetActive(true);
                // For example, a rewardCount of 5 shows "X5".
                label_count.text = "X" + data.rewardCount;

            }
            else if (data.GetRewardInfo() is Currency)
            {
                Currency currency = (Currency)data.GetRewardInfo();
                Bg.spriteName = data.GetQualityBorderSpriteName();
                name.text = data.GetRewardName();
                GoodsIcon.SetIcon<object>(data.GetRewardInfo());
                label_count.gameObject.SetActive(true);
                label_count.text = "X" + data.rewardCount;
            }
        }
    }

    public void SetDataNoCount(object item)
    {
        RewardData data = (RewardData)item;

        // The count text is still written below, but the label stays hidden.
        label_count.gameObject.SetActive(false);

        if (Bg != null)
        {
            if (data.GetRewardInfo() is BackpackInfo)
            {
                BackpackInfo info = (BackpackInfo)data.GetRewardInfo();
                Bg.spriteName = Config.GetQualityForSpriteName(info.quality);
                name.text = info.name;
                GoodsIcon.SetIcon<BackpackInfo>(info);
                label_count.text = "X" + data.rewardCount;

            }
            else if (data.GetRewardInfo() is Currency)
            {
                Currency currency = (Currency)data.GetRewardInfo();
                Bg.spriteName = data.GetQualityBorderSpriteName();
                name.text = data.GetRewardName();
                GoodsIcon.SetIcon<object>(data.GetRewardInfo());
                label_count.text = "X" + data.rewardCount;
            }
            else
            {
                // This fallback gives other reward types a border, a name and an icon taken from
                // RewardData itself.
                Bg.spriteName = data.GetQualityBorderSpriteName();
                name.text = data.GetRewardName();
                GoodsIcon.SetIcon<object>(data.GetRewardInfo());
            }
        }
    }

    public object GetItemValue()
    {
        return this;
    }
}
