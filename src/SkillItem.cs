/*
 * Draws one skill slot of a captain's skill panel. An unlocked skill gets its name, full icon,
 * quality border and selection marker. A locked one gets a dimmed icon and the captain's unlock
 * item count. Both show a level-up dot when CanLvUp allows. SetCaptain and SetCaptainOperateItem
 * must be called first, since drawing and clicking read both. OnClick selects an unlocked skill
 * through CaptainOperateItem, or opens the unlock view for this slot's index.
 */
using UnityEngine;
using System.Collections;

public class SkillItem : MonoBehaviour
{
    private Officer captain;
    private OfficerHandler captainController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler; }
    }
    private SchoolHandler schoolController
    {
        get { return (SchoolHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School); }
    }
    private ShipHouseController shiphouseController
    {
        get { return (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse); }
    }
    /// <summary>
    /// Holds the shared curSelectSkill and is used without a null check when drawing an unlocked
    /// skill and on every click.
    /// </summary>
    private CaptainOperateItem captainOperateItem;
    private SpellForPlayer skill;
    public GameObject Red_LevelUp;
    public UILabel nameLabel;
    public UIIcon icon;
    public GameObject noOpenObj;
    public GameObject selectObj;
    public UILabel count_label;
    public UITexture propIcon;
    public int index;
    public UISprite bgSprite;

    private BackpackController backpackController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController; }
    }
    /// <summary>
    /// 这个里面装的都是SpellForPlayer
    /// </summary>
    /// <param name="item"></param>
    /// <param name="t_index"></param>
    public void SetItemValue(System.Object item, int t_index)
    {
        
        skill = (SpellForPlayer)item;
        // The slot position, used to look up unlock costs and passed on when the slot is clicked.
        index = t_index;
        if (skill != null)
        {

            if (skill.isOpen == 1)
            {
                nameLabel.text = Config.GetColorNotShip(skill.spellInfo.quality) + skill.spellInfo.name + "[-]";
                NGUITools.SetActive(icon.gameObject, true);
                icon.SetIcon(Config.SkillIconPath + skill.spellInfo.icon, 84, 84);
                icon.icon.color = new Color(1f, 1f, 1f);
                if (skill.isOpen == 1)
                {
                    NGUITools.SetActive(noOpenObj, false);
                }
                else
                {
                    NGUITools.SetActive(noOpenObj, true);
                }
                // The comparison is by reference, so only the exact object stored in
                // curSelectSkill lights the marker.
                if (captainOperateItem.curSelectSkill == skill)
                {
                    NGUITools.SetActive(selectObj, true);
                }
                else
                {
                    NGUITools.SetActive(selectObj, false);
                }
                if(bgSprite)
                {
                    bgSprite.color = Color.white;
                    bgSprite.color = Config.GetBorderColor(skill.spellInfo.quality);
                }
            }
            else
            {
                icon.SetIcon(Config.SkillIconPath + skill.spellInfo.icon, 84, 84);
                // Locked skills keep their icon, drawn at 30% brightness, with no name.
                icon.icon.color = new Color(0.3f, 0.3f, 0.3f);
                nameLabel.text = string.Empty;
                NGUITools.SetActive(noOpenObj, true);
                NGUITools.SetActive(selectObj, false);
                if (captain != null)
                {
                    int needItemId = captain.officerInfo.GetUpStarNeedItemId(index);
                    BackpackData itemData = backpackController.GetData(needItemId);
                    int num = 0;
                    // An item missing from the backpack counts as zero owned.
                    if (itemData == null)
                        num = 0;
                    else
                        num = itemData.num;
                    BackpackInfo _BPInfo = ItemPool.GetBackPackInfo(needItemId);
                    propIcon.mainTexture = ResManager.LoadExist(Config.PropsIconPath + _BPInfo.icon) as Texture;
                    // Shows "????" when the captain has fewer than index - 1 equipped spells. With
                    // index 4, two spells gives 2 < 3 and hides the count, while three shows
                    // something like "1/5".
                    if (captain.GetEquipSpellList().Count < index - 1)
                    {
                        count_label.text = "????";
                    }
                    else
                        count_label.text = num + "/" + captain.officerInfo.GetUpStarNeedItemNum(index);
                    // The colour follows the real count even while "????" is shown: white once num
                    // reaches the need, red below it.
                    if (num >= captain.officerInfo.GetUpStarNeedItemNum(index))
                    {
                        count_label.color = new Color(1f, 1f, 1f);
                    }
                    else 
                    {
                        count_label.color = new Color(1f, 0, 0);
                    }
                }
                if(bgSprite)
                    bgSprite.color = Config.GetBorderColor(skill.spellInfo.quality);
            }
            //显示技能升级的红点（判断）
            if(Red_LevelUp)
            {
                // The level-up dot is decided the same way for open and locked slots.
                if (skill.CanLvUp(captain))
                {
                    Red_LevelUp.SetActive(true);
                }
                else
                {
                    Red_LevelUp.SetActive(false);
                }
            }
        }
    }

   public object GetItemValue()
    {
        return skill;
    }

    public void SetCaptain(Officer c)
    {
		captain = c;
	}

    public void SetCaptainOperateItem(CaptainOperateItem c)
    {
        captainOperateItem = c;
    }

    public void OnClick()
    {
        if (skill != null)
        {

            if (skill.isOpen == 1)
            {
                captainOperateItem.curSelectSkill = skill;
                captainOperateItem.SelectSkill();
            }
            else
            {
                // A locked slot records its index on the officer handler and hands itself to the
                // school handler as its skillItem.
                captainOperateItem.ShowOpenSkill(index);
                captainController.CurIndex = index;
                schoolController.skillItem = this.GetComponent<SkillItem>();
            }
        }

    }

    /// <summary>
    /// Plays the object's animation if it has one, then waits one second, so a caller yielding on
    /// this resumes after that second.
    /// </summary>
    public IEnumerator PlayAniOpenSkill()
    {
        if (GetComponent<Animation>())
        {
            GetComponent<Animation>().Play();
        }
        yield return new WaitForSeconds(1f);
    }
}
