/*
 * Shows one locked captain skill and lets the player unlock it with a backpack item.
 * ShowOpenSkillTip stores the captain and index, then fills the icon, coloured name and
 * description from entry index of GetCaptianSkillListNoSpecial. It also shows the owned item count
 * against the required count. OpenSkill reads the backpack again, then sends UpgradeStar and
 * closes only when enough items are owned and index matches the equipped non-special spell count.
 */
using System;
using UnityEngine;

public class OpenSkillTip : MonoBehaviour
{
    public UIIcon skillIcon;
    public UILabel labelLockSpellName;
    public UILabel labelSkillDis;
    public UILabel labelCount;
    public UILabel labelWay;

    private Officer captain;
    private int index;

    public void ShowOpenSkillTip(Officer captain, int index)
    {
        this.captain = captain;
        this.index = index;
        skillIcon.SetIcon(captain.GetCaptianSkillListNoSpecial()[index].spellInfo);
        labelLockSpellName.text = Config.GetColorNotShip(captain.GetCaptianSkillListNoSpecial()[index].spellInfo.quality) + captain.GetCaptianSkillListNoSpecial()[index].spellInfo.name + "[-]";
        labelSkillDis.text = captain.GetCaptianSkillListNoSpecial()[index].GetDes();
        int id = captain.officerInfo.GetUpStarNeedItemId(index);
        BackpackData backpackData = backpackController.GetData(id);
        BackpackInfo backpackInfo = ItemPool.GetBackPackInfo(id);
        int num = 0; ;
        // A missing backpack entry counts as zero owned; with 3 owned and 5 needed the label reads
        // 3/5.
        if (backpackData == null)
        {
            num = 0;
        }
        else
        {
            num = backpackData.num;
        }

        labelWay.text = backpackInfo.getDescription;
        // Example: index 4 with 2 equipped spells gives 2 < 3, so the count is left blank.
        if (captain.GetEquipSpellList().Count < index - 1)
        {
            labelCount.text = "";
        }
        else
        {
            labelCount.text = num + "/" + captain.officerInfo.GetUpStarNeedItemNum(index);
        }


    }
    public void OpenSkill()
    {
        BackpackData backpackData = backpackController.GetData(captain.officerInfo.GetUpStarNeedItemId(index));
        if (backpackData != null && backpackData.num >= captain.officerInfo.GetUpStarNeedItemNum(index))
        {
            // Skills open strictly in order: index 2 needs exactly 2 equipped non-special spells.
            if (captain.GetEquipSpellListNoSpecial().Count == index)
            {
                OfficerAction.GetInstance().UpgradeStar(captain.id);
                OnClose();
            }
            else
            {
                TipManager.GetInstance().ShowTip(22016);
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(13002);
        }
    }
    public void OnClose()
    {
        GameObject.Destroy(this.gameObject);
    }

    private BackpackController backpackController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        }
    }
}
