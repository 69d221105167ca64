/*
 * Fills a warship detail popup from a WarshipInfo. It sets the icon, a level-colored name, one
 * star per level, six fight stats, the country sprite, skill details and a sprite for four ship
 * types. When assigned, it also shows whether the player owns the ship. CancelOnClick destroys the
 * popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoodsDetailShipTip : MonoBehaviour
{
    private WarshipController warshipController
    {
        get
        {
            return (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP);
        }
    }

    public UILabel NameLabel;
    public UILabel AttackLabel;
    public UILabel ArmoredLabel;
    public UILabel CritLabel;
    public UILabel DodgeLabel;
    public UILabel HitLabel;
    public UILabel SpeedLabel;

    public UIIcon SkillIcon;

    public UISprite shipType;
    public UIIcon ShipIcon;

    public UILabel Label_SkillInfo;
    public UILabel Label_SkillName;
    public UISprite Country;
    public UILabel Label_Con1;
    public UILabel Label_Con2;

    public List<GameObject> Star_list;
    public GameObject State;
    public WarshipInfo shipInfo;

    public UILabel isHaveObj;

    public void Show(WarshipInfo info)
    {
        shipInfo = info;
        ShipIcon.SetIcon(shipInfo);
        NameLabel.text = Config.GetColorFormLv(shipInfo.lv) + shipInfo.chineseName + "[-]";
        // Hides every star first, so a reused popup keeps nothing from a higher level.
        for (int i = 0; i < Star_list.Count; i++)
        {
            Star_list[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < Star_list.Count; i++)
        {
            // Example: level 3 with five stars shows the first three. A level above the star count
            // shows all of them.
            if (i < shipInfo.lv)
            {
                Star_list[i].gameObject.SetActive(true);
            }
        }
        ArmoredLabel.text = shipInfo.fightProperty.hpVolume.ToString();
        SpeedLabel.text = shipInfo.fightProperty.atkSpeed.ToString();
        AttackLabel.text = shipInfo.fightProperty.atk.ToString();
        CritLabel.text = shipInfo.fightProperty.crit.ToString();
        DodgeLabel.text = shipInfo.fightProperty.dodge.ToString();
        HitLabel.text = shipInfo.fightProperty.hit.ToString();
        Country.spriteName = shipInfo.GetCountrySpriteName();
        Label_Con1.text = Config.ConfigString[918];
        Label_Con2.text = String.Empty;

        //技能-----------------
        if (shipInfo.spell != 0)
        {
            SpellInfo skill = SpellPool.GetInfo(shipInfo.spell);
            if (skill != null)
            {
                SkillIcon.SetIcon(skill);
                Label_SkillName.text = skill.name;
                Label_SkillInfo.text = skill.description;
            }
        }

        // Types outside these four keep whatever sprite name was already set.
        switch (shipInfo.typeId)
        {
            case WarshipType.BATTLAIR:
                shipType.spriteName = "chuanku39";
                break;
            case WarshipType.DESTROYER:
                shipType.spriteName = "chuanku40";
                break;
            case WarshipType.LCRUISER:
                shipType.spriteName = "chuanku41";
                break;
            case WarshipType.LCARRIER:
                shipType.spriteName = "chuanku_cv_1";
                break;
        }

        #region 战舰拥有情况显示
        // Unity's object truth test makes the ownership label optional. When it is unassigned, the
        // ownership lookup is skipped.
        if (isHaveObj)
        {
            // The label is shown only when the player's warship controller holds a ship with this
            // id.
            if (warshipController.GetWarship(shipInfo.id) != null)
            {
                isHaveObj.gameObject.SetActive(true);
            }
            else
            {
                isHaveObj.gameObject.SetActive(false);
            }
        }
        #endregion 
    }

    public void CancelOnClick()
    {
        NGUITools.Destroy(gameObject);
    }
}
