/*
 * One slot on the turntable ring: it shows a reward's count and icon, remembers its ring position,
 * and forwards taps to the turntable group's Check.
 */
using UnityEngine;

public class TurnItem : MonoBehaviour
{
    public RewardData data;
    public int pos;
    public UILabel Num;
    public UIIcon Icon;
    public GameObject Mask;

    public void SetItemValue(object item, int t_pos)
    {
        data = (RewardData)item;
        if (data != null)
        {
            Num.text = "X" + data.rewardCount.ToString();
            pos = t_pos;
            // The last position, the reward count minus one, is the super-reward slot and gets a
            // fixed texture instead of the reward icon. For example, with 14 rewards, slot 13 gets
            // it.
            if (pos != activityController.TurnReward_Dic.Count - 1)
            {
                Icon.SetIcon(data.GetRewardInfo(), 90, 90);
            }
            else 
            {
                Icon.icon.mainTexture = Resources.Load("Icon/" + Config.PropIconPath + "huodong33") as Texture;
            }
        }
        else 
        {
            // A null item blanks the icon and count but still records the position.
            pos = t_pos;
            Icon.icon.mainTexture = null;
            Num.text = null;
        }
    }

    public object GetItemValue()
    {
        return data;
    }

    public void OnClick()
    {
        TurntableItemGroup.GetInstance().Check(gameObject);
    }
    private ActivityController activityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        }
    }
}
