/*
 * Runs the screen that switches between the recharge list and a VIP page. Init prepares the two
 * item pools and sets the browsed VIP level. Show sends data requests to the recharge and VIP
 * controllers. Refresh rebuilds the offer list, progress toward the next VIP level, and the gift
 * for the browsed level. PreVip, NextVip and the page switches change what is shown and then call
 * Refresh again. The pools are created in Init, so Refresh depends on Init having run first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ChongZhiPanel : BasePanel
{
	public GameObject preBtn;
    public GameObject nextBtn;
    public GameObject ProviderObj;
    public UILabel vipLabel;
	public UILabel nextVipLabel;
	public UILabel vipTitleLabel;
	public UILabel nextVipNeedCurrencyLabel;
	public UIGrid chongZhiGrid;
	public UIGrid rewardDataGrid;

	public GameObject NextObj;
	public GameObject MaxObj;

	public GameObject ChongZhiObj;
	public GameObject VIPObj;
	public UILabel VipTitleLabel;
	public UILabel sumDimLabel;
	public UILabel teQuanLabel;
	
	public UILabel preVipLabel2;
	public UILabel nextVipLavel2;
	
	public GameObject buyVipGiftBtn;
	public GameObject disVipGiftBtn;
	public GameObject boughtObj;
    public GameObject buyGiftTipObj;
    public UILabel labBuyTip;
    public UILabel labGiftPrice;
    public UILabel labCurVip;

    public UIGrid ProviderGrid;
    public GameObject AliPayObj;
    public GameObject PayPalObj;

	public UILabel label_QQ;
	public GameObject VipQQ;
	
	/// <summary>
	/// Refresh(count) returns the objects to fill. Refresh indexes them for each offer, so it
	/// relies on receiving at least count objects.
	/// </summary>
	private UIItemListPool chongZhiItemPool = new UIItemListPool();
	private UIItemListPool rewardDataItemPool = new UIItemListPool();
	
	/// <summary>
	/// The VIP level being browsed on the VIP page. It is separate from the player's real vipLevel,
	/// which drives the next-level progress.
	/// </summary>
	private int curVipLevel = 0;

	private Player player
	{
		// Looked up fresh on every access, never cached.
		get { return GameManager.GetInstance().GetPlayer(); }
	}

	public override IEnumerator Init ()
	{
		NGUITools.SetActive(ProviderObj, false);
		NGUITools.SetActive(ChongZhiObj, true);
		NGUITools.SetActive(VIPObj, false);
		// Both pools are set up with their prefab, a starting count of 6 or 3, and the grid as
		// parent, before base.Init runs.
		chongZhiItemPool.Init(Config.ChongZhiItem, 6, chongZhiGrid.gameObject);
		rewardDataItemPool.Init(Config.RewardItem, 3, rewardDataGrid.gameObject);
		
		yield return PanelManager.GetInstance().StartCoroutine(base.Init());
		
		curVipLevel = GameManager.GetInstance().GetPlayer().vipLevel;
		// A player at VIP 0 starts browsing at level 1, the lowest level the previous-level arrow
		// allows.
		if(curVipLevel == 0)
		{
			curVipLevel = 1;
		}
	}
	
	public override IEnumerator Show ()
	{
		PlayerTitle.GetInstance().ShowPlayerTitle(false);
		chongZhiController.ApplyChongZhiData();
		vipController.ApplyVipGiftData();
		FundAction.GetInstance().ApplyYueKa(6);

		AreaType curArea = AccountControl.GetInstance().GetAreaType();
		if (curArea == AreaType.China)
		{
			// The contact row shows only in the China area at VIP 10 or above.
			if (player.vipLevel >= 10)
			{
				VipQQ.SetActive(true);
				label_QQ.text = "123456789";
			}
			else
			{
				VipQQ.SetActive(false);
			}
		}
		else
		{
			VipQQ.SetActive(false);
		}
		
		// The channel checks run before the area check. A Russian- or Europe-area account on
		// App_Store therefore matches the empty App_Store branch and sends no pay address request.
		if (AccountControl.Channel == ChannelType.Android_UC)
		{
			chongZhiController.ApplyPayIpAndPort();
		}
		else if (AccountControl.Channel == ChannelType.Android_360)
		{
			chongZhiController.ApplyPayIpAndPort();
		}
        else if (AccountControl.Channel == ChannelType.Android_Oppo)
        {
            chongZhiController.ApplyPayIpAndPort();
        }
		else if (AccountControl.Channel == ChannelType.App_Store)
		{

		}
		else if(AccountControl.GetInstance().GetAreaType() == AreaType.Russian ||
		   AccountControl.GetInstance().GetAreaType() == AreaType.Europe)
		{
			chongZhiController.ApplyPayIpAndPort();
		}

        // The order list is keyed by the player id cast to int.
        OrderCache.GetInstance().LoadOrderList((int)GameManager.GetInstance().GetPlayer().id);
		yield break;
	}
	
	public override void Refresh ()
	{
		base.Refresh();
		
		vipLabel.text = GameManager.GetInstance().GetPlayer().vipLevel.ToString();
		
		// Calls GetChongZhiInfoList on every pass, so the count and the items come from the same
		// list only if it stays unchanged while this loop runs.
		List<GameObject> unUseItems = chongZhiItemPool.Refresh(chongZhiController.GetChongZhiInfoList().Count);
		for (int i = 0; i < chongZhiController.GetChongZhiInfoList().Count; i++)
		{
			ChongZhiItem item = unUseItems[i].GetComponent<ChongZhiItem>();
			item.SetItem(chongZhiController.GetChongZhiInfoList()[i]);
		}
		
		chongZhiGrid.Reposition();
		
		// Uses the real level + 1, not the browsed level. A null result is treated as the top
		// level and shows MaxObj. Otherwise, with needMoney 500 and vipExp 320, the label reads
		// 180.
		VipInfo info = VipPool.GetVipInfoBytLevel(GameManager.GetInstance().GetPlayer().vipLevel + 1);
		if (info != null)
		{
			NGUITools.SetActive(NextObj,true);
			NGUITools.SetActive(MaxObj,false);
			nextVipLabel.text = info.level.ToString();
			nextVipNeedCurrencyLabel.text = (info.needMoney - GameManager.GetInstance().GetPlayer().vipExp).ToString();
		}
		else
		{
			NGUITools.SetActive(NextObj,false);
			NGUITools.SetActive(MaxObj,true);
		}
		
		// The gift section follows the browsed level, cast to byte.
		VipData vipDataInfo = vipController.GetVipDataByVipLv((byte)curVipLevel);
		if (vipDataInfo != null)
		{
			List<GameObject> ies = rewardDataItemPool.Refresh(vipDataInfo.GetRewardDataList().Count);
			for (int i = 0; i < vipDataInfo.GetRewardDataList().Count; i++)
			{
				RewardItem item = ies[i].GetComponent<RewardItem>();
				item.SetItemValue(vipDataInfo.GetRewardDataList()[i]);
			}
			
			// An already bought gift shows only the bought mark. Otherwise IsCanBuyGift picks the
			// active or the disabled buy button.
			if (vipDataInfo.IsBought)
			{
				boughtObj.SetActive(true);
				buyVipGiftBtn.gameObject.SetActive(false);
				disVipGiftBtn.gameObject.SetActive(false);	
			}
			else
			{
				if(vipDataInfo.IsCanBuyGift)
				{
					boughtObj.SetActive(false);
					buyVipGiftBtn.SetActive(true);
					disVipGiftBtn.gameObject.SetActive(false);
				}
				else
				{
					boughtObj.SetActive(false);
					buyVipGiftBtn.gameObject.SetActive(false);
					disVipGiftBtn.gameObject.SetActive(true);
				}
			}

            // {VIP} becomes "VIP" plus the level, so level 3 gives "VIP3".
            labBuyTip.text = Config.ConfigString[2055].Replace("{VIP}", "VIP" + vipDataInfo.vipLv);
            labGiftPrice.text = vipDataInfo.giftPrice.ToString();   
		}
		// The grid is repositioned even when no VIP data was found, so it keeps its last contents.
		rewardDataGrid.Reposition();

		VipTitleLabel.text = "VIP" + curVipLevel.ToString();
        labCurVip.text = "VIP" + curVipLevel.ToString();   
		string needToVip = Config.ConfigString[1534];
		sumDimLabel.text = needToVip.Replace("{a}", VipPool.GetSumDimToVip(curVipLevel).ToString());
		VipInfo vipInfo = VipPool.GetVipInfoBytLevel(curVipLevel);
		if (vipInfo != null)
		{
			teQuanLabel.text = GetTeQuanInfo(vipInfo);
		}		
		else
		{
			teQuanLabel.text = string.Empty;
		}
		
		//点击向前的箭头
		if (curVipLevel > 1)
		{
			NGUITools.SetActive(preBtn,true);
			preVipLabel2.text = "VIP" + (curVipLevel - 1);
		}
		else
		{
			NGUITools.SetActive(preBtn,false);
		}
		
		int maxVip = VipPool.GetMaxVipLevel();
		if(curVipLevel < maxVip)
		{
			NGUITools.SetActive(nextBtn,true);
			nextVipLavel2.text = "VIP" + (curVipLevel + 1);
		}
		else
		{
			NGUITools.SetActive(nextBtn,false);
		}
	}
	
	public ChongZhiController chongZhiController
	{
		get { return (ChongZhiController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChongZhi); }
	}

    public void OnShowBuyGiftTip()
    {
        buyGiftTipObj.SetActive(true); 
    }

    public void OnCloseBuyGiftTip()
    {
        buyGiftTipObj.SetActive(false); 
    }

    public void OnBuyVipGift()
    {
        buyGiftTipObj.SetActive(false);

        // Buys the gift of the browsed level, which may differ from the player's own level.
        vipController.ApplyBuyVipGift((byte)curVipLevel);
    }

    public void ToAliPay()
    {
        NGUITools.SetActive(ProviderObj, false);
        OpenXLiveController.GetInstance().ToAliPayProvider();
    }

    public void ToPayPal()
    {
        NGUITools.SetActive(ProviderObj, false);
        OpenXLiveController.GetInstance().ToPayPalProvider();
    }

    /// <summary>
    /// Always opens the provider view. With at least two ids, naming "Alipay" and "PayPal" in
    /// either order, the first one gets the "1" name and the second the "2" name. Otherwise the
    /// names stay unchanged.
    /// </summary>
    public void ShowProvider(List<string> idList)
    {
        NGUITools.SetActive(ProviderObj, true);

        if(idList.Count > 1)
        {
            if (idList[0].Equals("Alipay") && idList[1].Equals("PayPal"))
            {
                AliPayObj.name = "1AliPayOb";
                PayPalObj.name = "2AliPayOb";
            }
            else if (idList[1].Equals("Alipay") && idList[0].Equals("PayPal"))
            {
                AliPayObj.name = "2AliPayOb";
                PayPalObj.name = "1AliPayOb";
            }
        }        

        ProviderGrid.Reposition();
    }

    public void CloseProvider()
    {
        NGUITools.SetActive(ProviderObj, false);
    }

	public override void ReturnBack ()
	{
		PanelManager.GetInstance().ShowPreviousWindow();
	}
	
	public void ShowVipPanel()
	{
		NGUITools.SetActive(ChongZhiObj,false);
		NGUITools.SetActive(VIPObj,true);
		
		Refresh();
	}
	
	public void ShowChongZhiPanel()
	{
		// In the Russian or Europe area with recharge closed, this shows tip 19 and keeps the
		// current page.
		if(AccountControl.GetInstance().GetAreaType() == AreaType.Russian ||
		   AccountControl.GetInstance().GetAreaType() == AreaType.Europe)
		{
			if(!RussConfig.OpenRecharge)
			{				
				TipManager.GetInstance().ShowTip(19, null, null, null, null);
				return;
			}
		}
		
		
		NGUITools.SetActive(ChongZhiObj,true);
		NGUITools.SetActive(VIPObj,false);
		
		Refresh();
	}
	
	public void PreVip()
	{
		// Steps down only while the level is above 0.
		if (curVipLevel > 0)
		{
			curVipLevel--;
			Refresh();
		}
	}
	
	public void NextVip()
	{
		int maxVip = VipPool.GetMaxVipLevel();
		// Steps up only while below GetMaxVipLevel.
		if(curVipLevel < maxVip)
		{
			curVipLevel++;
			Refresh();
		}
	}
    
	private VipController vipController
	{
		// The `as` cast returns null when the handler is not a VipController.
		get { return (GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.VIP) as VipController); }
	}

    /// <summary>
    /// {A} becomes the NGUI colour tag [00FF00] and {B} the closing tag [-]. A literal backslash-n
    /// becomes a real line break, so "{A}+5{B}\n" (as literal characters) turns into a green "+5"
    /// followed by a new line.
    /// </summary>
    public string GetTeQuanInfo(VipInfo info)
	{
		string description = info.description;
		description = description.Replace("{A}", "[00FF00]");
        description = description.Replace("{B}", "[-]");
        description = description.Replace("\\n", "\n");
		return description;
	}
}
