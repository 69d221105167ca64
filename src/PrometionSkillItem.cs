/*
 * Shows one special skill slot in the promotion panel. SetItemValue stores the skill and calls
 * Refresh. An open skill gets a quality-coloured name, its level and a full-colour icon. A locked
 * one gets a dimmed icon and the locked marker. OnOpenSkill on a locked skill asks the promotion
 * panel to show its unlock dialog for this slot's index.
 */
using UnityEngine;
public class PrometionSkillItem : MonoBehaviour, IItemValue
{
    public UILabel nameLabel;
    public UILabel labLevel;
    public UILabel labDescribe;
    public UIIcon icon;
    public GameObject noOpenObj;
    public UISprite bgSprite;

    private SpellForPlayer skill;
    /// <summary>
    /// Set by SetIndex and passed to CaptainPromotePanel.ShowOpenSkill.
    /// </summary>
    private int index;
    public void SetItemValue(object item)
    {
        skill = (SpellForPlayer)item;
        Refresh();

    }
    public object GetItemValue()
    {
        return skill;
    }
    /// <summary>
    /// 刷新
    /// </summary>
    public void Refresh()
    {
        // A null skill leaves every label and icon as it was.
        if (skill != null)
        {
            labDescribe.text = skill.GetDes();

            if (skill.IsOpen)
            {
                nameLabel.text = Config.GetColorNotShip(skill.spellInfo.quality) + skill.spellInfo.name + "[-]";
                labLevel.text = "Lv" + skill.level;
                NGUITools.SetActive(icon.gameObject, true);
                icon.SetIcon(Config.SkillIconPath + skill.spellInfo.icon, 84, 84);
                icon.icon.color = new Color(1.0f, 1.0f, 1.0f);
                NGUITools.SetActive(noOpenObj, false);
                if (bgSprite)
                {
                    bgSprite.color = Color.white;
                    bgSprite.color = Config.GetBorderColor(skill.spellInfo.quality);
                }
            }
            else
            {
                icon.SetIcon(Config.SkillIconPath + skill.spellInfo.icon, 84, 84);
                // Locked skills keep their icon but dim it to 30% brightness and blank the name
                // and level.
                icon.icon.color = new Color(0.3f, 0.3f, 0.3f);
                nameLabel.text = string.Empty;
                labLevel.text = string.Empty;
                NGUITools.SetActive(noOpenObj, true);
                if (bgSprite)
                {
                    bgSprite.color = Config.GetBorderColor(skill.spellInfo.quality);
                }
            }

        }
    }
    public void SetIndex(int index)
    {
        this.index = index;
    }
    /// <summary>
    /// 解锁专属技能
    /// </summary>
    public void OnOpenSkill()
    {
        // Acts only for a locked skill, and only if the promotion panel is found.
        if (skill != null && !skill.IsOpen)//技能没解锁的情况下
        {
            CaptainPromotePanel shipHousePanel = PanelManager.GetInstance().GetPanel(Config.CaptainPromotePanel) as CaptainPromotePanel;
            if (shipHousePanel != null)
            {
                shipHousePanel.ShowOpenSkill(index);
            }
        }

    }
}
