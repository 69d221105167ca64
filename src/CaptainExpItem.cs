/*
 * Shows one captain's name, level, experience bar and icon. It can also apply the backpack's
 * selected experience book to that captain. SetItemValue must be given an Officer first; otherwise
 * OnUseExp does nothing.
 */
using UnityEngine;

/// <summary>
/// 船长经验条：战报中显示出战船长，经验书界面中给船长使用经验书
/// </summary>
public class CaptainExpItem : MonoBehaviour, IItemValue
{
    public UILabel labName;
    public UILabel labLv;
    public UILabel labExp;
    public UISlider expSlider;
    public CaptainIcon captainIcon;

    private Officer captain;

    private BackpackController backpackController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController; }
    }

    public void SetItemValue(object item)
    {
        captain = item as Officer;
        // Anything that is not an Officer leaves captain null and the labels unchanged.
        if (captain == null)
        {
            return;
        }
        labName.text = Config.GetCaptainColor(captain.officerInfo.quality) + captain.officerInfo.name;
        labLv.text = "Lv" + captain.level;
        labExp.text = captain.currentExp + "/" + captain.nextExp;
        // Fill is current over next experience, e.g. 150/300 gives 0.5. A nextExp of 0 shows a
        // full bar.
        expSlider.value = captain.nextExp > 0 ? (float)captain.currentExp / captain.nextExp : 1f;
        captainIcon.SetValue(captain.officerInfo, captain.promotionStarlv, captain.rankLv);
    }

    public object GetItemValue()
    {
        return captain;
    }

    //给这个船长使用当前选中的经验书
    public void OnUseExp()
    {
        if (captain == null || backpackController.CurData == null)
        {
            return;
        }
        // Sends the selected item's id together with this captain's id.
        BackpackAction.GetInstance().UseItem(backpackController.CurData.id, captain.id);
    }
}
