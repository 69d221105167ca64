/*
 * Sets up one entry button in an activity list from an activity type. SetItemType unboxes the
 * type, then a switch picks an icon name and a title from Config.ConfigString. For some types the
 * switch also fills a second icon and title, and chooses between the normal and the US-styled
 * labels by the account's area. After the switch it applies the icon and shows the red point when
 * the ActivityController reports a new claim for this type. Last, it points the button's
 * UIButtonMessage at the panel chosen by panelType. The controller is looked up from the player on
 * every access and is never cached.
 */
using System;
using UnityEngine;


public class ActivityOpenItem : MonoBehaviour
{
    /// <summary>
    /// Set only by SetItemType. GetActivityTypeId casts it back to a byte, so a boxed result of
    /// that method is a valid argument for SetItemType.
    /// </summary>
    public ActivityType activityType;
    public UIIcon icon;
    public UILabel nameLabel;
	/// <summary>
	/// Optional badge: SetItemType sets it active or inactive only when it is assigned.
	/// </summary>
	public GameObject RedPoint;
    /// <summary>
    /// Second icon and title, filled only by the two-image cases (ARENA_RANK, GUANKA_STAR,
    /// PLAYER_LEVEL, BUILD_LEVEL_UP, VIP_EXP). Every use is null-checked, so prefabs may leave them
    /// unassigned.
    /// </summary>
    public UIIcon icon2;
    public UILabel nameLabel2;

    /// <summary>
    /// Alternate labels used when the area is America. nameLabel_US is used without a null check in
    /// the two-image cases, so prefabs for those types must assign it. nameLabel2_US is checked and
    /// may be absent.
    /// </summary>
    public UILabel nameLabel_US;
    public UILabel nameLabel2_US;

    /// <summary>
    /// BASE sends button messages to Config.ActivityPanel; any other value sends them to
    /// Config.ActivityGrowUpPanel.
    /// </summary>
    public ActivityController.ActivityPanelType panelType;

    public byte GetActivityTypeId()
    {
        return (byte)activityType;
    }
    /// <summary>
    /// The argument must be a boxed byte, because the (byte) unbox throws InvalidCastException for
    /// a boxed int. Example: (object)(byte)ActivityType.SEVEN_DAY selects the SEVEN_DAY case.
    /// </summary>
    public void SetItemType(object type)
    {
        activityType = (ActivityType)((byte)type);

        // Fallback icon name for any type with no case below. Such types also leave nameLabel's
        // text as it was.
        string str = "huodong_x_n1";
        switch (activityType)
        {
            case ActivityType.Regression_SEVEN_DAY:
                {
                    str = "huodong_x_n16";
                    nameLabel.text = Config.ConfigString[0x1a10];
                }
                break;

            case ActivityType.SEVEN_DAY:
                {
                    str = "huodong_x_n1";
                    nameLabel.text = Config.ConfigString[0x653];
                }
                break;

            case ActivityType.CLAIM_ENERGY:
                {
                    str = "huodong_x_n2";
                    nameLabel.text = Config.ConfigString[0x656];
                }
                break;

            // Two-image layout: both label pairs get the same title, and icon2 gets the matching
            // second image. The area check then decides which label set stays visible.
            // GUANKA_STAR, PLAYER_LEVEL, BUILD_LEVEL_UP and VIP_EXP repeat this shape with their
            // own names and string index.
            case ActivityType.ARENA_RANK:
                {
                    str = "xshd_jjc_1";
                    nameLabel.text = Config.ConfigString[0x7da];
                    if (icon2 != null)
                    {
                        icon2.SetIcon(Config.ActivityIconPath + "xshd_jjc_2");
                    }
                    if (nameLabel2 != null)
                    {
                        nameLabel2.text = Config.ConfigString[0x7da];
                    }

                    // In America the US labels take the text and the normal labels are hidden.
                    // Elsewhere the US labels are hidden and keep whatever text they had. Neither
                    // branch re-enables a label, so an item set up twice keeps labels hidden by
                    // the first call.
                    if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
                    {
                        nameLabel.enabled = false;
                        if (nameLabel2 != null) nameLabel2.enabled = false;

                        nameLabel_US.text = Config.ConfigString[0x7da];
                        if (nameLabel2_US != null)
                        {
                            nameLabel2_US.text = Config.ConfigString[0x7da];
                        }
                    }
                    else
                    {
                        nameLabel_US.enabled = false;
                        if (nameLabel2_US != null) nameLabel2_US.enabled = false;
                    }
                }
                break;

            case ActivityType.CLAIM_PRESTIGE:
                {
                    str = "huodong_x_n4";
                    nameLabel.text = Config.ConfigString[0x658];
                }
                break;

            case ActivityType.FRUIT_MACHINE:
                {
                    str = "huodong_x_n5";
                    nameLabel.text = Config.ConfigString[0x65a];
                }
                break;

            case ActivityType.GROWTH_FUND:
                {
                    str = "huodong_x_n7";
                    nameLabel.text = Config.ConfigString[0x654];
                }
                break;

            case ActivityType.GUANKA_STAR:
                {
                    str = "xshd_tgjl_1";
                    nameLabel.text = Config.ConfigString[0x7d9];
                    if (icon2 != null)
                    {
                        icon2.SetIcon(Config.ActivityIconPath + "xshd_tgjl_2");
                    }
                    if (nameLabel2 != null)
                    {
                        nameLabel2.text = Config.ConfigString[0x7d9];
                    }

                    if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
                    {
                        nameLabel.enabled = false;
                        if (nameLabel2 != null) nameLabel2.enabled = false;

                        nameLabel_US.text = Config.ConfigString[0x7d9];
                        if (nameLabel2_US != null)
                        {
                            nameLabel2_US.text = Config.ConfigString[0x7d9];
                        }
                    }
                    else
                    {
                        nameLabel_US.enabled = false;
                        if (nameLabel2_US != null) nameLabel2_US.enabled = false;
                    }
                }
                break;

            // Uses the same title index as PLAYER_LEVEL but the single-image layout with its own
            // icon.
            case ActivityType.LEVEL_REWARD:
                {
                    str = "huodong_x_n8";
                    nameLabel.text = Config.ConfigString[0x7d8];
                }
                break;

            case ActivityType.MONTH_CARD:
                {
                    str = "huodong_x_n6";
                    nameLabel.text = Config.ConfigString[0x655];
                }
                break;

            case ActivityType.MONTH_ITEM_CARD:
                {
                    str = "huodong_x_n14";
                    nameLabel.text = Config.ConfigString[0xe1b];
                }
                break;
            case ActivityType.WEEK_ITEM_CARD:
                {
                    str = "huodong_x_n17";
                    nameLabel.text = Config.ConfigString[0xe29];
                }
                break;

            case ActivityType.OPEN_BOXES:
                {
                    str = "huodong_x_n3";
                    nameLabel.text = Config.ConfigString[0x657];
                }
                break;

            case ActivityType.PLAYER_LEVEL:
                {
                    str = "xshd_dengji_1";
                    nameLabel.text = Config.ConfigString[0x7d8];
                    if (icon2 != null)
                    {
                        icon2.SetIcon(Config.ActivityIconPath + "xshd_dengji_2");
                    }
                    if (nameLabel2 != null)
                    {
                        nameLabel2.text = Config.ConfigString[0x7d8];
                    }

                    if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
                    {
                        nameLabel.enabled = false;
                        if (nameLabel2 != null) nameLabel2.enabled = false;

                        nameLabel_US.text = Config.ConfigString[0x7d8];
                        if (nameLabel2_US != null)
                        {
                            nameLabel2_US.text = Config.ConfigString[0x7d8];
                        }
                    }
                    else
                    {
                        nameLabel_US.enabled = false;
                        if (nameLabel2_US != null) nameLabel2_US.enabled = false;
                    }
                }
                break;

            case ActivityType.BUILD_LEVEL_UP:
                {
                    str = "xshd_jsjl_1";
                    nameLabel.text = Config.ConfigString[0xa7d];
                    if (icon2 != null)
                    {
                        icon2.SetIcon(Config.ActivityIconPath + "xshd_jsjl_2");
                    }
                    if (nameLabel2 != null)
                    {
                        nameLabel2.text = Config.ConfigString[0xa7d];
                    }

                    if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
                    {
                        nameLabel.enabled = false;
                        if (nameLabel2 != null) nameLabel2.enabled = false;

                        nameLabel_US.text = Config.ConfigString[0xa7d];
                        if (nameLabel2_US != null)
                        {
                            nameLabel2_US.text = Config.ConfigString[0xa7d];
                        }
                    }
                    else
                    {
                        nameLabel_US.enabled = false;
                        if (nameLabel2_US != null) nameLabel2_US.enabled = false;
                    }
                }
                break;

            // Shares the CLAIM_ENERGY icon name but has its own title.
            case ActivityType.SLOT_MACHINE:
                {
                    str = "huodong_x_n2";
                    nameLabel.text = Config.ConfigString[0x659];
                }
                break;

            case ActivityType.PURCHASE_FRIST:
                {
                    str = "huodong_x_n11";
                    nameLabel.text = Config.ConfigString[510];
                }
                break;

            case ActivityType.MONTH_CHECK:
                {
                    str = "huodong_x_n12";
                    nameLabel.text = Config.ConfigString[0x4f0];
                }
                break;

            case ActivityType.VIP_GIFT:
                {
                    str = "huodong_x_n13";
                    nameLabel.text = Config.ConfigString[0xdb7];
                }
                break;
            // Only this case post-processes its title string.
            case ActivityType.Diamond_Weekly_Cared:
                {
                    str = "huodong_x_n18";
                    // The stored text holds literal backslash-n pairs. Replace turns each pair
                    // into a real newline, so the title breaks across lines.
                    nameLabel.text = Config.ConfigString[0x1a36].Replace(@"\n","\n");
                }
                break;
            case ActivityType.VIP_EXP:
                {
                    str = "xshd_mfvip_1";
                    nameLabel.text = Config.ConfigString[0xe00];
                    if (icon2 != null)
                    {
                        icon2.SetIcon(Config.ActivityIconPath + "xshd_mfvip_2");
                    }
                    if (nameLabel2 != null)
                    {
                        nameLabel2.text = Config.ConfigString[0xe00];
                    }

                    if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
                    {
                        nameLabel.enabled = false;
                        if (nameLabel2 != null) nameLabel2.enabled = false;

                        nameLabel_US.text = Config.ConfigString[0xe00];
                        if (nameLabel2_US != null)
                        {
                            nameLabel2_US.text = Config.ConfigString[0xe00];
                        }
                    }
                    else
                    {
                        nameLabel_US.enabled = false;
                        if (nameLabel2_US != null) nameLabel2_US.enabled = false;
                    }
                }
                break;
		case ActivityType.CAPTAIN_RECORD:
			{
				str = "huodong_x_n15";
				nameLabel.text = Config.ConfigString[0xe27];
			}
			break;
        }
        // Skips an unassigned icon. The path is Config.ActivityIconPath followed by the name
        // chosen in the switch, for example ActivityIconPath + "huodong_x_n1" for SEVEN_DAY.
        if (icon)
        {
            icon.SetIcon(Config.ActivityIconPath + str);
        }
		if (RedPoint) {
			// Queried once per SetItemType call. The badge reflects the claim state at that
			// moment, and nothing in this class updates it afterwards.
			bool newState=activityController.IsNewClaimByType(activityType);
			if (newState) {
				RedPoint.SetActive(true);
			}else
				RedPoint.SetActive(false);

		}
	
		// Both branches assign UIButtonMessage.target only when the panel is found. GetComponent
		// expects a UIButtonMessage on this same object.
		if (panelType == ActivityController.ActivityPanelType.BASE)
		{
			ActivityPanel panel = PanelManager.GetInstance().GetPanel(Config.ActivityPanel) as ActivityPanel;
			if (panel)
	        GetComponent<UIButtonMessage>().target = panel.gameObject;
		}
		else
		{
			// Uses a direct cast, so a found panel of another type throws InvalidCastException.
			// The BASE branch's as yields null and skips the assignment.
			ActivityPanel panel = (ActivityPanel)PanelManager.GetInstance().GetPanel(Config.ActivityGrowUpPanel);
			if (panel)
	        GetComponent<UIButtonMessage>().target = panel.gameObject;
		}
    }

	/// <summary>
	/// Read through GameManager on each access. The as cast yields null when the ACTIVITY handler
	/// is not an ActivityController.
	/// </summary>
	ActivityController activityController
	{
		get{
			return GameManager.GetInstance ().GetPlayer ().GetHandler (HandlerType.ACTIVITY) as ActivityController;
		}
	}
}
