/*
 * Drives one tier of the captain recruitment panel as a Unity UI item. SetItemValue stores a
 * CaptainLightenData, and Refresh redraws the cost labels, currency sprite, frame, portrait and
 * button visibility. What it shows depends on whether that data is lit, on the inspector-set
 * lightenType, and on the account's area. Button handlers either hand off to the school panel's
 * auto-recruit, when that panel reports auto state, or call the school handler's
 * ApplySpecialRecruit with a tier code from 0 to 5. Paid special recruits first charge currency
 * through the currency controller and issue or schedule the request only when that call returns
 * true.
 */
using System;
using UnityEngine;

public class CaptainLightenItem : MonoBehaviour, IItemValue
{
    /// <summary>
    /// NORMAL_BORDER and LIGHTEN_BORDER hold the same sprite name. Outside America, a lit BASIC,
    /// MIDDLE or ADVANCED tier therefore shows the same frame as an unlit BASIC one.
    /// </summary>
    private const string NORMAL_BORDER = "junxiao_renwu1";
    private const string LIGHTEN_BORDER = "junxiao_renwu1";
    private const string NOLIGHTEN_BORDER = "junxiao_renwu3";
    private const string SPECIAL_BORDER = "junxiao_jzzm_rk01";

    /// <summary>
    /// Portrait sprites, assigned at the end of Refresh in the order BASIC, MIDDLE, ADVANCED,
    /// SPECIAL.
    /// </summary>
    private const string captain1 = "C_J_100";
    private const string captain2 = "C_G_04";
    private const string captain3 = "C_E_03";
    private const string captain4 = "C_A_01";

    // 普通招贤令
    private const string first = "junxiao_1_1";

    // 高级招贤令
    private const string second = "junxiao_2_1";
    /// <summary>
    /// The America-only frames pair a "_1" unlit sprite with a "_2" lit sprite. BASIC has no lit
    /// variant, so its frame is the same in both states.
    /// </summary>
    private const string second_light = "junxiao_2_2";

    // 稀有招贤令
    private const string third = "junxiao_3_1";
    private const string third_light = "junxiao_3_2";

    // 限时招贤令
    private const string four = "junxiao_4_1";
    private const string four_light = "junxiao_4_2";

    /// <summary>
    /// Looked up from the player on every access rather than cached. Because of `as`, the result is
    /// null if the handler is not a LimitActivityController.
    /// </summary>
    private LimitActivityController limitActivityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
        }
    }

    /// <summary>
    /// Set in the inspector. Every branch in Refresh and the portrait choice key off this value,
    /// not off the data.
    /// </summary>
    public LightenRecruitType lightenType;
    public UILabel labCost;
    public UISprite sprCurrency;
    public GameObject buttonSpecial;

    public GameObject recruitButton;
    public UILabel labCostOne;
    public UILabel labCostTen;

    public Animation ani;

    // 点亮按钮
    public GameObject lightButton;

    // 招贤令边框
    public UIIcon border;
    public UIIcon captianIcon;

    // 招贤令数据
    CaptainLightenData captainLightenData;
    public GameObject arrow;     //箭头
    public GameObject originalCost;
    public UILabel originalLabel;
    /// <summary>
    /// Set to true when a SPECIAL tier is lit and false when it is not; Refresh leaves it untouched
    /// for the other tiers.
    /// </summary>
    public bool isPlayParticle = false;


    //新增ui层级需要，SetItemValue（）函数过后就不能修改挂载组件的位置了所以现用这种方法解决
    public GameObject ButtonGold;
    public GameObject ButtonDim;

    /// <summary>
    /// The cast throws if item is not a CaptainLightenData. A null item passes, and Refresh then
    /// skips everything but the portrait.
    /// </summary>
    public void SetItemValue(System.Object item)
    {
        captainLightenData = (CaptainLightenData)item;

        Refresh();
    }
    public System.Object GetItemValue()
    {
        return captainLightenData;
    }
    /// <summary>
    /// Does nothing, so the previously stored data and the drawn state both remain.
    /// </summary>
    public void SetItemValueNull()
    {
    }

    /// <summary>
    /// Always rebuilds from captainLightenData and lightenType, so it can be called again after
    /// either changes.
    /// </summary>
    void Refresh()
    {
        if (captainLightenData != null)
        {
            // The (false, false) cost is the base price shown on labCost; the special single pull
            // uses (true, false) instead.
            Currency currentcy = captainLightenData.GetCurrency(false, false);
            labCost.text = currentcy.restAmount.ToString();
            sprCurrency.spriteName = currentcy.spriteName;

            if (labCostTen != null)
            {
                // Ten-pull cost, the same (true, true) query OnSpecialRecruitTen charges, so the
                // label matches the amount taken.
                Currency currentcy10 = captainLightenData.GetCurrency(true, true);
                labCostTen.text = currentcy10.restAmount.ToString();
            }

            if (captainLightenData.IsLighten)
            {
                if (lightenType == LightenRecruitType.SPECIAL)
                {

                    if (ButtonGold)
                    {
                        ButtonGold.SetActive(true);
                    }
                    if (ButtonDim)
                    {
                        ButtonDim.SetActive(false);
                    }
                    isPlayParticle = true;

                }

                // 点亮了
                if (lightButton)
                {
                    NGUITools.SetActive(lightButton, true);
                    if (recruitButton != null)
                    {
                        NGUITools.SetActive(recruitButton, false);
                    }
                }

                // America uses per-tier paired frames and an arrow on MIDDLE and ADVANCED. Other
                // areas use the shared border constants.
                if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
                {
                    if (lightenType == LightenRecruitType.BASIC)
                    {
                        border.SetIcon("Captain/" + first, -1, -1, -1, -1, -1);
                    }

                    if (lightenType == LightenRecruitType.MIDDLE)
                    {
                        border.SetIcon("Captain/" + second_light, -1, -1, -1, -1, -1);

                        if (arrow)
                        {
                            arrow.SetActive(true);
                        }
                    }
                    if (lightenType == LightenRecruitType.ADVANCED)
                    {
                        border.SetIcon("Captain/" + third_light, -1, -1, -1, -1, -1);

                        if (arrow)
                        {
                            arrow.SetActive(true);
                        }
                    }
                    if (lightenType == LightenRecruitType.SPECIAL)
                    {
                        border.SetIcon("Captain/" + four_light, -1, -1, -1, -1, -1);
                    }
                }
                else
                {
                    // MIDDLE and ADVANCED get LIGHTEN_BORDER, SPECIAL gets SPECIAL_BORDER, and
                    // BASIC gets NORMAL_BORDER.
                    if (lightenType != LightenRecruitType.BASIC && lightenType != LightenRecruitType.SPECIAL)
                    {
                        border.SetIcon("Captain/" + LIGHTEN_BORDER, -1, -1, -1, -1, -1);
                    }
                    else
                    {
                        if (lightenType == LightenRecruitType.SPECIAL)
                        {
                            border.SetIcon("Captain/" + SPECIAL_BORDER, -1, -1, -1, -1, -1);
                        }
                        else
                        {
                            border.SetIcon("Captain/" + NORMAL_BORDER, -1, -1, -1, -1, -1);
                        }
                    }
                }


            }
            else
            {
                if (lightenType == LightenRecruitType.SPECIAL)
                {

                    if (ButtonGold)
                    {
                        ButtonGold.SetActive(false);
                    }
                    if (ButtonDim)
                    {
                        ButtonDim.SetActive(true);
                    }
                    isPlayParticle = false;

                }

                // Unlit non-special tiers hide both the light and recruit buttons, show
                // buttonSpecial instead, and blank the single-pull cost.
                if (lightenType != LightenRecruitType.SPECIAL)
                {
                    NGUITools.SetActive(lightButton, false);
                    if (recruitButton != null)
                    {
                        NGUITools.SetActive(recruitButton, false);
                    }
                    NGUITools.SetActive(buttonSpecial, true);

                    if (labCostOne != null)
                    {
                        labCostOne.text = string.Empty;
                    }
                }
                else
                {
                    Currency currentCost = captainLightenData.GetCurrency(true, false);
                    // Free pulls take priority over the paid price. For example, with dimFreeNum 3
                    // the label reads config text 110 followed by "x3"; at 0 it shows the (true,
                    // false) cost.
                    if (schoolController.dimFreeNum > 0)
                    {
                        Debug.Log("schoolController.dimFreeNum--------->" + schoolController.dimFreeNum);
                        labCostOne.text = Config.ConfigString[110] + "x" + schoolController.dimFreeNum;
                    }
                    else
                    {
                        labCostOne.text = currentCost.restAmount.ToString();
                    }
                }

                // The original-price badge appears only while the RECRUIT_HALVED limited activity
                // has data; otherwise it is hidden.
                if (originalCost != null && limitActivityController.GetLimitActivityData((int)ActivityType.RECRUIT_HALVED) != null)
                {
                    originalCost.SetActive(true);
                    // The discount is divided by 100 and subtracted from 100. For example, a
                    // discount of 5000 gives 50 and one of 2500 gives 75, and that number replaces
                    // {A} in config string 7113.
                    float zhe = 100 - limitActivityController.GetDisCount(ActivityType.RECRUIT_HALVED) / 100f;
                    originalLabel.text = Config.ConfigString[7113].Replace("{A}", zhe.ToString());
                }
                else if (originalCost != null)
                {
                    originalCost.SetActive(false);
                }

                // Mirrors the lit branch with the unlit sprites and hides the arrow.
                if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
                {
                    if (lightenType == LightenRecruitType.BASIC)
                    {
                        border.SetIcon("Captain/" + first, -1, -1, -1, -1, -1);
                    }

                    if (lightenType == LightenRecruitType.MIDDLE)
                    {
                        border.SetIcon("Captain/" + second, -1, -1, -1, -1, -1);

                        if (arrow)
                        {
                            arrow.SetActive(false);
                        }
                    }
                    if (lightenType == LightenRecruitType.ADVANCED)
                    {
                        border.SetIcon("Captain/" + third, -1, -1, -1, -1, -1);

                        if (arrow)
                        {
                            arrow.SetActive(false);
                        }
                    }
                    if (lightenType == LightenRecruitType.SPECIAL)
                    {
                        border.SetIcon("Captain/" + four, -1, -1, -1, -1, -1);
                    }
                }
                else
                {
                    // Only MIDDLE and ADVANCED show the unlit frame; BASIC and SPECIAL keep the
                    // same frames as when lit.
                    if (lightenType == LightenRecruitType.MIDDLE ||
                   lightenType == LightenRecruitType.ADVANCED)
                    {
                        border.SetIcon("Captain/" + NOLIGHTEN_BORDER, -1, -1, -1, -1, -1);
                    }
                    else
                    {
                        if (lightenType == LightenRecruitType.SPECIAL)
                        {
                            border.SetIcon("Captain/" + SPECIAL_BORDER, -1, -1, -1, -1, -1);
                        }
                        else
                        {
                            border.SetIcon("Captain/" + NORMAL_BORDER, -1, -1, -1, -1, -1);
                        }
                    }
                }


            }
        }

        // Runs even when no data has been set, so the portrait reflects lightenType alone.
        if (captianIcon != null)
        {
            if (lightenType == LightenRecruitType.BASIC)
            {
                captianIcon.SetIcon("Captain/" + captain1, -1, -1, -1, -1, -1);
            }

            if (lightenType == LightenRecruitType.MIDDLE)
            {
                captianIcon.SetIcon("Captain/" + captain2, -1, -1, -1, -1, -1);
            }
            if (lightenType == LightenRecruitType.ADVANCED)
            {
                captianIcon.SetIcon("Captain/" + captain3, -1, -1, -1, -1, -1);
            }
            if (lightenType == LightenRecruitType.SPECIAL)
            {
                captianIcon.SetIcon("Captain/" + captain4, -1, -1, -1, -1, -1);
            }
        }
    }

    public void AnimationFinish()
    {
    }

    //  Button: 基础招募
    public void OnPrimaryRecruit()
    {
        SchoolPanel schoolpanel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
        // When the school panel reports auto state, the panel's own auto-recruit flow runs instead
        // of a single tier request.
        if (schoolpanel != null && schoolpanel.CheckAutoState())
        {
            schoolpanel.StartRecruitCaptain();
        }
        else
        {
            PrimaryRecruit();
        }
    }

    public void PrimaryRecruit()
    {
        // Tier codes sent to ApplySpecialRecruit in this class are 0 basic, 1 middle, 2 advanced,
        // 3 special lit, 4 special single and 5 special ten.
        schoolController.ApplySpecialRecruit(0);
    }

    // Button: 中级招募
    public void OnMiddleRecruit()
    {
        // An unlit tier ignores the click entirely.
        if (captainLightenData.IsLighten)
        {
            SchoolPanel schoolpanel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
            if (schoolpanel != null && schoolpanel.CheckAutoState())
            {
                schoolpanel.StartRecruitCaptain();
            }
            else
            {
                MiddleRecruit();
            }
        }
    }

    public void MiddleRecruit()
    {
        schoolController.ApplySpecialRecruit(1);
    }

    // Button: 高级招募
    public void OnAdvancedRecruit()
    {
        if (captainLightenData.IsLighten)
        {
            SchoolPanel schoolpanel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
            if (schoolpanel != null && schoolpanel.CheckAutoState())
            {
                schoolpanel.StartRecruitCaptain();
            }
            else
            {
                AdvancedRecruit();
            }
        }
    }

    public void AdvancedRecruit()
    {
        schoolController.ApplySpecialRecruit(2);
    }

    // Button: 特殊招募 1次
    public void OnSpecialRecruitOne()
    {
        // The single special pull is priced with (true, false), the same query Refresh uses for
        // labCostOne.
        Currency currency = captainLightenData.GetCurrency(true, false);
        // Remaining free pulls skip charging and send the request directly.
        if (schoolController.dimFreeNum <= 0)
        {
            if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
            {
                // The "NextDoTip" preference defaults to 0. While it stays 0, Korean accounts see
                // tip 288 before the pull.
                int nextDoTip = PlayerPrefs.GetInt("NextDoTip", 0);

                if (nextDoTip == 0)
                {
                    TipManager.GetInstance().ShowUseDimTip(288);
                    // Here the recruit is not sent immediately. SpecialRecruitOne is assigned to
                    // UseDimTip.onUseDim, so the request waits for that delegate to run.
                    if (currencyController.UseCurrency(currency.type, currency.restAmount, gameObject, "SpecialRecruitOne"))
                    {
                        UseDimTip.onUseDim = SpecialRecruitOne;
                    }
                }
                else
                {

                    // With the preference nonzero, the tip is skipped and the pull follows the
                    // charge at once, as in other areas.
                    if (currencyController.UseCurrency(currency.type, currency.restAmount, gameObject, "SpecialRecruitOne"))
                    {
                        SpecialRecruitOne();
                    }

                }
            }
            else
            {
                if (currencyController.UseCurrency(currency.type, currency.restAmount, gameObject, "SpecialRecruitOne"))
                {
                    SpecialRecruitOne();
                }

            }
        }
        else
        {
            SpecialRecruitOne();
        }
    }

    public void SpecialRecruitOne()
    {
        schoolController.ApplySpecialRecruit(4);
    }

    //Button: 特殊招募 10次
    public void OnSpecialRecruitTen()
    {
        // Charges the (true, true) ten-pull price. With no free-pull check, every ten-pull is
        // paid.
        Currency currency = captainLightenData.GetCurrency(true, true);
        if (currencyController.UseCurrency(currency.type, currency.restAmount, gameObject, "SpecialRecruitTen"))
        {
            SpecialRecruitTen();
        }
    }

    public void SpecialRecruitTen()
    {
        schoolController.ApplySpecialRecruit(5);
    }

    // Button: 特殊招募 点亮
    public void OnSpecialRecruitGold()
    {
        // Works only once the tier is lit; otherwise the click does nothing.
        if (captainLightenData.IsLighten)
        {
            SpecialRecruitGold();
        }
    }

    public void SpecialRecruitGold()
    {
        schoolController.ApplySpecialRecruit(3);
    }

    /// <summary>
    /// Uses a direct cast, so an unexpected handler type throws here instead of yielding null as
    /// the other two lookups do.
    /// </summary>
    private SchoolHandler schoolController
    {
        get
        {
            return (SchoolHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School);
        }
    }

    private CurrencyController currencyController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        }
    }

}
