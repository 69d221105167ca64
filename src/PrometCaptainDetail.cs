/*
 * Fills a promotion detail view from one officer: name, level, experience, special skill, quality
 * border, rank and nation icons, star markers, and one item per non-special skill. Nothing here
 * follows the officer afterwards, so Refresh must be called again after it changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class PrometCaptainDetail : MonoBehaviour
{
    public UILabel labName;
    public UILabel labLevel;
    public UILabel labExp;
    public UILabel labSpecialSkill;
    public UILabel labPrometionSkill;
    public UISprite sprQuality;
    public UIIcon nationIcon;
    public UIIcon captainIcon;
    public UIIcon captainRankIcon;

    public List<GameObject> protemtionStarLvList;
    public List<PrometionSkillItem> prometionSkillItemList;    

    public void Refresh(Officer captain)
    {
        labName.text = captain.officerInfo.name;
        labLevel.text = "Lv" + captain.level;
        labExp.text = captain.currentExp + "/" + captain.nextExp;
        // Assumes the officer has a special skill, since its spellInfo is read directly.
        labSpecialSkill.text = captain.GetSpecialSkill().spellInfo.name + captain.GetSpecialSkill().spellInfo.description;
        sprQuality.spriteName = captain.officerInfo.GetQualitySpriteName();
        captainRankIcon.SetIcon(Config.CaptainRankPath +
            OfficerPool.GetCaptainRankInfo(captain.rankLv, captain.officerInfo.famousQuality).icon);
        // The promotion skill line is gray with a lock note until IsOpenPrometionSkill, then
        // yellow with no note; the [-] tag closes the NGUI color. When the spell id resolves to
        // nothing, the line is empty.
        var spell = SpellPool.GetInfo(captain.officerInfo.promotionFiveLevelSpell);
        if (spell != null)
        {
            string colorName = "[D6D6D6]";
            string lockString = Config.ConfigString[2026];
            if (captain.IsOpenPrometionSkill)
            {
                colorName = "[ffff00]";
                lockString = string.Empty;
            }
            labPrometionSkill.text = colorName + spell.name + ": " + spell.description + lockString + "[-]";
        }
        else
        {
            labPrometionSkill.text = string.Empty;
        }
        nationIcon.SetIcon(Config.CountryIconPath + OfficerPool.GetCountrySpriteName(captain.officerInfo));
        captainIcon.SetIcon(captain.officerInfo);
        // The first promotionStarlv markers are turned on and the rest off; e.g. star level 3 with
        // five markers shows three.
        for (int i = 0; i < protemtionStarLvList.Count; i++)
        {
            if (i < captain.promotionStarlv)
            {
                protemtionStarLvList[i].SetActive(true);
            }
            else
            {
                protemtionStarLvList[i].SetActive(false);
            }
        }
        var list = captain.GetCaptianSkillListNoSpecial();
        // One item per skill, in order and given its index; any extra items are hidden.
        for (int i = 0; i < prometionSkillItemList.Count; i++)
        {
            if (i < list.Count)
            {
                prometionSkillItemList[i].gameObject.SetActive(true);
                prometionSkillItemList[i].SetIndex(i);
                prometionSkillItemList[i].SetItemValue(list[i]);
            }
            else
            {
                prometionSkillItemList[i].gameObject.SetActive(false);
            }
        }
    }
}
