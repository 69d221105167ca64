/*
 * Shows one officer (tCap) in a detail panel and sends the player's actions on it to the server.
 * SetItemValue sets the officer, keeps or resets the selected skill and calls Refresh. Refresh
 * lays out buttons, fills the four SkillItem slots that Init created, then calls RefreshSkill for
 * the selected skill's detail and upgrade cost. So Init must run before the first Refresh. The
 * button handlers only send requests through OfficerAction or ShipHouseAction, or show tips. The
 * upgrade-star dialog passes the officer through captainController.curOfficer, and FireBtnMethod
 * passes it through captainController.SelectCapList.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
public class CaptainOperateItem : MonoBehaviour, IItemValue
{
    /// <summary>
    /// Chooses the controller that supplies the current officer in FireBtnMethod and
    /// XieRenBtnMethod: ShipHouse reads shiphouseController, anything else reads schoolController.
    /// Refresh sets the same buttons for both values.
    /// </summary>
    public enum CaptainOperateType
    {
        ShipHouse = 1,
        Captain = 2
    }
    public CaptainOperateType captainOperateType;
    /// <summary>商船中 选中的师傅 或者 师傅列表中 点击的师傅</summary>
    public Officer tCap;
    /// <summary>
    /// The skill shown in the skill detail area. SetItemValue resets it to the first spell when it
    /// is not in the new officer's spellList or is not open. RefreshSkill highlights the slot whose
    /// value is this same object reference.
    /// </summary>
    public SpellForPlayer curSelectSkill;
    public UILabel capNameLabel;
    public UILabel capDesLabel;
    public UIGrid capSkillGrid;
    public UILabel skillNameLabel;
    public UILabel skillLevelLabel;
    public UILabel skillDesLabel;
    public UILabel refreshSkillNeedNum;
    private GameObject skillItemPrb;
    /// <summary>解雇师傅弹出框</summary>
    public GameObject fireCapTip;

    public UILabel capSayLbl;

    public GameObject XieRenBtn;
    public GameObject UpSkillBtn;

    public CaptainShengXingItem skillUpItem;
    //刷新技能 多余师傅需隐藏
    public System.Collections.Generic.List<GameObject> btnList;

    public GameObject MaxShengXingObj;
    //师傅升星弹出框
    public GameObject OpenSkillWindow;
    //师傅升星的数量 方式
    public UILabel label_count;
    public UILabel label_way;
    public UITexture propIcon;
    //专属技能
    public UILabel label_specialSpell;
    //需要的道具名称
    public UILabel label_nameSpell;

    public CaptainIcon Icon_Captain;
    //师傅的经验
    public UILabel labExp;
    //师傅的战力
    public UILabel labFightPower;

    public GameObject parent;
    //升星需要的Icon
    public UIIcon SkillIcon;
    //升星锁定的技能名称
    public UILabel Label_LockSpellName;
    //升星的技能描述
    public UILabel Label_SkillDis;
    //解雇的道具
    public List<GoodsItem> GoodsList;
    //解雇师傅需要银两的数量
    public UILabel label_gold;
    //师傅等级
    public UILabel labLevel;


    //师傅框
    public GameObject captainBoxObj;
    //无师傅
    public GameObject noCaptainObj;
    //师傅详细信息
    public GameObject detailObj;
    //师傅技能升级
    public GameObject upgradeSkillObj;

    //退役按钮
    public GameObject buttonTuiYi;

    //国家图标
    public UIIcon shipCountryIcon;
    //师傅转阶技能名字
    public UILabel labPrometeSkill;


    public List<GameObject> prometeStarList;

    //师傅转阶按钮
    public GameObject promotionBtn;

    //技能上升按钮
    public GameObject Red_CaptainSpell;

    public GameObject buttonShangRen;



    public UILabel labAttack;
    public UILabel labHp;

    public List<UILabel> labSpecialPropNameList;
    public List<UILabel> labSpecialPropValueList;

    /// <summary>
    /// Holds the four slots built by Init. Refresh writes slot i for non-special skill i, so it
    /// relies on an officer having no more than four such skills.
    /// </summary>
    private List<SkillItem> skillItemList = new List<SkillItem>();
    /// <summary>
    /// Each of these properties looks the handler up on the current player at every access, and the
    /// `as` cast gives null if the handler has another type.
    /// </summary>
    private ShipHouseController shiphouseController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        }
    }
    private OfficerHandler captainController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        }
    }
    private BackpackController backpackController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
        }
    }
    private CurrencyController currencyController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        }
    }
    private SchoolHandler schoolController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler;
        }
    }

    /// <summary>
    /// Shows the detail view, hides the skill-upgrade view and adds four SkillItem children to the
    /// grid. Each child is tied to this item and the current tCap and starts with no skill. The
    /// list is cleared first, but children from an earlier call are not removed from the grid.
    /// </summary>
    public void Init()
    {
        detailObj.SetActive(true);
        upgradeSkillObj.SetActive(false);


        skillItemPrb = ResManager.LoadExist(Config.ComponentItemPath + Config.SkillItem) as GameObject;

        skillItemList.Clear();
        for (int i = 0; i < 4; ++i)
        {
            GameObject go = NGUITools.AddChild(capSkillGrid.gameObject, skillItemPrb);
            go.name = "SkillItem" + i;
            SkillItem obj = go.GetComponent<SkillItem>();
            obj.SetCaptainOperateItem(this);
            obj.SetCaptain(tCap);
            obj.SetItemValue(null, i);
            skillItemList.Add(obj);
        }
    }
    /// <summary>
    /// Removes every child of parent, where the AddTextShow coroutines spawn floating text, so
    /// leftovers from the last showing go each time the panel is enabled. The loop walks backwards
    /// because DestroyImmediate detaches a child at once and shifts the indexes after it.
    /// </summary>
    private void OnEnable()
    {
        for (int i = parent.transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(parent.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>刷新界面</summary>
    public void Refresh()
    {
        if (tCap != null)
        {


            captainBoxObj.SetActive(true);
            if (noCaptainObj)
                noCaptainObj.SetActive(false);

            // An officer the player owns gets the action buttons. Any other officer gets btnList
            // hidden and all of its non-special skills marked open, so every skill shows as
            // unlocked.
            bool isContainCaptain = captainController.ContainsCaptain(tCap);
            if (isContainCaptain)
            {
                // A missing button gives Vector3.zero here and is never written back, so only the
                // x of existing buttons changes.
                Vector3 xiePos = (XieRenBtn == null) ? Vector3.zero : XieRenBtn.transform.localPosition;
                Vector3 tuiPos = (buttonTuiYi == null) ? Vector3.zero : buttonTuiYi.transform.localPosition;
                Vector3 shangPos = (buttonShangRen == null) ? Vector3.zero : buttonShangRen.transform.localPosition;
                // At quality 4 or above the promotion button shows and the three buttons move to x
                // = 100 to make room for it. Below 4 the promotion button hides and the buttons
                // sit at x = 250.
                if (tCap.officerInfo.quality >= 4)
                {

                    promotionBtn.SetActive(true);
                    xiePos.x = 100;
                    tuiPos.x = 100;
                    shangPos.x = 100;
                }
                else
                {

                    promotionBtn.SetActive(false);
                    xiePos.x = 250;
                    tuiPos.x = 250;
                    shangPos.x = 250;
                }

                if (XieRenBtn)
                {
                    XieRenBtn.transform.localPosition = xiePos;
                }

                if (buttonTuiYi)
                {
                    buttonTuiYi.transform.localPosition = tuiPos;
                }

                if (buttonShangRen)
                {
                    buttonShangRen.transform.localPosition = shangPos;
                }

                // All of btnList is shown first. The branches below then pick between the
                // unequip/skill-up pair and the retire button, based on whether the officer is on
                // a ship.
                foreach (GameObject go in btnList)
                {
                    NGUITools.SetActive(go, true);
                }

                if (captainOperateType == CaptainOperateType.Captain)
                {
                    if (tCap.ship != null)
                    {
                        NGUITools.SetActive(XieRenBtn, true);
                        NGUITools.SetActive(UpSkillBtn, true);
                        NGUITools.SetActive(buttonTuiYi, false);

                    }
                    else
                    {
                        NGUITools.SetActive(XieRenBtn, false);
                        NGUITools.SetActive(UpSkillBtn, false);
                        NGUITools.SetActive(buttonTuiYi, true);
                    }
                }
                else
                {
                    if (tCap.ship != null)
                    {
                        NGUITools.SetActive(XieRenBtn, true);
                        NGUITools.SetActive(UpSkillBtn, true);
                        NGUITools.SetActive(buttonTuiYi, false);
                    }
                    else
                    {
                        NGUITools.SetActive(XieRenBtn, false);
                        NGUITools.SetActive(UpSkillBtn, false);
                        NGUITools.SetActive(buttonTuiYi, true);
                    }
                }

            }
            else
            {
                foreach (GameObject go in btnList)
                {
                    NGUITools.SetActive(go, false);
                }

                List<SpellForPlayer> tmpList = tCap.GetCaptianSkillListNoSpecial();
                foreach (SpellForPlayer spell in tmpList)
                {
                    // Sets IsOpen on each spell object that the list returns.
                    spell.IsOpen = true;
                }
                if (buttonTuiYi)
                {
                    buttonTuiYi.SetActive(false);
                }
                
            }

            capNameLabel.text = tCap.officerInfo.name;
            labLevel.text = "Lv." + tCap.level;
            capDesLabel.text = tCap.officerInfo.explain;
            if (capSayLbl != null)
            {
                capSayLbl.text = OfficerPool.GetWordInfo(1);
            }

            Icon_Captain.SetValue(tCap.officerInfo, tCap.promotionStarlv, tCap.rankLv, 0, 0);

            // Binds slot i to the i-th non-special skill. Slot 0 also becomes
            // ShipHousePanel.instance.GuideBtn_list[3], so that panel instance must exist whenever
            // an officer has at least one such skill.
            for (int i = 0; i < tCap.GetCaptianSkillListNoSpecial().Count; ++i)
            {
                //只初始化专属外的
                NGUITools.SetActive(skillItemList[i].gameObject, true);
                SkillItem obj = skillItemList[i];
                obj.SetCaptainOperateItem(this);
                obj.SetCaptain(tCap);
                obj.SetItemValue(tCap.GetCaptianSkillListNoSpecial()[i], i);
                if (i == 0)
                {
                    ShipHousePanel.instance.GuideBtn_list[3] = skillItemList[i].gameObject;
                }


            }
            // Hides and clears the slots left over. For example, with 3 skills, slot 3 is hidden
            // and gets a null value.
            for (int i = tCap.GetCaptianSkillListNoSpecial().Count; i < skillItemList.Count; i++)
            {
                NGUITools.SetActive(skillItemList[i].gameObject, false);
                SkillItem obj = skillItemList[i];
                obj.SetCaptainOperateItem(this);
                obj.SetCaptain(tCap);
                obj.SetItemValue(null, i);

            }

            // Re-lays out the grid after slots were shown or hidden.
            capSkillGrid.Reposition();
            RefreshSkill();
            // Assumes every officer has a special skill; its name and description are joined with
            // no separator.
            label_specialSpell.text = tCap.GetSpecialSkill().spellInfo.name+ tCap.GetSpecialSkill().spellInfo.description;
            // When no exp entry exists for the current level, ConfigString[663] replaces the
            // "current/next" text. The [00ff00]…[-] pairs are NGUI colour tags.
            if (OfficerPool.GetCaptainExpInfo(tCap.level) == null)
            {
                labExp.text = "[00ff00]" + Config.ConfigString[663] + "[-]";
            }
            else
            {
                labExp.text = "[00ff00]" + tCap.currentExp + "[-]/" + tCap.nextExp;
            }
                
            labFightPower.text = "[00ff00]" + tCap.grade;
            // Activates the first promotionStarlv stars and hides the rest. For example, star
            // level 2 with five star objects shows two.
            for (int j = 0; j < prometeStarList.Count; j++)
            {
                if (j < tCap.promotionStarlv)
                {
                    prometeStarList[j].SetActive(true);
                }
                else
                {
                    prometeStarList[j].SetActive(false);
                }
            }

            // The five-level promotion skill shows in white with ConfigString[2026] appended while
            // it is not opened, and in yellow with no suffix once it is. The label is empty when
            // the officer's info has no such spell.
            SpellInfo spellInfo = SpellPool.GetInfo(tCap.officerInfo.promotionFiveLevelSpell);
            if (spellInfo != null)
            {
                string color = "[ffffff]";
                string textStr = Config.ConfigString[2026];
                if (tCap.IsOpenPrometionSkill)
                {
                    color = "[ffff00]";
                    textStr = string.Empty;
                }

                labPrometeSkill.text = color + spellInfo.name + ": " + spellInfo.description + textStr + "[-]";
            }
            else
            {
                labPrometeSkill.text = string.Empty;
            }

            labAttack.text = tCap.attackProp.ToString();
            labHp.text = tCap.hpVolumeProp.ToString();

            // For each label pair j, the pair shows only if the officer's j-th special property
            // also appears in the rank's promote-add list, and then hides again if
            // GetSpecialProp(j) is 0. Property types not in the switch keep whatever name text the
            // label already had.
            List<SpecialProperty> specialPropList = tCap.captainRankInfo.GetPromoteAddSpecialPropertyList();
            for (int j = 0; j < labSpecialPropNameList.Count; j++)
            {
                if (j < tCap.officerInfo.GetSpecialPropList().Count)
                {
                    bool show = false;
                    for (int k = 0; k < specialPropList.Count; k++)
                    {
                        if (specialPropList[k].propertyId == tCap.officerInfo.GetSpecialPropList()[j].propertyId)
                        {
                            if (tCap.GetSpecialProp(j) == 0)
                            {
                                labSpecialPropNameList[j].gameObject.SetActive(false);
                                labSpecialPropValueList[j].gameObject.SetActive(false);

                            }
                            else
                            {
                                labSpecialPropNameList[j].gameObject.SetActive(true);
                                labSpecialPropValueList[j].gameObject.SetActive(true);
                            }

                            switch ((FightPropertyType)specialPropList[k].propertyId)
                            {
                                case FightPropertyType.atk:
                                    labSpecialPropNameList[j].text = Config.ConfigString[147];
                                    break;
                                case FightPropertyType.healthVolume:
                                    labSpecialPropNameList[j].text = Config.ConfigString[150];
                                    break;
                                case FightPropertyType.crit:
                                    labSpecialPropNameList[j].text = Config.ConfigString[148];
                                    break;
                                case FightPropertyType.resistCrit:
                                    labSpecialPropNameList[j].text = Config.ConfigString[151];
                                    break;
                                case FightPropertyType.hit:
                                    labSpecialPropNameList[j].text = Config.ConfigString[149];
                                    break;
                                case FightPropertyType.dodge:
                                    labSpecialPropNameList[j].text = Config.ConfigString[152];
                                    break;
                            }

                            labSpecialPropValueList[j].text = tCap.GetSpecialProp(j).ToString();
                            show = true;
                            break;
                        }
                    }
                    if (!show)
                    {
                        labSpecialPropNameList[j].gameObject.SetActive(false);
                        labSpecialPropValueList[j].gameObject.SetActive(false);
                    }
                }
                else
                {
                    labSpecialPropNameList[j].gameObject.SetActive(false);
                    labSpecialPropValueList[j].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // With no officer, the whole officer box is swapped for the empty-state object.
            captainBoxObj.SetActive(false);
            if (noCaptainObj)
                noCaptainObj.SetActive(true);
        }
    }
    /// <summary>
    /// Spawns a floating text item under parent reading ConfigString[196] followed by the grade in
    /// green. It then polls every 0.2 s while the item's Animation plays. The item is not destroyed
    /// here; OnEnable clears it later.
    /// </summary>
    IEnumerator AddTextShow(int grade)
    {
        GameObject obj = NGUITools.AddChild(parent, ResManager.LoadExist(Config.ComponentItemPath + Config.PropertyTextItem) as GameObject);
        string str = Config.ConfigString[196] + "[00ff00]" + grade;
        propertyTextItem = obj.GetComponent<PropertyTextItem>();
        propertyTextItem.SetItemValue(str);
        while (propertyTextItem.GetComponent<Animation>().isPlaying)
            yield return new WaitForSeconds(0.2f);
    }
    /// <summary>
    /// Wraps each run of digits and '%' in green tags before spawning the floating text. For
    /// example, "15% atk" becomes "[00ff00]15%[-] atk". A run that ends the string gets no closing
    /// [-], because the tag is only added when a non-matching character follows.
    /// </summary>
    IEnumerator AddTextShow(string str)
    {
        Regex regex = new Regex("[0-9%]");
        string tmpStr = string.Empty;
        bool isNumStart = false;
        for (int i = 0; i < str.Length; i++)
        {
            if (regex.IsMatch(str[i].ToString()))
            {
                if (!isNumStart)
                {
                    isNumStart = true;
                    tmpStr += "[00ff00]";
                }
            }
            else
            {
                if (isNumStart)
                {
                    tmpStr += "[-]";
                    isNumStart = false;
                }
            }
            tmpStr += str[i];
        }
        GameObject obj = NGUITools.AddChild(parent, ResManager.LoadExist(Config.ComponentItemPath + Config.PropertyTextItem) as GameObject);
        propertyTextItem = obj.GetComponent<PropertyTextItem>();
        propertyTextItem.SetItemValue(tmpStr);
        while (propertyTextItem.GetComponent<Animation>().isPlaying)
            yield return new WaitForSeconds(0.1f);
    }
    /// <summary>
    /// Shared by both AddTextShow coroutines. A later call replaces it, so an earlier coroutine
    /// still running then polls the newer item's animation.
    /// </summary>
    PropertyTextItem propertyTextItem;
    #region 解雇师傅

    /// <summary>“解雇师傅”按钮方法1</summary>
    public void FireBtnMethod()
    {
        // The officer comes from the controller's curCaptain, not from tCap. It becomes the only
        // entry of SelectCapList, which FireCaptainItem.SureToFire reads when the fire is
        // confirmed. The goods request follows.
        Officer cap = null;
        if (captainOperateType == CaptainOperateType.ShipHouse)
        {
            cap = shiphouseController.curCaptain;
        }
        else
        {
            cap = schoolController.curCaptain;
        }

        List<int> tmpList = new List<int>();
        tmpList.Add(cap.id);

        captainController.SelectCapList.Clear();
        captainController.SelectCapList.Add(cap);

        OfficerAction.GetInstance().ApplyFireCapForGoods(tmpList);
    }

    public void ShangRenBtnMethod()
    {
        // The officer's nationality must equal the selected ship's, otherwise tip 22017 shows. The
        // officer's current ship is stored in tmpShip before the equip request, and the ship id is
        // cast to short.
        if (tCap.officerInfo.nationality != shiphouseController.curSelectShip.GetWarshipInfo().nationality)
        {
            TipManager.GetInstance().ShowTip(22017, null, null, null, null);
        }
        else
        {
            shiphouseController.tmpShip = tCap.ship;
            ShipHouseAction.GetInstance().EquipCaptain((short)shiphouseController.curSelectShip.id, tCap.id);
        }

    }

    public void XieRenBtnMethod()
    {
        // The first assignment is replaced in both branches. Either way cap.ship must be non-null,
        // or reading its id throws.
        Officer cap = shiphouseController.curCaptain;
        if (captainOperateType == CaptainOperateType.ShipHouse)
        {
            cap = shiphouseController.curCaptain;
            ShipHouseAction.GetInstance().UnEquipCaptain((short)cap.ship.id, cap.id);
        }
        else
        {
            cap = schoolController.curCaptain;
            ShipHouseAction.GetInstance().UnEquipCaptain((short)cap.ship.id, cap.id);
        }
    }
    /// <summary>取消按钮</summary>
    public void TipCancel()
    {
        NGUITools.SetActive(fireCapTip, false);
    }
    /// <summary>确定按钮</summary>
    public void TipFireBtn()
    {
        if (capSayLbl != null)
        {
            capSayLbl.text = OfficerPool.GetWordInfo(2);
        }


        List<int> tmpList = new List<int>();
        tmpList.Add(tCap.id);

        OfficerAction.GetInstance().FireCaptain(tmpList);

        if (tCap.ship == null)
        {
            StartCoroutine("FireAni");
        }
    }

    /// <summary>
    /// Plays each active goods item's Animation, waiting 0.2 s after every slot, inactive ones
    /// included. Four slots take about 0.8 s before the panel and the fire tip are hidden.
    /// </summary>
    public IEnumerator FireAni()
    {
        //解雇动画
        for (int i = 0; i < GoodsList.Count; i++)
        {
            if (GoodsList[i].gameObject.activeSelf)
            {
                GoodsList[i].GetComponent<Animation>().Play();
            }
            yield return new WaitForSeconds(0.2f);
        }

        NGUITools.SetActive(gameObject, false);
        NGUITools.SetActive(fireCapTip, false);
    }

    #endregion


    #region 技能按钮
    /// <summary>更新技能信息和按钮</summary>
    public void RefreshSkill()
    {
        // With a selected skill: its slot is highlighted, its name, level and description are
        // filled, and the upgrade cost is read from SpellPool for its current level. With none:
        // the labels clear and the three action buttons hide.
        if (curSelectSkill != null)
        {
            for (int i = 0; i < skillItemList.Count; ++i)
            {
                if (skillItemList[i].GetItemValue() != null)
                {
                    SpellForPlayer tmpSpell = skillItemList[i].GetItemValue() as SpellForPlayer;

                    if (tmpSpell == curSelectSkill)
                    {
                        NGUITools.SetActive(skillItemList[i].selectObj, true);
                    }
                    else
                    {
                        NGUITools.SetActive(skillItemList[i].selectObj, false);
                    }
                }
                else
                {
                    NGUITools.SetActive(skillItemList[i].selectObj, false);
                }
            }
            skillNameLabel.text = Config.GetColorNotShip(curSelectSkill.spellInfo.quality) + curSelectSkill.spellInfo.name + "[-]";
            skillLevelLabel.text = "Lv." + curSelectSkill.level;
            skillDesLabel.text = curSelectSkill.GetDes();
            refreshSkillNeedNum.text = captainController.GetRefreshSkillNeedNum().ToString();
            // Expects an upgrade entry for every level a skill can have; skillUpInfo is
            // dereferenced without a check.
            SpellUpInfo skillUpInfo = SpellPool.GetSkillUpInfo(curSelectSkill.level);

            int itemId = skillUpInfo.needItemId;
            BackpackInfo bagInfo = null;
            // An item id of 0 means no item is needed, so the icon stays empty and the owned count
            // stays 0. A missing backpack entry also counts as 0.
            if (itemId != 0)
            {
                bagInfo = ItemPool.GetBackPackInfo(itemId);
            }
            string icon = string.Empty;
            int itemNum = 0;
            if (bagInfo != null)
            {
                icon = bagInfo.icon;
                BackpackData data = backpackController.GetData(bagInfo.id);
                if (data == null)
                {
                    itemNum = 0;
                }
                else
                {
                    itemNum = data.num;
                }
            }
            // The cost widget hides only when neither an item nor gold is needed, but it is given
            // values in both cases.
            if (skillUpInfo.needItemId == 0 && skillUpInfo.uplevelNeedGold == 0)
            {
                NGUITools.SetActive(skillUpItem.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(skillUpItem.gameObject, true);
            }
            skillUpItem.SetItemValue(skillUpInfo.uplevelNeedGold, icon, skillUpInfo.needItemNum, itemNum);

            bool isContainCaptain = captainController.ContainsCaptain(tCap);

            // The upgrade button shows only for an owned officer whose selected skill has isOpen
            // == 1. Its collider is enabled when the skill level is below the player's level, and
            // this method never disables it.
            if (isContainCaptain)
            {
                NGUITools.SetActive(UpSkillBtn, false);
                if (curSelectSkill.isOpen == 1)
                {
                    {
                        if (curSelectSkill.level < GameManager.GetInstance().GetPlayer().level)
                        {
                            UpSkillBtn.GetComponent<BoxCollider>().enabled = true;

                        }
                    }






                    NGUITools.SetActive(UpSkillBtn, true);
                }
                else
                {
                    NGUITools.SetActive(UpSkillBtn, false);
                }
            }
            else
            {
                NGUITools.SetActive(UpSkillBtn, false);
            }
            //红点
            if (Red_CaptainSpell)
            {
                // The red dot follows CanLvUp for the current officer.
                if (curSelectSkill.CanLvUp(tCap))
                {
                    Red_CaptainSpell.SetActive(true);
                }
                else
                {
                    Red_CaptainSpell.SetActive(false);
                }
            }
        }
        else
        {
            skillNameLabel.text = string.Empty;
            skillLevelLabel.text = string.Empty;
            skillDesLabel.text = string.Empty;
            skillUpItem.SetItemValue(0, string.Empty, 0, 0);
            NGUITools.SetActive(XieRenBtn, false);
            NGUITools.SetActive(UpSkillBtn, false);
            NGUITools.SetActive(buttonTuiYi, false);
        }
    }

    /// <summary>
    /// 面板上技能点击
    /// </summary>
    public void SelectSkill()
    {
        // Switches from the detail view to the skill-upgrade view before filling it.
        detailObj.SetActive(false);
        upgradeSkillObj.SetActive(true);
        RefreshSkill();
    }
    /// <summary>升级技能</summary>
    public void SkillUpBtn()
    {
        // The skill level must be below the officer's level, otherwise tip 22019 shows. The
        // backpack must then hold at least needNum of the item; a missing entry fails even if
        // needNum is 0 and shows tip 13002. When UseAllCurrency returns true, the gold is taken
        // and the request goes out at once. This gameObject and the name "SendSkillUpByDim" are
        // passed along with the gold list.
        SpellUpInfo skillUpInfo = SpellPool.GetSkillUpInfo(curSelectSkill.level);
        
        int nowId = skillUpInfo.needItemId;
        int needGold = skillUpInfo.uplevelNeedGold;
        int needNum = skillUpInfo.needItemNum;
        if (curSelectSkill.level < tCap.level)
        {
            BackpackData data = backpackController.GetData(nowId);
            if (data != null && data.num >= needNum)
            {
                List<Currency> goldList = new List<Currency>();
                Currency gold = new Currency();
                gold.type = Currency.CURRENCY_TYPE.GOLD;
                gold.restAmount = needGold;
                goldList.Add(gold);

                if (currencyController.UseAllCurrency(goldList, gameObject, "SendSkillUpByDim"))
                {
                    SendSkillUp();
                }
            }
            else
            {
                TipManager.GetInstance().ShowTip(13002, null, null, null, null);
            }
        }
        else
        {
            TipManager.GetInstance().ShowTip(22019, null, null, null, null);
        }
    }

    /// <summary>发送升级请求</summary>
    public void SendSkillUp()
    {
        // Sends the upgrade with flag 0, after repeating the level check. SendSkillUpByDim sends
        // the same request with flag 1.
        if (curSelectSkill.level < tCap.level)
        {
            OfficerAction.GetInstance().UpgradeSkill(tCap.id, tCap.GetSkillIndex(curSelectSkill.id), 0);
        }
        else
        {
            TipManager.GetInstance().ShowTip(22019, null, null, null, null);
        }
    }

    public void SendSkillUpByDim()
    {
        if (curSelectSkill.level < tCap.level)
        {
            OfficerAction.GetInstance().UpgradeSkill(tCap.id, tCap.GetSkillIndex(curSelectSkill.id), 1);
        }
        else
        {
            TipManager.GetInstance().ShowTip(22019, null, null, null, null);
        }
    }
    /// <summary>技能刷新按钮</summary>
    public void SkillRefreshBtn()
    {
        // curSelectSkill must be non-null; the skill is identified by its index on the officer.
        OfficerAction.GetInstance().RefreshSkill(tCap.id, tCap.GetSkillIndex(curSelectSkill.id));
    }
    #endregion

    /// <summary>
    /// Plays the panel's Animation only if the component exists.
    /// </summary>
    public void Show()
    {
        if (GetComponent<Animation>())
            GetComponent<Animation>().Play();
    }


    #region 师傅升星
    /// <summary>升星界面内容</summary>
    public void ShowOpenSkill(int index)
    {

        // Fills the upgrade-star dialog for the non-special skill at index with the item icon,
        // where to get the item, the skill name and description, and an "owned/needed" count. The
        // count reads "????" when the equipped spell count is below index - 1; for example, index
        // 4 with 2 equipped spells. Setting curOfficer here is what OpenSkill reads later.
        int itemID = tCap.officerInfo.GetUpStarNeedItemId(index);
        BackpackData data = backpackController.GetData(itemID);
        int num = 0;
        if (data == null)
        {
            num = 0;
        }
        else
        {
            num = data.num;
        }
        BackpackInfo bagInfo = ItemPool.GetBackPackInfo(itemID);
        propIcon.mainTexture = ResManager.LoadExist(Config.PropsIconPath + bagInfo.icon) as Texture;
        Label_LockSpellName.text = Config.GetColorNotShip(tCap.GetCaptianSkillListNoSpecial()[index].spellInfo.quality) + tCap.GetCaptianSkillListNoSpecial()[index].spellInfo.name + "[-]";
        Label_SkillDis.text = tCap.GetCaptianSkillListNoSpecial()[index].GetDes();
        SkillIcon.SetIcon(tCap.GetCaptianSkillListNoSpecial()[index].spellInfo);
        label_way.text = bagInfo.getDescription;
        if (tCap.GetEquipSpellList().Count < index - 1)
        {
            label_count.text = "????";
        }
        else
        {
            label_count.text = num + "/" + tCap.officerInfo.GetUpStarNeedItemNum(index);
        }
        captainController.curOfficer = tCap;
        OpenSkillWindow.SetActive(true);
    }
    /// <summary>
    /// 请求升星
    /// </summary>
    public void OpenSkill()
    {
        // Uses curOfficer and CurIndex, not tCap. It needs enough items and needs the non-special
        // equipped spell count to equal CurIndex, so only the next slot in order can open. For
        // example, with 2 skills equipped only index 2 passes; any other index shows tip 22016.
        BackpackData data = backpackController.GetData(captainController.curOfficer.officerInfo.GetUpStarNeedItemId(captainController.CurIndex));
        if (data != null && data.num >= captainController.curOfficer.officerInfo.GetUpStarNeedItemNum(captainController.CurIndex))
        {
            if (captainController.curOfficer.GetEquipSpellListNoSpecial().Count == captainController.CurIndex)
            {
                SureToOpenSkill();
                OpenSkillWindow.SetActive(false);
            }
            else
                TipManager.GetInstance().ShowTip(22016, null, null, null, null);
        }
        else
            TipManager.GetInstance().ShowTip(13002, null, null, null, null);
    }
    public void SureToOpenSkill()
    {
        OfficerAction.GetInstance().UpgradeStar(captainController.curOfficer.id);
    }
    public void CancelSkill()
    {
        OpenSkillWindow.SetActive(false);
    }
    #endregion


    #region 师傅解雇面板
    /// <summary>
    /// 刷新
    /// </summary>
    public void RefreshFireWin()
    {
        // Fills the gold label and goods slots from the fire data held in OfficerHandler. Slots
        // past the data count are cleared with null.
        label_gold.text = captainController.FireOfficerGoldNum.ToString();
        for (int i = 0; i < GoodsList.Count; i++)
        {
            if (i < captainController.FireOfficerGoods.Count)
            {
                GoodsList[i].SetItemValue(captainController.FireOfficerGoods[i]);
            }
            else
            {
                GoodsList[i].SetItemValue(null);
            }
        }
    }
    /// <summary>
    /// 卸任
    /// </summary>
    public void XiaRen()
    {
        // tCap must be on a ship.
        ShipHouseAction.GetInstance().UnEquipCaptain((short)tCap.ship.id, tCap.id);
    }
    #endregion

    public void OnClickIcon()
    {
        // Flips each view's state separately, so the two stay opposite only as long as they
        // started opposite, as Init sets them.
        detailObj.SetActive(!detailObj.activeSelf);
        upgradeSkillObj.SetActive(!upgradeSkillObj.activeSelf);
        Refresh();
    }

    /// <summary>
    /// 打开转阶信息界面
    /// </summary>
    public void OnShowPrometionDetail()
    {
        // Construction open info 24 sets the level gate. A player at or above it, with an officer
        // below max promotion, gets the promotion panel opened for this officer. Any officer at
        // max promotion gets tip 22042, whatever the player's level. Otherwise the gate's notice
        // text floats.
        ConstructionOpenInfo info = ConstructionPool.GetOpenInfo(24);
        if (GameManager.GetInstance().GetPlayer().level >= info.lv && !tCap.IsMaxPrometionLv)
        {
            captainController.prometeTargetOfficer = tCap;
            PanelManager.GetInstance().ShowPanel(Config.CaptainPromotePanel, true, false);

        }
        else if (tCap.IsMaxPrometionLv)//品阶达到最大等级
        {
            TipManager.GetInstance().ShowTip(22042, null, null, null, null);
        }
        else
        {
            string str = info.notice;
            TipManager.GetInstance().ShowFloatTip(str);
        }

    }

    #region IValue 接口

    public void SetItemValue(object item)
    {
        // The cast throws for a non-Officer item. A null curSelectSkill is normally not in
        // spellList, so the first test replaces it before IsOpen is read. The replacement needs
        // spellList to have at least one entry. Refresh runs even when the officer is null.
        tCap = (Officer)item;
        if (tCap != null)
        {
            if (!tCap.spellList.Contains(curSelectSkill) || !curSelectSkill.IsOpen)
            {
                curSelectSkill = tCap.spellList[0];
            }
        }
        Refresh();
    }
    public object GetItemValue()
    {
        return tCap;
    }
    #endregion


    /// <summary>
    /// 师傅面板关闭
    /// </summary>
    public void OnClose()
    {
        // Only deactivates the panel; its state is kept until the next SetItemValue, and OnEnable
        // clears floating text.
        gameObject.SetActive(false);
    }

}
