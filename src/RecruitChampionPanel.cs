/*
 * Recruits a champion before a climbing run. Refresh shows the current champion and remaining help
 * uses when one is available, plus stage progress and star totals from the current climbing data.
 * Each beer button stores an index in the controller and goes through OnConfirm, which charges
 * gold for the first two choices and then calls Confirm. Confirm may play a cheer sound, sends the
 * recruit request and opens the climbing home panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecruitChampionPanel : BasePanel 
{
	public GameObject oneBeer;
	public GameObject twoBeer;
	public GameObject threeBeer;
	public UILabel labClearStage;
	public UILabel labRewardStage;
	public UILabel labTotalStar;
	public UILabel labCurrentStar;
	public GameObject championObj;
	public GameObject noChampionObj;
	public UILabel helpCount;
    public GameObject helpObj;
    public GameObject allyObj;
    public GameObject axisObj;
    public UILabel labName;
    public UITexture championIcon;
    public UILabel labFightPower;
    public UILabel labShipName;

   
    public override System.Collections.IEnumerator Init()
    {
        allyObj.SetActive(false);
        axisObj.SetActive(false);
        return base.Init();
    }

	public override void Refresh()
	{
		base.Refresh();

		// The champion is shown only when an id is set and help uses remain; a champion with zero
		// uses shows the no-champion view.
		if(climbingController.championShipId != 0 && climbingController.championCanHelpCount > 0)
		{
			championObj.SetActive(true);
			noChampionObj.SetActive(false);
            helpObj.SetActive(true);

			int count = climbingController.championCanHelpCount;
			// A count of 255 is shown with string 190 instead of the number.
			if(count == 255)
			{
				helpCount.text = Config.ConfigString[190];
			}
			else
			{
				helpCount.text = Config.ConfigString[189].Replace("{Num}",count.ToString());
			}
			
            
		}
		else
		{
			championObj.SetActive(false);
			noChampionObj.SetActive(true);
            helpObj.SetActive(false);
        }

	    var climbingData = climbingController.GetCurrentClimbingData();

        labName.text = climbingData.championName;
        labFightPower.text = climbingController.championFightPower.ToString();

        // If the ship id is not found, the ship name label keeps its previous text.
        if (WarshipPool.GetWarshipInfo(climbingController.championShipId) != null)
        {
            labShipName.text = WarshipPool.GetWarshipInfo(climbingController.championShipId).chineseName;
        }
        
        // The icon path joins the big-icon folder, the prefix icon and the champion icon id.
        championIcon.mainTexture = Resources.Load("Icon/" + Config.PlayerBigIconPath + "icon" + climbingData.championIconId) as Texture;
	    championIcon.MakePixelPerfect();
		
		// Unlike ClimbingReward, the next stage shown here is not capped at 80. Stages to the next
		// reward use the same blocks of 5: 12 cleared gives 3, and 15 gives 5.
		labClearStage.text = Config.ConfigString[793].Replace("{a}", (climbingData.clearStageNum + 1).ToString());
        if (climbingData.clearStageNum < 5)
        {
            labRewardStage.text = Config.ConfigString[792].Replace("{a}", (5 - climbingData.clearStageNum).ToString());
        }
        else
        {
			string str = ((climbingData.clearStageNum) % 5 == 0) ? "5"  : (5 - ((climbingData.clearStageNum) % 5)).ToString();

			labRewardStage.text = Config.ConfigString[792].Replace("{a}", str);
        }

		labTotalStar.text = climbingData.gotStar.ToString();
		labCurrentStar.text = climbingData.currentStars.ToString();
	}

	public void OnSelectOneBeer()
	{
		climbingController.checkDrinkingIndex = 1;
		OnConfirm ();
	}
	
	public void OnSelectTwoBeer()
	{
		climbingController.checkDrinkingIndex = 2;
		OnConfirm ();
	}

	public void OnSelectThreeBeer()
	{
		climbingController.checkDrinkingIndex = 3;
		OnConfirm ();
	}

	public void OnConfirm()
    {
        var value = 0;
        // Index 1 costs 1000 gold, 2 costs 50000, and 3 is free and skips payment; any other index
        // keeps 0 but still goes through UseCurrency.
        switch (climbingController.checkDrinkingIndex)
        {
            case 1:
                value = 1000;
                break;
            case 2:
                value = 50000;
                break;
            case 3:
                value = 0;
                break;
        }

        if (climbingController.checkDrinkingIndex != 3)
        {
			// Confirm runs here only when UseCurrency returns true; this object and the name
			// Confirm are passed along with the amount.
			if (currencyController.UseCurrency(Currency.CURRENCY_TYPE.GOLD, value, this.gameObject, "Confirm"))
            {
                Confirm();
            }
        }
        else
        {
            Confirm();
        }
    }

    public void Confirm()
    {
        // The cheer plays only outside the Russian area and outside the two excluded channels; the
        // DraviTra channels call Play with an empty name instead.
        if (AccountControl.GetInstance().GetAreaType() != AreaType.Russian ||
            AccountControl.GetInstance().GetAreaType() == AreaType.Europe)
        {
			if(AccountControl.Channel != ChannelType.WP_Gfinder &&
				AccountControl.Channel != ChannelType.Android_LanGang)
			{
				if(AccountControl.Channel == ChannelType.Android_DraviTra ||
                    AccountControl.Channel == ChannelType.Android_DraviTraFB)
				{
					MusicManager.instance.Play(string.Empty, null);
				}
				else
				{
					MusicManager.instance.Play(AudioConfig.cheers, null);
				}
			}
        }

        // The recruit request is sent whether or not a sound played.
        climbingController.ApplyRecruitChampion();

        PanelManager.GetInstance().ShowPanel(Config.ClimbingHomePanel);
    }

    public void OnReturnBack()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }

    private CurrencyController currencyController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        }
    }
#region controller
    private ClimbingController climbingController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController;
        }
    }
#endregion
}
