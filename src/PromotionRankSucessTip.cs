/*
 * Fills a promotion-success panel from the promoted officer and a snapshot taken before promotion.
 * It shows the quality sprite, rank icon and name, a large portrait, and attack and HP with their
 * gains. It also shows the special properties this rank's promotion adds, and one star per
 * promotion level. Each gain is the plain difference between the two officers' values.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 晋级精英军官成功提示
/// </summary>
public class PromotionRankSucessTip:MonoBehaviour
{
    /// <summary>
    /// 品质图标
    /// </summary>
    public UISprite spriteQuality;
    /// <summary>
    /// 精英军官等级图片
    /// </summary>
    public UIIcon rankIcon;
    /// <summary>
    /// 军官大图片
    /// </summary>
    public UIIcon captainBigIcon;
    /// <summary>
    /// 精英军官等级名称
    /// </summary>
    public UILabel labRankName;
    /// <summary>
    /// 攻击力
    /// </summary>
    public UILabel labAtk;
    /// <summary>
    /// 生命值
    /// </summary>
    public UILabel labHp;
    /// <summary>
    /// 属性名称标签List
    /// </summary>
    public List<UILabel> propertyLabList;
    /// <summary>
    /// 属性数值标签List
    /// </summary>
    public List<UILabel> propertyValueLabList;
    /// <summary>
    /// 星级列表
    /// </summary>
    public List<GameObject> starList;
    /// <summary>
    /// 刷新
    /// </summary>
    /// <param name="captain"></param>
    public void Refresh(Officer captain,Officer oldOfficer)
    {
        spriteQuality.spriteName = captain.officerInfo.GetQualitySpriteName();
        rankIcon.SetIcon(Config.CaptainRankPath+captain.captainRankInfo.icon);
        captainBigIcon.SetBigIcon(captain.officerInfo);
        labRankName.text = captain.captainRankInfo.rankName;
        // Example: attack 120 before and 150 now shows "150" followed by " (+30)" inside NGUI
        // color markup.
        labAtk.text = captain.attackProp+"[00ff00] (+"+(captain.attackProp-oldOfficer.attackProp)+")[-]";
        labHp.text = captain.hpVolumeProp+"[00ff00] (+"+(captain.hpVolumeProp-oldOfficer.hpVolumeProp)+")[-]";
        //刷新各种属性
        List<SpecialProperty> tempList= captain.captainRankInfo.GetPromoteAddSpecialPropertyList();
        // Label slot i stands for the officer's i-th special property. Slots past the end of that
        // list are hidden.
        for (int i = 0; i < propertyLabList.Count; i++)
        {
            if (i < captain.officerInfo.GetSpecialPropList().Count)
            {
                // Records whether any promotion bonus matched this slot.
                bool darry = false;
                // Searches the promotion bonuses for one with the same property id as slot i. The
                // first match writes the slot and ends the search.
                for (int j = 0; j < tempList.Count; j++)
                {
                    if (tempList[j].propertyId == captain.officerInfo.GetSpecialPropList()[i].propertyId)
                    {
                        // A matching property whose current value is 0 is hidden, though its text
                        // is still written.
                        if (captain.GetSpecialProp(i) == 0)
                        {
                            propertyLabList[i].gameObject.SetActive(false);
                            propertyValueLabList[i].gameObject.SetActive(false);
                        }
                        else
                        {
                            propertyLabList[i].gameObject.SetActive(true);
                            propertyValueLabList[i].gameObject.SetActive(true);
                        }
                        SpecialProperty sp = tempList[j];
                        // Property ids outside these six leave the name label's earlier text in
                        // place.
                        switch ((FightPropertyType)sp.propertyId)
                        {
                            case FightPropertyType.atk:
                                propertyLabList[i].text = Config.ConfigString[147];
                                break;
                            case FightPropertyType.healthVolume:
                                propertyLabList[i].text = Config.ConfigString[150];
                                break;
                            case FightPropertyType.crit:
                                propertyLabList[i].text = Config.ConfigString[148];
                                break;
                            case FightPropertyType.resistCrit:
                                propertyLabList[i].text = Config.ConfigString[151];
                                break;
                            case FightPropertyType.hit:
                                propertyLabList[i].text = Config.ConfigString[149];
                                break;
                            case FightPropertyType.dodge:
                                propertyLabList[i].text = Config.ConfigString[152];
                                break;
                        }
                        // Both the value and the gain read slot i, so the old and new officers
                        // must list their special properties in the same order.
                        propertyValueLabList[i].text = captain.GetSpecialProp(i) + "[00ff00] (+" + (captain.GetSpecialProp(i) - oldOfficer.GetSpecialProp(i)) + ")[-]";
                        darry = true;
                        break;
                    }
                }
                // Properties that the promotion does not add are hidden.
                if (!darry)
                {
                    propertyLabList[i].gameObject.SetActive(false);
                    propertyValueLabList[i].gameObject.SetActive(false);
                }

            }
            else
            {
                propertyLabList[i].gameObject.SetActive(false);
                propertyValueLabList[i].gameObject.SetActive(false);
            }
        }
        //刷新星级
        for (int i = 0; i < starList.Count; i++)
        {
            // Example: promotionStarlv 2 shows the first two stars and hides the rest.
            if (i < captain.promotionStarlv)
            {
                starList[i].SetActive(true);
            }
            else
            {
                starList[i].SetActive(false);
            }
        }


    }
    /// <summary>
    /// 销毁
    /// </summary>
    public void OnDestory()
    {
        Destroy(gameObject);
    }
}
