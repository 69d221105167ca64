/*
 * One cell of the ship catalogue grid, bound through IItemValue. Refresh styles the cell as lit
 * (level color, green text, bright art) or unlit (grey text and art, dark sprites). A newly lit
 * ship keeps its id in ArtBookController's light id list and shows the new sign until OnShowDetail
 * removes it. Clicking a lit cell opens the detail view on ShipBookPanel; an unlit one shows how
 * to get the ship.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShipBookItem : MonoBehaviour,IItemValue
{
	/// <summary>
	/// 舰船名称
	/// </summary>
	public UILabel labName;

	/// <summary>
	/// 舰船属性
	/// </summary>
	public UILabel labProperty;

	/// <summary>
	/// 舰船图标，边框图片
	/// </summary>
	public UIIcon shipIcon;

	/// <summary>
	/// 舰船国籍
	/// </summary>
	public UISprite sprCountry;

	/// <summary>
	/// 舰船兵种
	/// </summary>
	public UISprite sprShipType;

	/// <summary>
	/// 舰船等级
	/// </summary>
	public List<UISprite> starsList;

	/// <summary>
	/// 边框图片
	/// </summary>
	public UITexture borderTexture;

	/// <summary>
	/// 舰船图片
	/// </summary>
	public UITexture shipTexture;

	/// <summary>
	/// 新舰的标志
	/// </summary>
	public GameObject newShipSign;

	private ShipBookData shipBookData;

	public void SetItemValue(object item)
	{
		shipBookData = (ShipBookData)item;
		Refresh();
	}

	public object GetItemValue()
	{
		return shipBookData;
	}

	/// <summary>
	/// 刷新
	/// </summary>
	public void Refresh()
	{
		// Needs shipBookData set by SetItemValue first.
		ShipBookInfo info = shipBookData.shipBookInfo;
		if (shipBookData.IsLight)
		{
			labName.color = Config. GetShipColor(info.warshipInfo.lv);
			labName.text = info.warshipInfo.chineseName;
			// The bracketed hex prefixes are NGUI color tags: green for lit entries, grey for
			// unlit.
			labProperty.text ="[00ff00]"+ info.explain;
			shipTexture.color = new Color(1f, 1f, 1f);
			borderTexture.color = new Color(1f, 1f, 1f);
			
			sprCountry.spriteName = info.warshipInfo.GetCountrySpriteName();
			sprShipType.spriteName = info.warshipInfo.GetShipTypeSpritename();
			
			// The sign shows while the id is still in the light id list; OnShowDetail removes it
			// there.
			if (artBookController.GetLightIdList().Contains(shipBookData.infoId))
			{
				newShipSign.SetActive(true);
			}
			else
			{
				newShipSign.SetActive(false);
			}
		}
		else
		{
			labName.color =UnityEngine.Color.white;				
			labName.text = "[747678]" + info.warshipInfo.chineseName;
			labProperty.text ="[747678]"+  info.explain;
			shipTexture.color = Config.GetColorOfGray();
			borderTexture.color = Config.GetColorOfGray();
			
			sprCountry.spriteName = info.warshipInfo.GetCountrySpriteNameDark();
			sprShipType.spriteName = info.warshipInfo.GetShipTypeSpritenameDark();
			
			newShipSign.SetActive(false);
		}
		
		//舰船图片,国籍，兵种的刷新
		shipIcon.SetIcon(info.warshipInfo);
		//舰船等级的刷新
		for (int i = 0; i < starsList.Count; i++)
		{
			// Stars show up to the level, using sprite TY_XX_2 when lit and TY_XX_3 when not.
			if (i < info.warshipInfo.lv)
			{
				starsList[i].gameObject.SetActive(true);
				if (shipBookData.IsLight)
				{
					starsList[i].spriteName = "TY_XX_2";
				}
				else
				{
					starsList[i].spriteName = "TY_XX_3";
				}
			}
			else
			{
				starsList[i].gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// 点击显示详细信息
	/// </summary>
	public void OnShowDetail()
	{
		// Lit entries open the detail view; unlit ones show the get-way popup.
		ShipBookPanel shipBookPanel = PanelManager.GetInstance().GetPanel(Config.ShipBookPanel) as ShipBookPanel;
		if (shipBookData.IsLight)
		{
			if(shipBookPanel!=null)
			{
				// Dropping the id clears the new sign once the panel refreshes after the detail
				// view closes.
				if (artBookController.GetLightIdList().Contains(shipBookData.infoId))
				{
					artBookController.GetLightIdList().Remove(shipBookData.infoId);
				}
				shipBookPanel.ShowShipDetail(shipBookData);
				
				MusicManager.instance.Play(AudioConfig.UI_SelletCheck);
			}
		}
		else
		{
			shipBookPanel.ShowGetWay (shipBookData);
		}
	}
	
	//图鉴的数据
	private ArtBookController artBookController
	{
		get
		{
			// Resolved from the player on every access rather than cached.
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ArtBook) as ArtBookController;
		}
	}
}
