/*
 * Detail view for one catalogue ship, bound through IItemValue. SetItemValue stores the
 * ShipBookData and Refresh fills every label from its ShipBookInfo, WarshipInfo and SpellInfo.
 * Whether the ship is built decides between the build button and the owned label. The build flow
 * opens BuyWindows with the cost list, charges through CurrencyController, then sends
 * ApplyBuildShip with flag 0 or 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShipBookDetailItem : MonoBehaviour,IItemValue
{
	//国籍图片显示
	public UISprite spriteCountry;
	//兵种图片显示
	public UISprite spriteType;
	public UIIcon shipIcon;
	public UIIcon shipSkillIcon;
	//显示“兵装武器”
	public UILabel labWeapon;
	public UILabel labShipName;
	public UILabel labCC;
	public UILabel labFullCC;
	public UILabel labLength;
	public UILabel labWidth;
	public UILabel labDraft;
	public UILabel labPower;
	public UILabel labSpeed;
	public UILabel labEndurance;
	//乘员人数
	public UILabel labCrewNum;
	//舰载机人数
	public UILabel labFighterNum;
	//舰船的介绍描述
	public UILabel labDescribe;
	public UILabel labSkillName;
	public UILabel labSkillDetail;
	public GameObject skillDetailObj;
	public GameObject Btn_Build;
	public GameObject labelHave;
	public List<GameObject> starList;
	public GameObject BuyWindows;
	public UIGrid grid;

	/// <summary>
	/// Holds the build-cost entries under grid; filled from buyNeedCurrencyList.
	/// </summary>
	UIItemListPool currencyPool = new UIItemListPool();

	private ShipBookData shipBookData;

	/// <summary>
	/// Fetched from the player on every access, like currency below.
	/// </summary>
	private WarshipController warshipController
	{
		get
		{
			return GameManager.GetInstance ().GetPlayer ().GetHandler (HandlerType.WARSHIP) as WarshipController;
		}
	}
	
	private CurrencyController currency
	{
		get
		{
			return GameManager.GetInstance ().GetPlayer ().GetHandler (HandlerType.CURRENCY) as CurrencyController;
		}
	}

	// Use this for initialization
	void Start ()
	{
		// Skill detail starts hidden; OnPressSkill and OnReleaseSkill show it only while held.
		skillDetailObj.SetActive (false);
	}

	public void SetItemValue(object item)
	{
		shipBookData = (ShipBookData)item;
		Refresh ();
    }

	public object GetItemValue()
	{
		return shipBookData;
    }

	public void Init()
	{
		// Prepares currencyPool for Refresh and OpenBuildShip; ShipBookPanel.Init calls this.
		currencyPool.Init (Config.CurrencyOrItem,1,grid.gameObject);
	}

    public void Refresh()
	{
		// ShipBookPanel.Refresh calls this even before any ship is picked, so null data leaves the
		// view as it is.
		if (shipBookData == null) {
			return;
		}
		ShipBookInfo info = shipBookData.shipBookInfo;
		SpellInfo spellInfo = SpellPool.GetInfo(info.warshipInfo.spell);

		spriteCountry.spriteName = info.warshipInfo.GetCountrySpriteName ();
		spriteType.spriteName = info.warshipInfo.GetShipTypeSpritename ();

		shipIcon.SetIcon (info.warshipInfo);

		shipSkillIcon.SetIcon (spellInfo);

		// Stored text holds line breaks as a backslash followed by n; these become real newlines.
		labWeapon.text = info.weapon.Replace ("\\n", "\n");

		labShipName.color = Config.GetShipColor (info.warshipInfo.lv);
		labShipName.text = info.warshipInfo.chineseName;

		labCC.text = info.cc;
		labFullCC.text = info.fullCc;
		labLength.text = info.length;
		labWidth.text = info.width;
		labDraft.text = info.draft;
		labPower.text = info.power;
		labSpeed.text = info.maxSpeed;
		labEndurance.text = info.endurance;
		labCrewNum.text = info.crewNum;
		labFighterNum.text = info.fighterNum;
		labDescribe.text = info.describe.Replace ("\\n", "\n");
		// Stars show up to the warship level: with lv 3 and five stars, indices 0 to 2 show and 3
		// to 4 hide.
		for (int i=0;i<starList.Count;i++) {
			if(i<info.warshipInfo.lv)
			{
				starList [i].gameObject.SetActive (true);
			}else{
				starList [i].gameObject.SetActive (false);
			}
		}

		labSkillName.text = spellInfo.name;
		labSkillDetail.text = spellInfo.description;

        #region 当show该舰船时，判断是否需要显示造船按钮(有造则无按钮，没造则有按钮)
        // A null warship from the player's controller means the ship is not owned yet, so the
        // build button shows instead of the owned label.
        AbsWarship warship = warshipController.GetWarship(info.warShipId);
        if (warship == null)
        {
            Btn_Build.SetActive(true);
            labelHave.SetActive(false);
        }
        else
        {
            Btn_Build.SetActive(false);
            labelHave.SetActive(true);
        }

		currencyPool.Refresh (info.warshipInfo.buyNeedCurrencyList,"SetItem",string.Empty);

		#endregion
    }

	/// <summary>
	/// 按住查看技能
	/// </summary>
	public void OnPressSkill()
	{
		skillDetailObj.SetActive (true);
	}

	/// <summary>
	/// 放开技能
	/// </summary>
	public void OnReleaseSkill()
	{
		skillDetailObj.SetActive (false);
	}

	#region 造船
	public void OpenBuildShip()
	{
		BuyWindows.SetActive (true);
		currencyPool.Refresh (shipBookData.shipBookInfo.warshipInfo.buyNeedCurrencyList,"SetItem",string.Empty);
	}

	public void CancelBuildShip()
	{
		BuyWindows.SetActive (false);
	}

	public void BuildShip()
	{
		// UseAllCurrency gets this object and the method name BuildShipDia; when it returns true
		// the build request goes out at once with flag 0.
		if(currency.UseAllCurrency(shipBookData.shipBookInfo.warshipInfo.buyNeedCurrencyList,gameObject,"BuildShipDia"))
		{
			BuildShipNoDia ();
		}
	}

	public void BuildShipNoDia()
	{
		// The warship id is cast to short for the request; the second argument is 0 here and 1 in
		// BuildShipDia, and both close BuyWindows.
		ArtBookAction.GetInstance ().ApplyBuildShip ((short)shipBookData.shipBookInfo.warShipId, 0);
		BuyWindows.SetActive (false);
	}

	public void BuildShipDia()
	{
		ArtBookAction.GetInstance ().ApplyBuildShip ((short)shipBookData.shipBookInfo.warShipId, 1);
		BuyWindows.SetActive (false);
	}
	#endregion

}
