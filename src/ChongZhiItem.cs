/*
 * Shows one recharge offer as a grid entry and starts the purchase when it is pressed. SetItem
 * stores the offer and fills the icon, price, diamond and extra-text labels. The layout depends
 * first on the account channel and then on rechargeType. The stored offer is the one that ChongZhi
 * later buys, so SetItem must run before the item is pressed.
 */
using System;
using UnityEngine;

public class ChongZhiItem : MonoBehaviour {

    public ChongZhiInfo chongZhiInfo;
    public UILabel moneyLabel;
    public UILabel dimLabel;
    public UILabel extraDimLabel;
    public UIIcon icon;
	public UILabel tag;
	public GameObject tagObj;
	
	private Vector3 otherChanel;
	

    public void ChongZhi()
    {
        // Buys by rechargeType alone, passing an empty string as the second argument.
        ChongZhiController.InitiatePurchase(chongZhiInfo.rechargeType, string.Empty);
    }

	public void Start ()
	{
		// Stores the diamond label's starting position.
		otherChanel = dimLabel.transform.localPosition;
	}

    public void SetItem(ChongZhiInfo info)
    {
        chongZhiInfo = info;
        // Sets the icon before any branch, so a later branch can replace it.
        icon.SetIcon(Config.ChongZhiIconPath + info.icon, -1, -1, -1, -1,-1);
		
		float money = info.money;
        // The price is the currency symbol followed by money's default float formatting, so a
        // symbol "$" with 4.99 gives "$4.99".
        moneyLabel.text = chongZhiInfo.fuhao + money.ToString();

		//DraviTra support extra dim on mobile SDK
		if (AccountControl.Channel == ChannelType.Android_DraviTra || AccountControl.Channel == ChannelType.Android_DraviTraFB)
		{
			dimLabel.text = info.diamond.ToString() + Config.ConfigString[628];
			dimLabel.transform.localPosition = new Vector3(-16, 45, 0);
			if (info.extraDim > 0)
			{
				// Each part is filled only when its count is non-zero. With extraDim 50 and
				// buyLimit 2, the label shows the bonus text with 50 followed by the limit text
				// with 2. With buyLimit 0, only the bonus text shows.
				string text = (info.extraDim == 0 ? string.Empty : Config.ConfigString[2052].Replace("{Num}", info.extraDim.ToString()));
				string text2 = (info.buyLimit == 0 ? string.Empty : Config.ConfigString[2053].Replace("{Num}", info.buyLimit.ToString()));
				extraDimLabel.text = text + text2;
			}
			else
			{
				extraDimLabel.text = string.Empty;
			}
			
			// Type 100 overrides the icon, title, position and extra text set above. {A} takes the
			// upfront diamonds and {B} the daily diamonds.
			if (chongZhiInfo.rechargeType == 100)
			{
				icon.SetIcon(Config.ChongZhiIconPath + "chongzuanshi8", -1, -1, -1, -1,-1);
				dimLabel.text = Config.ConfigString[6710];
				dimLabel.transform.localPosition = new Vector3(-50, 45, 0);
				string str = Config.ConfigString[2686].Replace("{A}", chongZhiInfo.diamond.ToString());
				str= str.Replace("{B}",chongZhiInfo.dayDiamond.ToString());
				extraDimLabel.text = str;
			}
		}
		else
		{
			// Outside those channels, types 6 and 7 get their own title and text and skip the
			// bonus and limit text.
			if (chongZhiInfo.rechargeType == 6)
			{
				dimLabel.text = Config.ConfigString[1621];
				string str = Config.ConfigString[2686].Replace("{A}", chongZhiInfo.diamond.ToString());
				str= str.Replace("{B}",chongZhiInfo.dayDiamond.ToString());
				extraDimLabel.text = str;
			}
			else if (chongZhiInfo.rechargeType == 7)
			{
				dimLabel.text = Config.ConfigString[514];
				extraDimLabel.text = Config.ConfigString[515].Replace("{A}", chongZhiInfo.diamond.ToString());
			}
			else
			{
				dimLabel.text = info.diamond.ToString() + Config.ConfigString[628];

				if (info.extraDim > 0)
				{
					string text = (info.extraDim == 0 ? string.Empty : Config.ConfigString[2052].Replace("{Num}", info.extraDim.ToString()));
					string text2 = (info.buyLimit == 0 ? string.Empty : Config.ConfigString[2053].Replace("{Num}", info.buyLimit.ToString()));
					extraDimLabel.text = text + text2;
				}
				else
				{
					extraDimLabel.text = string.Empty;
				}
			}
		}
		

		// With no label, the whole tag object is hidden rather than the text cleared.
		if (!string.IsNullOrEmpty(chongZhiInfo.label))
		{
			tag.text = chongZhiInfo.label;
		}
		else
		{
			tagObj.SetActive(false);
		}
    }
}
