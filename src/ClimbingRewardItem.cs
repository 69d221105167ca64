/*
 * Fills one reward row from a RewardData. Type 1 uses a fixed title and sets no icon; other types
 * take their name and icon from the backpack item table.
 */
using UnityEngine;

public class ClimbingRewardItem : MonoBehaviour,IItemValue {
	public UILabel labTitle;
	public UILabel labCount;
	public UIIcon icon;
	private RewardData rewardData;

	public void SetItemValue(object item)
    {
		rewardData = (RewardData)item;
		Refresh ();
	}

	public object GetItemValue()
    {
		return rewardData;
	}

    public void Refresh()
    {
        if (rewardData.rewardType == 1)
        {
            labTitle.text = Config.ConfigString[188];
        }
        else
        {
			BackpackInfo info = ItemPool.GetBackPackInfo(rewardData.rewardId);

			// An unknown item id leaves the title and icon as the previous reward left them.
			if(info != null)
            {
				labTitle.text = info.name;
			    icon.SetIcon(info);
			}
		}

        labCount.text = Currency.ToChineseK(rewardData.rewardCount);
	}
}
