/*
 * Fills the champion detail panel from the climbing controller. Refresh first reads the current
 * climbing data and the controller's champion fields for the stage, star and reward-stage labels.
 * Only when the controller holds champion info does it fill the reward counts, the captain block,
 * the ship slots with their summed fight power, and the sailor slots. Each fixed slot list is
 * walked in full, so slots beyond the data are set explicitly. The controller is looked up through
 * the player on every access, and the two buttons either go back to the previous window or open
 * the recruit-champion panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Data;

public class ClimbingChampionPanel : BasePanel
{
    public UILabel labName;
    public UILabel labGetStar;
    public UILabel labGetGold;
    public UILabel labGoldBoxCount;
    public UILabel labSilverBoxCount;
    public UILabel labCopperBoxCount;
    public UILabel labGoldKeyCount;
    public UILabel labSilverKeyCount;
    public UILabel labCopperKeyCount;
    public UITexture championIcon;
    public UIIcon captainIcon;
    public UITexture captainCountryId;
    public UILabel fightPower;
    public GameObject allyObj;
    public GameObject axisObj;
	public UILabel	labClearStage;
	public UILabel labRewardStage;
	public UILabel	labTotalStar;
	public UILabel	labCurrentStar;
	public GameObject championObj;
	public GameObject noChampionObj;
	public UILabel helpCount;
	public GameObject helpObj;
	public UISprite captainBg;
	public UILabel labFightPower;
	public UILabel labShipName;
	public UIIcon captainRankIcon;
	public List<ClimbingShipItem> climbingShipItemList;
	public List<SailorItem> sailorItemList;
	public List<GameObject> starList;

    /// <summary>
    /// Resolved afresh on every access. The as-cast gives null if the CLIMBING_TOWER handler is not
    /// a ClimbingController.
    /// </summary>
    ClimbingController climbingController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController;
        }
    }

    public override IEnumerator Init()
    {
        // Both camp markers start hidden before the base initialization runs.
        allyObj.SetActive(false);
        axisObj.SetActive(false);
        return base.Init();
    }

    public override void Refresh()
    {
        base.Refresh();
        ClimbingData climbingData = climbingController.GetCurrentClimbingData();

		// The champion block and help counter appear only when a champion ship id is set and at
		// least one help remains. A zero id or a zero count shows the no-champion block instead.
		if(climbingController.championShipId != 0 && climbingController.championCanHelpCount > 0)
		{
			championObj.SetActive(true);
			noChampionObj.SetActive(false);
			helpObj.SetActive(true);
			int canHelpCount = climbingController.championCanHelpCount;
			// A count of exactly 255 uses ConfigString[190] as is. Any other count replaces {Num}
			// in ConfigString[189], so 3 puts 3 into that text.
			helpCount.text = canHelpCount == 255 ? Config.ConfigString[190] : Config.ConfigString[189].Replace("{Num}", canHelpCount.ToString());
		}
		else
		{
			championObj.SetActive(false);
			noChampionObj.SetActive(true);
			helpObj.SetActive(false);
		}

        ClimbingChampionInfo championInfo = climbingController.climbingChampionInfo;

		// Shows the stage being attempted, one past the cleared count: 4 cleared shows 5.
		this.labClearStage.text = Config.ConfigString[793].Replace("{a}", (climbingData.clearStageNum + 1).ToString());
		// Stages left until the next reward, on a cycle of 5: 0 cleared gives 5 and 3 cleared
		// gives 2.
		if(climbingData.clearStageNum < 5) {
			this.labRewardStage.text = Config.ConfigString[792].Replace("{a}", (5 - climbingData.clearStageNum).ToString());
		}
		else
		{
			// Past the first cycle, 7 cleared gives 7 % 5 = 2 and so 3 left. An exact multiple
			// such as 10 gives 5, not 0.
			string _str = climbingData.clearStageNum % 5 == 0 ? "5" : (5 - climbingData.clearStageNum % 5).ToString();
			this.labRewardStage.text = Config.ConfigString[792].Replace("{a}", _str);
		}
		this.labTotalStar.text = climbingData.gotStar.ToString();
		this.labCurrentStar.text = climbingData.currentStars.ToString();

		this.labName.text = climbingData.championName;

		this.labFightPower.text = climbingController.championFightPower.ToString();
		// The ship name is written only when the warship pool knows the champion ship id;
		// otherwise the label keeps its earlier text.
		if(WarshipPool.GetWarshipInfo( climbingController.championShipId ) != null ) this.labShipName.text = WarshipPool.GetWarshipInfo( climbingController.championShipId ).chineseName;


        // Everything below needs the separately fetched champion info. While it is null, these
        // widgets keep their previous contents.
        if (championInfo != null)
        {
            labGetStar.text = championInfo.gotStarNum.ToString();
            // Gold goes through the player's ToChineseK formatter rather than a plain ToString.
            labGetGold.text = GameManager.GetInstance().GetPlayer().ToChineseK(championInfo.gotGoldNum);
            labGoldBoxCount.text = championInfo.goldBoxCount.ToString();
			labSilverBoxCount.text = championInfo.silverBoxCount.ToString();
			labCopperBoxCount.text = championInfo.copperBoxCount.ToString();
            labGoldKeyCount.text = championInfo.goldKeyCount.ToString();
			labSilverKeyCount.text = championInfo.silverKeyCount.ToString();
			labCopperKeyCount.text = championInfo.copperKeyCount.ToString();

            // The portrait path takes its icon id from the current climbing data, not from
            // championInfo. MakePixelPerfect then sizes the widget to the loaded texture.
            championIcon.mainTexture = Resources.Load("Icon/" + Config.PlayerBigIconPath + "icon" + climbingData.championIconId) as Texture;
            championIcon.MakePixelPerfect();

            OfficerInfo info = OfficerPool.GetInfo(championInfo.captainId);
            if (info != null)
            {
                captainIcon.SetIcon(info);
                captainCountryId.mainTexture = Resources.Load("Icon/" + Config.CountryIconPath + OfficerPool.GetCountrySpriteName(info)) as Texture;
                captainBg.spriteName = Config.GetBorderSpriteName(info.quality, true);
                captainRankIcon.gameObject.SetActive(true);
                // The rank icon is looked up by the captain's rank level together with the
                // officer's famousQuality.
                captainRankIcon.SetIcon(Config.CaptainRankPath + OfficerPool.GetCaptainRankInfo(championInfo.captainRankLv, info.famousQuality).icon);
                // Lights one star per promotion level: with 5 stars and captainPromotionLv 3, the
                // first three are on and the last two are off.
                for (int i = 0; i < starList.Count; i++)
                {
                    if (i < championInfo.captainPromotionLv)
                    {
                        starList[i].SetActive(true);
                    }
                    else
                    {
                        starList[i].SetActive(false);
                    }
                }
            }
            else
            {
                // For an unknown captain id, the rank icon, country texture, border sprite and all
                // stars are cleared, and the captain icon is still given the null info.
                captainRankIcon.gameObject.SetActive(false);
                captainIcon.SetIcon(info);
                captainCountryId.mainTexture = null;
                captainBg.spriteName = string.Empty;
                foreach (GameObject go in starList)
                {
                    go.SetActive(false);
                }
            }

            List<AbsWarship> shipList = championInfo.GetShipList();
            int fightPowerTotalValue = 0;
            // Walks every ship slot. The fight power list is indexed alongside the ship list, so
            // it must hold at least as many entries as there are ships.
            for (int i = 0; i < climbingShipItemList.Count; i++)
            {
                if (i < shipList.Count)
                {
                    int fightPowerValue = championInfo.GetFightPowerList()[i];
                    climbingShipItemList[i].GetComponent<ClimbingShipItem>().SetFightPower(fightPowerValue);
                    climbingShipItemList[i].GetComponent<ClimbingShipItem>().SetItemValue(shipList[i]);
                    // The total counts only filled slots: powers 1200 and 800 with a third slot
                    // empty give 2000.
                    fightPowerTotalValue = fightPowerTotalValue + fightPowerValue;
                }
                else
                {
                    climbingShipItemList[i].GetComponent<ClimbingShipItem>().SetItemValue(null);
                }
            }
            fightPower.text = fightPowerTotalValue.ToString();

            List<ushort> sailorIdList = championInfo.GetSailorIdList();
            // Same slot walk as the ships. Slots past the id list are passed null, and each filled
            // slot gets a fresh SailorData carrying only the infoId, with other fields left at
            // their defaults.
            for (int i = 0; i < sailorItemList.Count; i++)
            {
                if (i < sailorIdList.Count)
                {
                    SailorData data = new SailorData();
                    data.infoId = sailorIdList[i];
                    sailorItemList[i].SetItemValue(data);
                }
                else
                {
                    sailorItemList[i].SetItemValue(null);
                }
            }

        }
    }

    public void OnReturnBack()
    {
        // Returns to whichever window the panel manager showed before this one.
        PanelManager.GetInstance().ShowPreviousWindow();
    }

    public void OnRecruitChampion()
    {
        PanelManager.GetInstance().ShowPanel(Config.RecruitChampionPanel, false, false);
    }
}
