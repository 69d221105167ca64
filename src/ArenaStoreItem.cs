/*
 * Shows one goods entry of the arena store and forwards clicks on it. SetItemValue stores the
 * ShopGoodsForPlayer and redraws the entry. Warships get the ship icon, level border, type sprite,
 * country texture and level markers; other goods get a plain icon with a quality border. The price
 * is looked up from the goods amount. OnBuying passes the goods to the arena or peak arena panel,
 * and OnClick opens a detail tip matched to the goods type.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaStoreItem : MonoBehaviour,IItemValue {

	/// <summary>
	/// 物品Icon
	/// </summary>
	public UIIcon   icon;
	/// <summary>
	/// shipIcon
	/// </summary>
	public UIIcon shipIcon;


	public UILabel 	   labPropPrice;
	public UILabel	   labGoodsCount;
	public UILabel	   labName;
	public GameObject  buyButtonObj;
	public UISprite shipborder;
	public UISprite border;
	public UISprite shipType;
	public UITexture CountrySprite;
	public List<GameObject> LV_list;

	/// <summary>
	/// 商品
	/// </summary>
	private ShopGoodsForPlayer shopGoodsForPlayer;


	/// <summary>
	/// Each country property returns one of two sprite names, chosen by
	/// AccountControl.isExamineMode.
	/// </summary>
	private string America
	{
		get
		{
			return AccountControl.isExamineMode ? "GQ_ZJ_MG" : "CHW_9_12";
		}
	}
	private string Jeapan
	{
		get
		{
			return AccountControl.isExamineMode ? "GQ_ZJ_RB" : "CHW_9_11";
		}
	}
	private string Germany
	{
		get
		{
			return AccountControl.isExamineMode ? "GQ_ZJ_DG" : "CHW_9_14";
		}
	}
	private string England
	{
		get
		{
			return AccountControl.isExamineMode ? "GQ_ZJ_YG" : "CHW_9_13";
		}
	}
	private string Russian
	{
		get
		{
			return AccountControl.isExamineMode ? "GQ_ZJ_ELS" : "CHW_9_16";
		}
	}

	public void SetItemValue (object item)
	{
		// The cast throws for any object that is not a ShopGoodsForPlayer. A null is stored, and
		// Refresh then leaves the view as it was.
		this.shopGoodsForPlayer = (ShopGoodsForPlayer)item;
		Refresh ();
	}
	
	public object GetItemValue ()
	{
		return shopGoodsForPlayer;
	}
	
	void Refresh ()
	{
		if (shopGoodsForPlayer != null) {
			// The buy button is hidden once the goods are marked as bought.
			buyButtonObj.SetActive(!shopGoodsForPlayer.IsBuy);

			if(shopGoodsForPlayer.shopGoodInfo.typeID == RewardType.WARSHIP)
			{
				icon.gameObject.SetActive(false);
				shipIcon.gameObject.SetActive(true);
				shipIcon.SetIcon (shopGoodsForPlayer.shopGoodInfo);
				
				// Ship level, type and nationality come from the pool entry for goodIds, not from
				// the shop record.
				WarshipInfo w = WarshipPool.GetWarshipInfo (shopGoodsForPlayer.shopGoodInfo.goodIds);
				labGoodsCount.text ="x" + shopGoodsForPlayer.goodsNum.ToString();
				
				labName.text = Config.GetColorFormLv(w.lv) + shopGoodsForPlayer.shopGoodInfo.name;
				shipborder.spriteName = Config.GetShipBorderName(w.lv, false);

				if(shipType != null)
				{
					// Only four ship types have a sprite here; for any other type the sprite keeps
					// its previous name.
					switch(w.typeId)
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
				}
				if (CountrySprite)
				{
					// Nationality values 1 to 5 each load one country texture; any other value
					// leaves the texture unchanged.
					switch (w.nationality)
					{
					case 1:
						CountrySprite.mainTexture = Resources.Load("Icon/" + Config.CountryIconPath + Jeapan) as Texture;
						break;
					case 2:
						CountrySprite.mainTexture = Resources.Load("Icon/" + Config.CountryIconPath + Germany) as Texture;
						break;
					case 3:
						CountrySprite.mainTexture = Resources.Load("Icon/" + Config.CountryIconPath + England) as Texture;
						break;
					case 4:
						CountrySprite.mainTexture = Resources.Load("Icon/" + Config.CountryIconPath + America) as Texture;
						break;
					case 5:
						CountrySprite.mainTexture = Resources.Load("Icon/" + Config.CountryIconPath + Russian) as Texture;
						break;	
					default:
						break;
					}
				}

				// Turns on the first w.lv markers and hides the rest. For example, lv 3 with five
				// markers shows markers 0 to 2.
				if (LV_list != null)
					{
						for (int i=0; i<LV_list.Count; i++)
						{
							if (i < w.lv)
								NGUITools.SetActive(LV_list[i].gameObject, true);
							else
								NGUITools.SetActive(LV_list[i].gameObject, false);
						}
					}
			}
			else
			{
				icon.gameObject.SetActive(true);
				shipIcon.gameObject.SetActive(false);
				icon.SetIcon (shopGoodsForPlayer.shopGoodInfo);
				labGoodsCount.text ="x" + shopGoodsForPlayer.goodsNum.ToString();
				labName.text = shopGoodsForPlayer.shopGoodInfo.name;
				border.spriteName = shopGoodsForPlayer.GetRewardData().GetQualityBorderSpriteName();
			}

			// The price is the currency entry at the same index as the matching amount. With
			// GoodsNum_List [1, 5, 10] and goodsNum 5, it is CurrencyNum_list[1]. With several
			// matches the last one wins; with none, the label keeps its old text.
			for (int i = 0; i < shopGoodsForPlayer.shopGoodInfo.GoodsNum_List.Count; i++) 
			{
				if (shopGoodsForPlayer.shopGoodInfo.GoodsNum_List [i] == shopGoodsForPlayer.goodsNum) 
				{
					labPropPrice.text = shopGoodsForPlayer.shopGoodInfo.CurrencyNum_list [i].ToString ();
				}
			}
		}

	}
	/// <summary>
	/// Sends the purchase to the panel of the arena mode currently entered.
	/// </summary>
	public void OnBuying()
	{
		if(peakarenaController.enterPeakArena == false)	
			ArenaPanel.GetInstance ().Buy (shopGoodsForPlayer);
		else
			PeakArenaPanel.GetInstance().Buy(shopGoodsForPlayer);
	}

	public void OnClick()
	{
		switch(shopGoodsForPlayer.shopGoodInfo.typeID)
		{
		case RewardType.CAPTAIN:
			OfficerInfo captain = OfficerPool.GetInfo(shopGoodsForPlayer.shopGoodInfo.goodIds);
			TipManager.GetInstance().ShowAllGoodsDetailTip(captain);
			break;
		case RewardType.ITEM:
			BackpackInfo item = ItemPool.GetBackPackInfo(shopGoodsForPlayer.shopGoodInfo.goodIds);

			// An ITEM ID not found in ItemPool is looked up as warship equipment instead.
			if(item == null)
				item = WarshipEquipPool.GetWarshipEquipInfo(shopGoodsForPlayer.shopGoodInfo.goodIds);

			TipManager.GetInstance().ShowAllGoodsDetailTip(item);
			break;

		case RewardType.SAILOR:
			SailorInfo sailor =  SailorPool.GetSailorInfo((ushort)shopGoodsForPlayer.shopGoodInfo.goodIds);
			TipManager.GetInstance().ShowAllGoodsDetailTip(sailor);
			break;
		case RewardType.WARSHIP:
			WarshipInfo warship = WarshipPool.GetWarshipInfo(shopGoodsForPlayer.shopGoodInfo.goodIds);

			TipManager.GetInstance().ShowAllGoodsDetailTip(warship);
			break;

		// Other types show the tip from the raw shop info.
		default:
			TipManager.GetInstance().ShowAllGoodsDetailTip(shopGoodsForPlayer.shopGoodInfo);
			break;
		}

	}


	/// <summary>
	/// 商店manager
	/// </summary>
	/// <value>The shop controller.</value>
	ShopController shopController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Shop) as ShopController;
		}
	}
	PeakArenaController peakarenaController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PeakArena) as PeakArenaController;
		}
	}
}
