/*
 * Detail view for the medal held in MedalController.selectMedal. Init records the scroll panel's
 * start position and Show restores it, so each opening starts unscrolled. Refresh fills the name,
 * level, base, book and suit stats, and then shows either the upgrade cost (unlocked medal) or the
 * buy conditions and currency (locked medal). The buy button opens a confirmation popup that
 * copies the currency display already drawn by Refresh; confirming sends the buy request without
 * diamonds. Upgrading goes through the currency controller, which either approves the item cost
 * directly or later calls back UpgradeMedal by name to pay with diamonds.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 勋章详情界面
/// </summary>
public class MedalDetail : MonoBehaviour
{
    public UILabel labBookPropName;//图鉴属性名
    public UILabel labBookPropValue;//图鉴属性值
    public UILabel labMedalName;//勋章名字
    public UILabel labMedalDescribe;//勋章描述
    public List<UILabel> labBasePropNameList;//基础属性名列表
    public List<UILabel> labBasePropValueList;//基础属性值列表
    public List<UILabel> labSuitPropNameList;//套装属性名列表
    public List<UILabel> labSuitPropValueList;//套装属性值列表
    public List<UILabel> labSuitItemNumList;//套装佩戴勋章数量列表

    public GameObject ownObj;//已拥有的勋章节点
    public GameObject upgradeObj;//详情节点

    public GameObject canBuyObj;//可兑换节点
    public GameObject disBuyObj;//不可兑换节点
    public UILabel labNeedRank;//需求军衔
    public UILabel labNeedLv;//需求等级
    public UILabel labNeedCurrency;//货币消耗数量
    public UILabel labCurrencyName;//货币名称
    public UISprite spriteIcon;//货币图标
    public UISprite spriteBorder;
    public UILabel labCostItemNum;//道具消耗数量

    public UILabel labLevel;//等级
    public UIIcon icon;//卡牌
    public UITexture texture;//卡牌面板 
    public UIPanel desPanel;//详情面板

    //勋章纳金提示相关
    public GameObject medalTips;
    public UILabel needCost;
    public GameObject needTypeSprite;
    public GameObject secondJungongLabel;

    /// <summary>
    /// Start position and clip offset of desPanel, recorded in Init; both stay zero until Init has
    /// run.
    /// </summary>
    Vector3 panelPos = new Vector3();
    Vector2 panelOffestPos = new Vector2();

	public void Init()
	{
        // Must run before the first Show, otherwise Show would move the panel to the zero
        // defaults.
        panelPos = new Vector3(desPanel.transform.localPosition.x,desPanel.transform.localPosition.y,desPanel.transform.localPosition.z);
        panelOffestPos = new Vector2(desPanel.clipOffset.x,desPanel.clipOffset.y);
	}

    public void Show()
    {
		desPanel.transform.localPosition = new Vector3(panelPos.x,panelPos.y,panelPos.z);
		desPanel.clipOffset = new Vector2(panelOffestPos.x,panelOffestPos.y);

        // Disabling an active spring keeps it from pulling the panel away from the restored
        // position.
        SpringPanel springpan = desPanel.GetComponent<SpringPanel>();
        if (springpan != null)
            springpan.enabled = false;
    }

    /// <summary>
    /// 刷新详情内容
    /// </summary>
    public void Refresh()
    {
        // With no selection, nothing is updated and the labels keep their previous contents.
        if (medalController.selectMedal != null)
        {
            labMedalName.text = medalController.selectMedal.medalInfo.name;
            labMedalDescribe.text = medalController.selectMedal.medalInfo.describe;
            labLevel.text = "Lv" + medalController.selectMedal.level.ToString();
            icon.SetIcon(medalController.selectMedal);
            //基础属性显示
            Dictionary<byte, int> basePropDic = medalController.selectMedal.medalInfo.GetBasePropertyDic();
            int index = 0;
            // Labels are filled in dictionary enumeration order; properties beyond the number of
            // name labels are skipped, although the index still advances.
            foreach (byte propId in basePropDic.Keys)
            {
				int basePropValue = medalController.selectMedal.GetLevelBasePropById(propId);
                //显示
                if (index < labBasePropNameList.Count)
                {
                   labBasePropNameList[index].text = Config.GetPropertyNameById(propId);
                   labBasePropValueList[index].text = "+" + basePropValue.ToString();
                }
                index++;
            }
            //图鉴属性显示
            Dictionary<byte, int> mapPropDic = medalController.selectMedal.medalInfo.GetMapPropertyDic();
            // Only the first book property is shown; the break stops after one entry.
            foreach (byte propId in mapPropDic.Keys)
            {
                labBookPropName.text = Config.GetPropertyNameById(propId);
                labBookPropValue.text = "+" + mapPropDic[propId].ToString();
                break;
            }
            //套装属性显示
            MedalSuitInfo medalSuitInfo = MedalPool.GetMedalSuitInfo(medalController.selectMedal.medalInfo.conventionId);
            List<byte> suitPropIdList = medalSuitInfo.GetSuitPropertyIdList();
            // Iterates over label rows rather than over suit properties, so rows beyond the suit's
            // property count are cleared instead of keeping old text.
            for (int i = 0; i < labSuitPropNameList.Count; i++)
            {
                if (i < suitPropIdList.Count)
                {
                    labSuitPropNameList[i].text = Config.GetPropertyNameById(suitPropIdList[i]);
                    labSuitPropValueList[i].text = "+" + medalSuitInfo.GetSuitPropertyValueList()[i].ToString();
                    //具体数值显示
                    int medalCount = medalController.GetWearingMedalSuitItemCount(medalController.selectMedal.medalInfo.conventionId);
                    int medalNum = MedalPool.GetMedalSuitInfo(medalController.selectMedal.medalInfo.conventionId).conventionType;//获取套装勋章数量
                    int medalLightNum = medalSuitInfo.GetSuitPropLightCount(medalCount);//激活数量
                    int num = medalSuitInfo.GetSuitLightNeedCount(i);//目标数量

                    string s = string.Empty;
                    // Row i counts as active when at least i+1 tiers are lit. For example, with 2
                    // lit tiers, rows 0 and 1 get the active colour and row 2 is grey.
                    if (medalLightNum >= (i + 1))
                    {
                        labSuitPropValueList[i].color = Color.white;
                        s = "[00ff00]";
                    }
                    else
                    {
                        labSuitPropValueList[i].color = Color.grey;
                        s = "[ff0000]";
                    }
                    // Shows the number of worn medals that tier needs over the suit's
                    // conventionType, not the number currently worn. For example, a tier needing 2
                    // of a 4-medal suit shows (2/4).
                    labSuitItemNumList[i].text = s + "(" + num + "/" + medalNum + ")";
                }
                else
                {
                    labSuitPropNameList[i].text = string.Empty;
                    labSuitPropValueList[i].text = string.Empty;
                    labSuitItemNumList[i].text = string.Empty;
                }
            }

            //显示
            if (medalController.selectMedal.IsUnlockMedal)
            {
                ownObj.SetActive(false);
                upgradeObj.SetActive(true);
                spriteBorder.spriteName = medalController.selectMedal.medalInfo.GetBorderSpriteName();
                //升级显示
                MedalLvUpInfo medalLvUpInfo;
					// When no level-up info exists for this quality and level, the need is taken
					// as 0, and the cost label then shows the met-condition colour.
					medalLvUpInfo = MedalPool.GetMedalLvUpInfo(medalController.selectMedal.medalInfo.medalQuality, medalController.selectMedal.level);
                // Compares the backpack count of item 2382 against the required number; a missing
                // backpack entry counts as 0 owned.
                BackpackData backpackData = backpackController.GetData(2382);
                int ownNum = backpackData != null ? backpackData.num : 0;
                int needNum = medalLvUpInfo != null ? medalLvUpInfo.needItemNum : 0;
                labCostItemNum.text = needNum <= ownNum ? "[ffffff]" + ownNum + "/" + needNum + "[-]" : "[ff0000]" + ownNum + "/" + needNum + "[-]";
            }
            else
            {
                ownObj.SetActive(true);
                upgradeObj.SetActive(false);
                spriteBorder.spriteName = medalController.selectMedal.medalInfo.GetBorderSpriteName();
                //兑换显示：三级条件
                List<int> conditionIdList = medalController.selectMedal.medalInfo.GetBuyConditionList();
                List<int> conditionNumList = medalController.selectMedal.medalInfo.GetBuyConditionNumList();
                // Both requirement labels default to "--", so a medal without that condition type
                // shows the placeholder.
                labNeedLv.text = "--";
                labNeedRank.text = "--";
                string s = "[ffffff]";
                // Ids and numbers are paired by list index. Condition 1 is compared against the
                // player level, and condition 2 against playerMilitaryRank and displayed as that
                // rank's name.
                for (int i = 0; i < conditionIdList.Count; i++)
                {
                    if (conditionIdList[i] == 1)//等级条件
                    {
                        if (conditionNumList[i] > GameManager.GetInstance().GetPlayer().level)
                        {
                            s = "[ff0000]";
                        }
                        else
                        {
                            s = "[ffffff]";
                        }
                        labNeedLv.text = s + "Lv" + conditionNumList[i] + "[-]";
                    }
                    else if (conditionIdList[i] == 2)
                    {
                        if (conditionNumList[i] > GameManager.GetInstance().GetPlayer().playerMilitaryRank)
                        {
                            s = "[ff0000]";
                        }
                        else
                        {
                            s = "[ffffff]";
                        }
                        MilitaryRankInfo militaryRankInfo = MilitaryRankPool.GetMilitaryRankInfo((ushort)conditionNumList[i]);
                        labNeedRank.text = s + militaryRankInfo.militaryName + "[-]";
                    }
                }
                //兑换显示：四级条件
                int currencyAmount = currencyController.GetCurrencyAmount((Currency.CURRENCY_TYPE)medalController.selectMedal.medalInfo.exchangeNeedCurrencyIds);
                if (medalController.selectMedal.medalInfo.exchangeNeedCurrencyNums > currencyAmount)
                {
                    s = "[ff0000]";
                }
                else
                {
                    s = "[ffffff]";
                }
                labNeedCurrency.text = s + GameManager.GetInstance().GetPlayer().ToChineseK(medalController.selectMedal.medalInfo.exchangeNeedCurrencyNums) + "[-]";
                //货币名称和图标开启
                if (medalController.selectMedal.medalInfo.exchangeNeedCurrencyIds == 9)
                {
                    labCurrencyName.gameObject.SetActive(true);
                    spriteIcon.gameObject.SetActive(false);
                }
                else
                {
                    labCurrencyName.gameObject.SetActive(false);
                    spriteIcon.gameObject.SetActive(true);
                    Currency tempCurrency = new Currency();
                    tempCurrency.type = (Currency.CURRENCY_TYPE)medalController.selectMedal.medalInfo.exchangeNeedCurrencyIds;
                    tempCurrency.restAmount = medalController.selectMedal.medalInfo.exchangeNeedCurrencyNums;
                    spriteIcon.spriteName = tempCurrency.spriteName;
                    spriteIcon.MakePixelPerfect();
                }
                //显示兑换按钮
                if (medalController.selectMedal.IsLightEnabled)
                {
                    canBuyObj.SetActive(true);
                    disBuyObj.SetActive(false);
                }
                else
                {
                    canBuyObj.SetActive(false);
                    disBuyObj.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// 关闭勋章详情界面回调
    /// </summary>
    public void OnHideMedalDetail()
    {
        MedalPanel medalPanel = PanelManager.GetInstance().GetPanel(Config.MedalPanel) as MedalPanel;
        if (medalPanel != null)
        {
            medalPanel.HideMedalDetail();
            // The spring is disabled only when the medal panel was found.
            SpringPanel springpan = desPanel.GetComponent<SpringPanel>();
            if (springpan != null)
                springpan.enabled = false;
        }
    }

    /// <summary>
    /// 点击购买按钮
    /// </summary>
    public void OnBuyMedal()
    {
        //详见勋章提示
        medalTips.SetActive(true);
        // The popup mirrors whichever currency display Refresh last activated, so it depends on
        // Refresh having run for the current selection.
        needTypeSprite.SetActive(spriteIcon.gameObject.activeSelf);
        needTypeSprite.GetComponent<UISprite>().spriteName = spriteIcon.spriteName;
        secondJungongLabel.SetActive(labCurrencyName.gameObject.activeSelf);
        secondJungongLabel.GetComponent<UILabel>().text = labCurrencyName.text;
        needCost.text = labNeedCurrency.text;
    }

    /// <summary>
    /// 勋章提示取消按钮
    /// </summary>
    public void CloseTips()
    {
        medalTips.SetActive(false);
    }

    public void ConfirmPurchase()
    {
        // The false flag asks the server to buy without using diamonds.
        medalController.ApplyBuyMedal(medalController.selectMedal.id, false);
        medalTips.SetActive(false);
    }

    /// <summary>
    /// 点击升级按钮
    /// </summary>
    public void OnUpgradeMedal()
    {
        MedalLvUpInfo medalLvUpInfo = MedalPool.GetMedalLvUpInfo(medalController.selectMedal.medalInfo.medalQuality,medalController.selectMedal.level);
        int needItemNum = medalLvUpInfo != null ? medalLvUpInfo.needItemNum : 0;
        //纳金弹回窗口
        if (currencyController.UseItemCoveredDiamond(needItemNum, 2382, this.gameObject, "UpgradeMedal"))
        {
            medalController.ApplyUpgradeMedal(medalController.selectMedal.id,false);
        }
    }

    void UpgradeMedal()
    {
        // The diamond-paid upgrade is sent only while the medal level is below the player level;
        // otherwise tip 6211 is shown and no request is sent.
        if (medalController.selectMedal.level < GameManager.GetInstance().GetPlayer().level)
        {
            medalController.ApplyUpgradeMedal(medalController.selectMedal.id,true);
        }
        else
        {
            TipManager.GetInstance().ShowTip(6211);
        }
    }

    //============================================================================

    MedalController medalController
    {
        // All three handler properties resolve through the current player on each access.
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Medal) as MedalController; }
    }
    CurrencyController currencyController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController; }
    }
    BackpackController backpackController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController; }
    }
}
