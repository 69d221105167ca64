/*
 * Drives one ship's entry in the battle panel. SetItemValue takes an AbsWarship and fills in the
 * name, hp bar colour, captain portrait, country, quality, promotion stars and rank. Update then
 * re-reads the stored ship every frame to refresh hp, rage, captain-death state, the full-rage
 * effect, the captain-skill charge bar and the skill-select marker. Update and the RageSlider
 * coroutine share isInSageValue, so only one rage fill runs at a time. Other code turns overlays
 * on through SetReadSpell and UnitDestory and off through the Clear methods; Start hides all of
 * them first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战绩里飞船item
/// </summary>
public class FightShipItem : MonoBehaviour, IItemValue
{
    public UILabel nameLabel;
    public UILabel AwakenLevelLabel;
    public UISlider hpSlider;
    public UISlider rageSlider;
    public UILabel rageLabel;
    /// <summary>
    /// Set by SetItemValue and read by Update, OnClick, UseCaptainSpell and the awaken tween;
    /// Update does nothing while it is null.
    /// </summary>
    private AbsWarship ship;
    public UIIcon captainIcon;
    public GameObject captainEffectObj;
    public string[] shipIconSpriteName;
    public UILabel Label_Blood;
    public UISprite shipIconBgSprite;
    public UISprite shipIconFgSprite;
    public GameObject captainDead;

    public GameObject ReadySpellObj;
    public UIIcon readSpellIcon;    //要释放的队长技能
    public UISlider readSpellSlider;

    public GameObject spellSelectObj;   //选中技能后加效果
    public bool isInScene;
    public UIIcon CountryIcon;

    //服饰掉落
    public GameObject unitBoilerDestory;
    public GameObject unitRadarDestory;
    public GameObject unitCaptainDestory;
    public UIGrid unitGrid;
    public UIIcon spellMaskIcon;//技能准备界面的遮罩

    public GameObject NoCaptainObj;

    public UISprite sprQuality;
    public GameObject nameObject; // 隐藏用
    public List<GameObject> starList;
    public UIIcon rankIcon;// 新增船长职务显示

    /// <summary>
    /// True while RageSlider is running; Update checks it so a new fill coroutine is not started on
    /// every frame while one is still stepping.
    /// </summary>
    private bool isInSageValue = false;
    /// <summary>
    /// Set once the awaken-level tween starts and cleared in OnEnable, so repeated SetItemValue
    /// calls on an enabled item do not restart the tween.
    /// </summary>
    private bool isTweening = false;

    public void SetItemValue(object item)
    {
        if (item != null)
        {
            ship = (AbsWarship)item;
            // The level-based colour code opens before the name and NGUI's [-] tag closes it, so
            // only the name is tinted.
            nameLabel.text = Config.GetColorFormLv(ship.GetWarshipInfo().lv) + ship.shipName + "[-]";
            if (hpSlider)
            {
                // Inside the battle scene own ships get the ZD_t_xue bar and every other team gets
                // zhandou_tiao_4; outside the scene ZD_t_xue is always used.
                if (isInScene)
                {
                    if (ship.warShip.team == FightCamp.Self)
                    {
                        (hpSlider.foregroundWidget as UISprite).spriteName = "ZD_t_xue";

                    }
                    else
                    {
                        (hpSlider.foregroundWidget as UISprite).spriteName = "zhandou_tiao_4";
                    }
                }
                else
                {
                    (hpSlider.foregroundWidget as UISprite).spriteName = "ZD_t_xue";
                }
            }
            // This branch runs only when the ship has a captain and a captain icon is wired;
            // otherwise the else branch shows the no-captain placeholder and hides portrait,
            // quality, rank and stars.
            if (ship.GetCaptain() != null && captainIcon != null)
            {
                if (NoCaptainObj)
                {
                    NGUITools.SetActive(NoCaptainObj, false);
                }
                // Portrait, country and quality need officerInfo; without it they keep whatever
                // they showed before.
                if (ship.GetCaptain().officerInfo != null)
                {
                    NGUITools.SetActive(captainIcon.icon.gameObject, true);
                    captainIcon.SetIcon<Officer>(ship.GetCaptain());
                    if (CountryIcon != null)
                    {
                        CountryIcon.SetIcon(Config.CountryIconPath + OfficerPool.GetCountrySpriteName(ship.GetCaptain().officerInfo), -1, -1, -1, -1, -1);
                    }
                    if (sprQuality != null)
                    {
                        NGUITools.SetActive(sprQuality.gameObject, true);
                        sprQuality.spriteName = ship.GetCaptain().officerInfo.GetQualitySpriteName();
                    }
                }

                // Lights the first promotionStarlv stars in list order; with five stars and
                // promotionStarlv 3, entries 0 to 2 are shown and 3 to 4 hidden. A value above the
                // list size lights them all.
                for (int i = 0; i < starList.Count; i ++)
                {
                    if (i < ship.GetCaptain().promotionStarlv)
                    {
                        starList[i].SetActive(true);
                    }
                    else
                    {
                        starList[i].SetActive(false);
                    }
                }

                if (rankIcon)
                {
                    rankIcon.gameObject.SetActive(true);
                    // The rank lookup takes rank level and famous quality, so it is skipped when
                    // officerInfo is missing; a null result hides the icon.
                    CaptainRankInfo info = ship.GetCaptain().officerInfo != null ? OfficerPool.GetCaptainRankInfo(ship.GetCaptain().rankLv, ship.GetCaptain().officerInfo.famousQuality) : null;
                    if (info != null)
                    {
                        rankIcon.SetIcon(Config.CaptainRankPath + info.icon, -1, -1, -1, -1, -1);
                    }
                    else
                    {
                        rankIcon.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                if (rankIcon)
                {
                    rankIcon.gameObject.SetActive(false);
                }

                if (NoCaptainObj)
                {
                    NGUITools.SetActive(NoCaptainObj, true);
                }

                if (captainIcon)
                {
                    NGUITools.SetActive(captainIcon.icon.gameObject, false);
                }

                if (CountryIcon != null)
                {
                    // With no captain the country comes from the warship's own nationality, cast
                    // to int for the lookup.
                    CountryIcon.SetIcon(Config.CountryIconPath + OfficerPool.GetCountrySpriteName((int)ship.warshipInfo.nationality), -1, -1, -1, -1, -1);
                }

                if (sprQuality != null)
                {
                    NGUITools.SetActive(sprQuality.gameObject, false);
                }

                foreach (var item1 in starList)
                {
                    item1.SetActive(false);
                }
            }
            // Called after every non-null assignment; the isTweening guard keeps it from replaying
            // while this item stays enabled.
            OnAwakenLevelTweenStart();
        }
        else
        {
            // With null input only the awaken label is hidden; ship keeps its earlier value and
            // Update goes on reading it.
            if (AwakenLevelLabel)
            {
                AwakenLevelLabel.gameObject.SetActive(false);
            }
        }
    }

    public object GetItemValue()
    {
        return ship;
    }

    void Start()
    {
        // Hides the skill-ready, skill-select and unit-damage overlays before the first frame, so
        // they appear only when later calls turn them on.
        ClearReadSpell();
        ClearSpellSelect();
        ClearUnitDestory();
    }

    void OnEnable()
    {
        // Re-arms the awaken tween each time the item is enabled.
        isTweening = false;
    }

    //武将怒气条增加效果
    public IEnumerator RageSlider()
    {
        // Rage runs from 0 to 1000 and the slider from 0 to 1, so the target is rageValue / 1000.
        isInSageValue = true;
        // Climbs 0.01 every 0.03 s; going from 0.2 to a rage of 500 (0.5) takes 30 steps, about
        // 0.9 s. A lower target skips the loop.
        while (rageSlider.value < ship.rageValue / 1000f)
        {
            rageSlider.value += 0.01f;
            yield return new WaitForSeconds(0.03f);
        }

        // The last step can pass the target, and a falling rage never enters the loop, so both
        // cases snap to the target here; e.g. a slider at 0.5 with rage dropping to 300 jumps to
        // 0.3.
        if (rageSlider.value > ship.rageValue / 1000f)
        {
            rageSlider.value = ship.rageValue / 1000f;
        }
        isInSageValue = false;
    }

    void Update()
    {
        if (ship != null)
        {
            if (Label_Blood != null)
            {
                // Shows current hp over max hp volume, both re-read every frame.
                Label_Blood.text = ship.GetMyFightProperty().hp.ToString() + "/" + ship.GetFightProperty().hpVolume.ToString();
            }
            if (hpSlider != null)
            {
                hpSlider.value = ship.GetMyFightProperty().hp / ship.GetFightProperty().hpVolume;
            }
            if (rageSlider != null)
            {
                // Starts a fill only when no fill is running and the bar differs from the target.
                if (isInSageValue == false && rageSlider.value != ship.rageValue / 1000f)
                {
                    StartCoroutine(RageSlider());
                }

                // The thumb marker is hidden at exactly empty (0) or full (1000) rage and shown in
                // between.
                if (ship.rageValue == 1000f || ship.rageValue == 0f)
                {
                    rageSlider.thumb.gameObject.SetActive(false);
                }
                else
                {
                    rageSlider.thumb.gameObject.SetActive(true);
                }
            }

            if (rageLabel != null)
            {
                // Shows the truncated rage over the fixed maximum, e.g. 734.6 becomes 734/1000.
                rageLabel.text = ((int)ship.rageValue).ToString() + "/" + (1000f).ToString();
            }
            if (ship.GetCaptain() != null)
            {
                // Captain death state is mirrored every frame, so a captain who is no longer dead
                // has the dead overlay cleared again.
                if (ship.GetCaptain().isDead == true)
                {
                    if (captainDead != null)
                        NGUITools.SetActive(captainDead, true);

                    if (captainIcon != null)
                        captainIcon.SetDead(true);

                }
                else
                {
                    if (captainDead != null)
                        NGUITools.SetActive(captainDead, false);

                    if (captainIcon != null)
                        captainIcon.SetDead(false);

                }

                if (captainEffectObj != null)
                {
                    // The full-rage effect needs rage of at least 1000, a living ship and
                    // IsCanUseSpell; if any condition fails, the effect is hidden.
                    if (ship.rageValue >= 1000 && !ship.isDead && ship.IsCanUseSpell == true)
                    {
                        NGUITools.SetActive(captainEffectObj, true);
                        GuideController guideController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
                        // Registers tutorial guide buttons: the first own ship to reach full rage
                        // takes slot 0, and a different own ship reaching it later takes slot 1
                        // while that slot is still empty. Enemy ships never fill a slot.
                        if (FightPanel.GetInstance().GuideBtn_list[0] == null && ShipController.Instance.MyShip.Contains(ship.warShip) == true)
                        {
                            FightPanel.GetInstance().GuideBtn_list[0] = captainIcon.gameObject;
                        }
                        else
                        {
                            if (captainIcon.gameObject != FightPanel.GetInstance().GuideBtn_list[0] && FightPanel.GetInstance().GuideBtn_list[1] == null && ShipController.Instance.MyShip.Contains(ship.warShip) == true)
                            {
                                FightPanel.GetInstance().GuideBtn_list[1] = captainIcon.gameObject;
                                // When slot 1 is filled, a GuideForUseSkill guide past its first
                                // step, or any GuideForUseSkill2 guide, moves to its next step.
                                if (guideController.CurGuide != null && guideController.CurGuide is GuideForUseSkill && guideController.CurGuide.CurIndex != 0)
                                {
                                    guideController.CurGuide.DoNextStep();
                                }

                                if (guideController.CurGuide != null && guideController.CurGuide is GuideForUseSkill2)
                                {
                                    guideController.CurGuide.DoNextStep();
                                }
                            }
                        }

                    }
                    else
                    {
                        NGUITools.SetActive(captainEffectObj, false);
                    }
                }

            }

            if (ReadySpellObj)  //计算准备释放技能的进度条
            {
                if (ship.readySpell != null)
                {
                    // Elapsed time is 90 minus the remaining time, and progress is the time since
                    // the skill was readied divided by its ReadyTime. E.g. remaining 80 gives used
                    // 10; readied at 4 with ReadyTime 12 gives (10 − 4) / 12 = 0.5.
                    float usedTime = (90f - battleController.remainingTime.currentTime);
                    readSpellSlider.value = (usedTime - ship.readySpell.readySpellTime) / ship.readySpell.spellInfo.ReadyTime;
                }
                else
                {
                    // The ready overlay is hidden once the ship has no readied spell; SetReadSpell
                    // turns it back on.
                    ReadySpellObj.SetActive(false);
                }
            }

            if (spellSelectObj)
            {
                // Update only hides the select marker when selection is no longer allowed; it
                // never shows it.
                if (!ship.IsCanSpellSelect)
                {
                    spellSelectObj.SetActive(false);
                }
            }
        }
    }

    //点击第三人称视角跟踪船
    private void OnClick()
    {
        // Clicking follows the ship only in third-person view; in other views the click does
        // nothing.
        if (CameraControl.Instance.GetCurViewType() == CameraControl.ViewType.ThirdPerson)
        {
            CameraControl.Instance.SetFocusTarget(ship.warShip);
        }
    }


    //使用队长技能，随之增怒的船只置空
    public void UseCaptainSpell()
    {
        SpellForPlayer spell = ship.UseCallSpell();
        // In GUANKA mode, once no own ship still has 1000 rage after this cast, the first enemy
        // ship is allowed to use its spell.
        if (battleController.battleMode == BattleMode.GUANKA)
        {
            bool isEnd = true;

            for (int i = 0; i < battleController.selfFightCorps.GetShipList().Count; i++)
            {
                if (battleController.selfFightCorps.GetShipList()[i].rageValue >= 1000)
                {
                    isEnd = false;
                }
            }
            if (isEnd == true && battleController.enemyFightCorps != null && battleController.enemyFightCorps.GetShipList().Count > 0)
            {
                battleController.enemyFightCorps.GetShipList()[0].IsCanUseSpell = true;
            }
        }
    }

    /// <summary>
    /// 设置要释放的队长技能
    /// </summary>
    /// <param name="spell"></param>
    public void SetReadSpell(SpellForPlayer spell)
    {
        // A null spell leaves the overlay as it is; spellMaskIcon is set only when readSpellIcon
        // is wired.
        if (spell != null)
        {
            ReadySpellObj.SetActive(true);

            if (readSpellIcon)
            {
                readSpellIcon.SetIcon<SpellForPlayer>(spell);
                spellMaskIcon.SetIcon<SpellForPlayer>(spell);
            }
        }
    }

    /// <summary>
    /// 清除要释放的队长技能
    /// </summary>
    public void ClearReadSpell()
    {
        if (ReadySpellObj)
        {
            ReadySpellObj.SetActive(false);
        }
    }

    public void ClearSpellSelect()
    {
        if (spellSelectObj)
        {
            spellSelectObj.SetActive(false);
        }
    }
    public void ClearUnitDestory()
    {
        // All three damage markers are hidden together, but only when the radar marker is
        // assigned.
        if (unitRadarDestory)
        {
            NGUITools.SetActive(unitRadarDestory, false);
            NGUITools.SetActive(unitBoilerDestory, false);
            NGUITools.SetActive(unitCaptainDestory, false);
        }
    }

    /// <summary>
    /// Only radar, boiler and commander-tower damage has a marker; other unit types change nothing
    /// but still trigger the grid reposition.
    /// </summary>
    public void UnitDestory(UnitType type)
    {
        if (type == UnitType.RADAR)
        {
            if (unitRadarDestory != null)
            {
                NGUITools.SetActive(unitRadarDestory, true);
            }
        }
        else if (type == UnitType.BOILER)
        {
            if (unitBoilerDestory != null)
            {
                NGUITools.SetActive(unitBoilerDestory, true);
            }
        }
        else if (type == UnitType.COMMANDERTOWER)
        {
            if (unitCaptainDestory != null)
            {
                NGUITools.SetActive(unitCaptainDestory, true);
            }
        }
        // Repositioning lets the grid close up around the markers that are now visible.
        if (unitGrid)
        {
            unitGrid.Reposition();
        }
    }

    /// <summary>
    /// Reverse of UnitDestory: hides the marker for the given unit type and re-lays out the grid.
    /// </summary>
    public void UnitDestoryClear(UnitType type)
    {
        if (type == UnitType.RADAR)
        {
            if (unitRadarDestory != null)
            {
                NGUITools.SetActive(unitRadarDestory, false);
            }
        }
        else if (type == UnitType.BOILER)
        {
            if (unitBoilerDestory != null)
            {
                NGUITools.SetActive(unitBoilerDestory, false);
            }
        }
        else if (type == UnitType.COMMANDERTOWER)
        {
            if (unitCaptainDestory != null)
            {
                NGUITools.SetActive(unitCaptainDestory, false);
            }
        }
        if (unitGrid)
        {
            unitGrid.Reposition();
        }
    }

    public void HideName ()
    {
        NGUITools.SetActive(nameObject, false);
    }

    public void ShowName()
    {
        NGUITools.SetActive(nameObject, true);
    }

    /// <summary>
    /// 觉醒等级动画
    /// </summary>
    public void OnAwakenLevelTweenStart()
    {
        // Formats the awakening level with config string 11007 and plays its TweenPosition
        // forward. A level of 0 or less hides the label and leaves isTweening false, so a later
        // call can still play it.
        if (AwakenLevelLabel && !isTweening)
        {
            AwakenLevelLabel.gameObject.SetActive(true);
            if (ship.awakenLevel > 0 )
            {
                AwakenLevelLabel.text = string.Format(Config.ConfigString[11007], ship.awakenLevel);
                AwakenLevelLabel.GetComponent<TweenPosition>().PlayForward();
                isTweening = true;
            }
            else
            {
                AwakenLevelLabel.gameObject.SetActive(false);
            }
        }
    }

    public void OnAwakenLevelTweenFinished()
    {
        // Hides the label after the tween; isTweening stays set until the next OnEnable.
        AwakenLevelLabel.gameObject.SetActive(false);
    }

    public static BattleController battleController
    {
        // Looked up from the player's handler on each read, so it always returns whichever battle
        // handler is current.
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }

}
