using UnityEngine;

/// <summary>
/// Cost cell for one upgrade requirement: shows the reward's icon, the owned count against the
/// needed count and a quality background. Select shows the goods detail tip.
/// </summary>
public class WarShipSoulNeedItem : MonoBehaviour 
{
	public UILabel countLabel;
	public UIIcon icon;
	public UISprite Bg;
	RewardData rewardData;


	public void SetItem(RewardData data)
	{
		rewardData = data;
		// A null entry leaves the cell showing whatever it had before.
		if(rewardData != null)
		{
			icon.SetIcon(rewardData.GetRewardInfo());

            int haveCount = rewardData.GetHaveRewardCount();
            // An owned count below the need is wrapped in NGUI colour tags so it shows red, e.g.
            // "[ff0000]3/10[-]".
            if (haveCount >= rewardData.rewardCount)
            {
                countLabel.text = haveCount + "/" + rewardData.rewardCount;
            }
            else
            {
                countLabel.text = "[ff0000]" + haveCount + "/" + rewardData.rewardCount + "[-]";
            }

			Bg.spriteName = Config.GetQualityForSpriteName(rewardData.GetQuality());
		}
	}
	
	public void Select()
	{
		TipManager.GetInstance().ShowAllGoodsDetailTip(rewardData.GetRewardInfo());
	}

	#region property
	private BackpackController backpackController
	{
		get
	    {
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController;
		}
	}
	private ShipHouseController shipHouseController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse)as ShipHouseController;
		}
	}
	private WarshipReformPanel warshipReformPanel
	{
		get
		{
			return PanelManager.GetInstance().GetPanel(Config.WarshipReformPanel) as WarshipReformPanel;
		}
	}
	#endregion

}
