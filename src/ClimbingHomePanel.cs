/*
 * Main climbing screen for the chosen tower. Show only asks the controller for fresh climbing
 * data. Refresh fills the stage and star counters, reward countdown, champion portrait and fight
 * power, enemy items, buff percentages, champion ship or no-champion state, and own-ship slots. It
 * then opens the tower panel on top when a buff or balance reward is pending. The tipObj confirm
 * flow pairs with ClimbingEnemyItem.OnFight, which stores the fight group in tmpFightGroup;
 * OnConfirm fights that group, and OnCancel just hides the tip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Data;

public class ClimbingHomePanel : BasePanel {

    public UILabel labCurrentStage;
    public UILabel labGotStar;
    public UILabel labCurrentStars;
    public UILabel labStageBalance;
    public UILabel labChampionName;
    public UITexture textChampionIcon;

    public GameObject allyObj;
    public GameObject axisObj;

    public GameObject tipObj;

    public UILabel labIncreaseAttack;
    public UILabel labIncreaseHP;
    public UILabel labIncreaseHit;
    public UILabel labIncreaseCritical;
    public UILabel labIncreaseResCritical;
    public UILabel helpCount;

    public GameObject helpObj;

    public UIIcon championShipIcon;
    public UILabel labChampionShipName;
    public List<GameObject> championShipStars;
	
	public GameObject championObj;
	public GameObject noChampionObj;
	
	public UILabel labFightPower;
	public UILabel labAwakenLevel;

    ClimbingController climbingController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController;
        }
    }

    WarshipController warshipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }

    public List<ClimbingEnemyItem> climbingEnemyItemList;
    public List<ClimbingShipItem> selfClimbingShipItemList;

    private List<Vector3> initPosList = new List<Vector3>();


    void Start()
    {
        // Records the starting world position of each own-ship slot, in list order.
        for (int i = 0; i < selfClimbingShipItemList.Count; i++)
        {
            initPosList.Add(selfClimbingShipItemList[i].transform.position);
        }
    }
    public override IEnumerator Init()
    {
        allyObj.SetActive(false);
        axisObj.SetActive(false);

        return base.Init();
    }

    public override IEnumerator Show()
    {
        // Only requests climbing data, and ends without chaining to base.Show.
        climbingController.ApplyClimbingData();
        yield break;
    }

    public override void Refresh()
    {
        base.Refresh();

        ClimbingData climbingData = climbingController.GetCurrentClimbingData();

		// While the climb runs (endFlag 0), the label shows the next stage, so 12 cleared shows
		// 13. Once the climb has ended, it shows 12.
		if (climbingData.endFlag == 0){
			this.labCurrentStage.text = Config.ConfigString[793].Replace("{a}", (climbingData.clearStageNum + 1).ToString());
		}
		else{			
			this.labCurrentStage.text = Config.ConfigString[793].Replace("{a}", (climbingData.clearStageNum).ToString());
		}
        this.labGotStar.text = climbingData.gotStar.ToString();
        this.labCurrentStars.text = climbingData.currentStars.ToString();

        // Counts down to the next reward every 5 stages: 0 cleared gives 5, 8 gives 2, and 15
        // gives 5.
        if(climbingData.clearStageNum < 5) {
			this.labStageBalance.text = Config.ConfigString[792].Replace("{a}", (5 - climbingData.clearStageNum).ToString());
		}
		else
		{
			string _str = climbingData.clearStageNum % 5 == 0 ? "5" : (5 - climbingData.clearStageNum % 5).ToString();
			this.labStageBalance.text = Config.ConfigString[792].Replace("{a}", _str);
		}
		
        this.labChampionName.text = climbingData.championName;
        this.textChampionIcon.mainTexture = Resources.Load("Icon/" + Config.PlayerBigIconPath + "icon" + climbingData.championIconId) as Texture;
        this.textChampionIcon.MakePixelPerfect();

        this.labFightPower.text = climbingController.championFightPower.ToString();
		
		List<ClimbingEnemyData> climbingEnemyDataList = climbingController.GetClimbingEnemyDataList();

        // Enemy data beyond the available items only logs an error. Items beyond the data are left
        // untouched and keep any earlier value.
        for (int i = 0; i < climbingEnemyDataList.Count; i++)
        {
			if(i< climbingEnemyItemList.Count)
			{
	            climbingEnemyItemList[i].SetItemValue(climbingEnemyDataList[i]);
			}
			else{
				Debug.LogError("Climbing Tower data inconsistency !!!");
			}
        }


        // Buff values are scaled by 100. The first three are truncated after a float divide, so
        // 2599 shows 25%.
        labIncreaseAttack.text = (int)(climbingData.GetFightPropertyTable().atkPercent/100f) + "%";
        labIncreaseHP.text = (int)(climbingData.GetFightPropertyTable().hpVolumePercent/100f) + "%";
        labIncreaseHit.text = (int)(climbingData.GetFightPropertyTable().hitPercent/100f) + "%";
        labIncreaseCritical.text = climbingData.GetFightPropertyTable().critPercent / 100 + "%";
        labIncreaseResCritical.text = climbingData.GetFightPropertyTable().resistCritPercent / 100 + "%";

        List<AbsWarship> shipList = climbingController.GetSelfClimbingShipList();

		// Uses the same condition as the champion panel: a champion ship id and a positive help
		// count.
		if(climbingController.championShipId != 0 && climbingController.championCanHelpCount > 0)
		{
			championObj.SetActive(true);
			noChampionObj.SetActive(false);
			
			// A warship is built from the champion ship id to supply the name colour, name, icon,
			// awaken level and star count shown here.
			AbsWarship tmpShip = warshipController.NewWarShip(climbingController.championShipId);

            labChampionShipName.text = Config.GetColorFormLv(tmpShip.warshipInfo.lv) + tmpShip.shipName;
            championShipIcon.SetIcon(tmpShip);

			if(labAwakenLevel)
			{
				// Awaken text appears only for an awaken level above 0.
				labAwakenLevel.text = tmpShip.awakenLevel > 0 ? string.Format(Config.ConfigString[11007],tmpShip.awakenLevel) : string.Empty;
			}

            for (int i = 0; i < championShipStars.Count; i++)
            {
				// One star per warship level: lv 4 lights the first four.
				if (i < tmpShip.warshipInfo.lv)
                {
                    championShipStars[i].SetActive(true);
                }
                else
                {
                    championShipStars[i].SetActive(false);
                }
            }
			
			if(helpObj != null)
			{
				helpObj.SetActive(true);
				int canHelpCount = climbingController.championCanHelpCount;
				// A count of 255 shows ConfigString[190] as is; other counts fill {Num} in
				// ConfigString[189].
				helpCount.text = canHelpCount == 255 ? Config.ConfigString[190] : Config.ConfigString[189].Replace("{Num}", canHelpCount.ToString());
			}
		}
		else
		{
			championObj.SetActive(false);
            // Without a usable champion, alreadyHelp 1 shows the already-helped object in place of
            // the no-champion one.
            if (climbingData.alreadyHelp == 1)
            {
                alreadyHelpObject.SetActive(true);
                noChampionObj.SetActive(false);
            }
            else
            {
                noChampionObj.SetActive(true);
                alreadyHelpObject.SetActive(false);
            }
			if(helpObj)
			{
				helpObj.SetActive(false);
			}
		}
		
		// Each slot gets its index before its ship. Slots past the ship list receive null.
		for (int i = 0; i < selfClimbingShipItemList.Count; i++) {
            if (i < shipList.Count) {
                selfClimbingShipItemList[i].SetIndex(i);
                selfClimbingShipItemList[i].SetItemValue(shipList[i]);
            }
            else
            {
                selfClimbingShipItemList[i].SetItemValue(null);
            }
        }

		// Runs last, so the tower panel opens over a fully drawn home panel when a buff or balance
		// reward is pending.
		if(climbingController.isRewardBuff || climbingController.isBalanceReward)
		{
			PanelManager.GetInstance().ShowPanel(Config.ClimbingTowerPanel, true, false);
		}

    }

    public void OnShowChampionInfo()
    {
        if (climbingController.GetCurrentClimbingData().IsClimbingEnd)
        {
            TipManager.GetInstance().ShowTip(32004);
            return;
        }
        climbingController.ApplyChampionInfo();
        PanelManager.GetInstance().ShowPanel(Config.ClimbingChampionPanel, false, false);
    }

	public void OnRecruitChampion()
	{
	}
	
    public void OnReturnBack()
    {
        // Fresh climbing data is requested before switching to the camp panel.
        climbingController.ApplyClimbingData();
        PanelManager.GetInstance().ShowPanel(Config.ClimbingCheckCampPanel, false, false);
    }

    /// <summary>
    /// Shown instead of noChampionObj when the climbing data's alreadyHelp is 1.
    /// </summary>
    public GameObject alreadyHelpObject;
    public void OnConfirm()
    {
        // The tip closes first, even when the fight is then refused for having no ships.
        tipObj.SetActive(false);
        //战舰损毁完提示
        if (climbingController.GetSelfClimbingShipList().Count == 0)
        {
            TipManager.GetInstance().ShowTip(31003);
            return;
        }
        // Fights the group that ClimbingEnemyItem.OnFight stored before opening this tip.
        climbingController.ApplyFight(climbingController.tmpFightGroup);
    }

    public void OnCancel()
    {
        tipObj.SetActive(false);
    }

    /// <summary>
    /// Returns the live slot list, not a copy.
    /// </summary>
    public List<ClimbingShipItem> GetShipItemList()
    {
        return selfClimbingShipItemList;
    }
}
