using UnityEngine;


/// <summary>
/// Skill slot that stores a SpellInfo and an index. It shows the skill's quality-colored name, its
/// icon and an optional border color. GetSpellInfo returns the stored skill.
/// </summary>
public class SkillItemTip : MonoBehaviour {

    private SpellInfo skill = null;
    public UILabel nameLabel;
    public UIIcon icon;
	public GameObject selectObj;
	public int index;
    public UISprite bgSprite;
    public void SetSpellInfo(SpellInfo item, int t_index)
    {
        skill = item;
        index = t_index;
        // A null skill still overwrites the stored skill and index, but the visuals from the
        // previous call remain.
        if (skill != null)
        {
            nameLabel.text = Config.GetColorNotShip(skill.quality) + skill.name + "[-]";
            NGUITools.SetActive(icon.gameObject, true);
            icon.SetIcon(Config.SkillIconPath + skill.icon, 84, 84);
            icon.icon.color = new Color(1, 1, 1);
            if (bgSprite)
            {
                bgSprite.color = Config.GetBorderColor(skill.quality);
            }
        }
    }
   
    public SpellInfo GetSpellInfo()
    {
        return skill;
    }
}
