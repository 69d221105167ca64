/*
 * Fills a tip panel's labels, icons and sprites from one BluePrintsShip passed to SetItemValue,
 * and returns the same ship from GetItemValue. Most values come from the ship's own info. Country,
 * ownership and the port building name are looked up from the player's warship and building
 * handlers on each call. Optional widgets (Conditions, State, labOwn) are null-checked through
 * Unity's bool conversion, so a tip layout may leave them unassigned.
 */
using System.Collections.Generic;
using UnityEngine;
using Util;

public class BluePrintsTipItem : MonoBehaviour, IItemValue
{
	public UILabel NameLabel;

	public UILabel AttackLabel;

	public UILabel ArmoredLabel;

	public UILabel CritLabel;

	public UILabel DodgeLabel;

	public UILabel HitLabel;

	public UILabel SpeedLabel;

	public UIIcon SkillIcon;

	public UILabel labOwn;

	public UISprite shipType;

	public UIIcon ShipIcon;

	public UILabel Label_SkillInfo;

	public UILabel Label_SkillName;

	public UISprite Country;

	public UILabel Label_Con1;

	public UILabel Label_Con2;

	public List<GameObject> Star_list;

	public GameObject State;

	public int ID;

	public BluePrintsShip ship;

	public GameObject Conditions;

	/// <summary>
	/// When true, the development requirement block is hidden and its two labels are left as they
	/// were.
	/// </summary>
	public bool isHideDevInfo;

	private ConstructionController buildingController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController;
		}
	}

	public void SetItemValue(object item)
	{
		ShipBluePrintsController shipBluePrintsController = (ShipBluePrintsController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints);
		ship = (BluePrintsShip)item;
		ShipIcon.SetIcon<WarshipInfo>(ship.GetShipInfo);
		NameLabel.text = Config.GetColorFormLv(ship.GetShipInfo.lv) + ship.GetShipInfo.chineseName + "[-]";
		// All stars are hidden first and then the first lv are shown, so a reused item loses stars
		// from a higher-level ship; e.g. lv 3 with five stars shows stars 0 to 2.
		for (int i = 0; i < Star_list.Count; i++)
		{
			Star_list[i].gameObject.SetActive(false);
		}
		for (int j = 0; j < Star_list.Count; j++)
		{
			if (j < ship.GetShipInfo.lv)
			{
				Star_list[j].gameObject.SetActive(true);
			}
		}
		ArmoredLabel.text = ship.GetShipInfo.fightProperty.hpVolume.ToString();
		SpeedLabel.text = ship.GetShipInfo.fightProperty.atkSpeed.ToString();
		AttackLabel.text = ship.GetShipInfo.fightProperty.atk.ToString();
		CritLabel.text = ship.GetShipInfo.fightProperty.crit.ToString();
		DodgeLabel.text = ship.GetShipInfo.fightProperty.dodge.ToString();
		HitLabel.text = ship.GetShipInfo.fightProperty.hit.ToString();
		// A warship object is built from the ship id only to read its country sprite name.
		AbsWarship absWarship = warshipController.NewWarShip(ship.id, null, null);
		Country.spriteName = absWarship.warshipInfo.GetCountrySpriteName();
		if (isHideDevInfo)
		{
			if ((bool)Conditions)
			{
				Conditions.SetActive(false);
			}
		}
		else
		{
			if ((bool)Conditions)
			{
				Conditions.SetActive(true);
			}
			// The requirement text pairs the name of building 5 with the port level needed for
			// development, and a config string with the prestige needed.
			Label_Con1.text = buildingController.GetName(5) + " Lv:" + ship.GetBluePrintsInfo.devNeedNavalPortLevel;
			Label_Con2.text = Config.ConfigString[167] + ":" + ship.GetBluePrintsInfo.needPrestige;
		}
		// Skill widgets are cleared before filling, so a ship with spell 0 or an unknown spell
		// shows no skill instead of a previous one.
		SkillIcon.gameObject.SetActive(false);
		Label_SkillName.text = string.Empty;
		Label_SkillInfo.text = string.Empty;
		if (ship.GetShipInfo.spell != 0)
		{
			SpellInfo info = SpellPool.GetInfo(ship.GetShipInfo.spell);
			if (info != null)
			{
				SkillIcon.gameObject.SetActive(true);
				SkillIcon.SetIcon(info);
				Label_SkillName.text = info.name;
				Label_SkillInfo.text = info.description;
			}
		}
		// Only four types set a sprite; any other type keeps whatever sprite was set before.
		switch (ship.GetShipInfo.typeId)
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
		if ((bool)State)
		{
			// The marker is shown only for HAVE; DEVELOPED, DEVELOPING and NODEVELOP all hide it.
			if (ship.state == BluePrintState.HAVE)
			{
				State.SetActive(true);
			}
			else
			{
				State.SetActive(false);
			}
		}
		if ((bool)labOwn)
		{
			// Ownership is checked against the warship handler directly, not against ship.state,
			// so it reflects the fleet at the time of this call.
			AbsWarship warship = warshipController.GetWarship(ship.id);
			if (warship != null)
			{
				labOwn.gameObject.SetActive(true);
			}
			else
			{
				labOwn.gameObject.SetActive(false);
			}
		}
	}

	public object GetItemValue()
	{
		return ship;
	}

	public void Refresh()
	{
	}

	private WarshipController warshipController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
		}
	}
}
