/*
 * Camp selection screen for the climbing tower, showing the ally and axis towers side by side.
 * Refresh reads each camp's climbing data from the controller and sets its lit or dark state,
 * tint, remaining count, cleared stages, stars and red point. Choosing an open camp writes
 * checkTower (1 for ally, 2 for axis) on the controller, requests enemy and own ship data, then
 * opens the home panel. The ranking button sets checkRanking to 1 before requesting the
 * clear-stage ranking, and ClimbingPlayerRankItem reads that value to pick its columns.
 */
using UnityEngine;
using System.Collections;
using Data;

public class ClimbingCheckCampPanel : BasePanel {

    public UILabel labAllySurplusCount;
    public UILabel labAllyClearStageNum;
    public UILabel labAllyGotStar;
    public UILabel labAxisSurplusCount;
    public UILabel labAxisClearStageNum;
    public UILabel labAxisGotStar;

    public GameObject allyDarkObj;
    public GameObject allyLightObj;
    public GameObject axisDarkObj;
    public GameObject axisLightObj;
	public UITexture allyTexture;
	public UITexture axisTexture;

    public GameObject allyRedPoint;
    public GameObject axisRedPoint;

    ClimbingController climbingController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController;
        }
    }

    public override IEnumerator Init()
    {
        return base.Init();
    }

    public override IEnumerator Show()
    {
        // The player title bar is hidden before the base show runs.
        PlayerTitle.GetInstance().HidePlayerTitle();

        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();

        ClimbingData allyClimbingData = climbingController.GetAllyClimbingData();
        ClimbingData axisClimbingData = climbingController.GetAxisClimbingData();

        // An open camp gets the lit object and an untinted white texture. A closed camp gets the
        // dark object and the gray tint from Config.
        if (allyClimbingData.IsOpen)
        {
            allyDarkObj.SetActive(false);
            allyLightObj.SetActive(true);
			allyTexture.color = new Color(1,1,1);
        }
        else
        {
            allyDarkObj.SetActive(true);
            allyLightObj.SetActive(false);
			allyTexture.color = Config.GetColorOfGray();
        }

        if (axisClimbingData.IsOpen)
        {
            axisDarkObj.SetActive(false);
            axisLightObj.SetActive(true);
			axisTexture.color = new Color(1,1,1);
        }
        else
        {
            axisDarkObj.SetActive(true);
            axisLightObj.SetActive(false);
			axisTexture.color = Config.GetColorOfGray();
        }

        labAllySurplusCount.text = allyClimbingData.surplusCount.ToString();
        labAllyClearStageNum.text = allyClimbingData.clearStageNum.ToString();
        labAllyGotStar.text = allyClimbingData.gotStar.ToString();

        labAxisSurplusCount.text = axisClimbingData.surplusCount.ToString();
        labAxisClearStageNum.text = axisClimbingData.clearStageNum.ToString();
        labAxisGotStar.text = axisClimbingData.gotStar.ToString();

        //红点提示
        if (allyRedPoint)
        {
            if (allyClimbingData.IsNeedRedPoint())
            {
                allyRedPoint.SetActive(true);
            }
            else
            {
                allyRedPoint.SetActive(false);
            }
        }
        if (axisRedPoint)
        {
            if (axisClimbingData.IsNeedRedPoint())
            {
                axisRedPoint.SetActive(true);
            }
            else
            {
                axisRedPoint.SetActive(false);
            }
        }
    }
	
	void Start() {
		// In examine mode, both camp backgrounds are replaced by textures loaded from Resources.
		if (AccountControl.isExamineMode) {
			allyTexture.mainTexture = Resources.Load<Texture>("ShenheTextures/beijing_jskh_g1");
			axisTexture.mainTexture = Resources.Load<Texture>("ShenheTextures/beijing_jskh_g2");
		}		
	}

	void OnEnable()
	{
		// The opening animation and its sound play only when an Animation component is attached.
		if (this.GetComponent<Animation>()) {
			this.GetComponent<Animation>().Play();
			MusicManager.instance.Play(AudioConfig.openMap,null);
		}
		Invoke("AAA",0.3f);
	}

	public void AAA()
	{
	}

    public void OnRanking()
    {
        // checkRanking must be set before the request and the panel. Rank items read it to show
        // clear-stage columns (non-zero) rather than exploit columns (0).
        climbingController.checkRanking = 1;
        climbingController.ApplyClearStageRanking();
        PanelManager.GetInstance().ShowPanel(Config.ClimbingRankPanel, false, false);
    }

    public void OnClimbingRule()
    {
        ShowRule();
    }

    public void OnCheckAlly()
    {
        // A closed camp ignores the tap without any tip. An open but ended camp shows tip 32004
        // and leaves checkTower unchanged.
        if (climbingController.GetAllyClimbingData().IsOpen)
        {
            if (climbingController.GetAllyClimbingData().IsClimbingEnd)
            {
                TipManager.GetInstance().ShowTip(32004);
                return;
            }
            // checkTower selects the tower for the following requests, so it is set before
            // ApplyClimbingEnemy and ApplySelfClimbingShip.
            climbingController.checkTower = 1;
            climbingController.ApplyClimbingEnemy();
            climbingController.ApplySelfClimbingShip();
            PanelManager.GetInstance().ShowPanel(Config.ClimbingHomePanel, false, false);
        }
    }

    public void OnCheckAxis()
    {
        if (climbingController.GetAxisClimbingData().IsOpen)
        {
            if (climbingController.GetAxisClimbingData().IsClimbingEnd)
            {
                TipManager.GetInstance().ShowTip(32004);
                return;
            }
            climbingController.checkTower = 2;
            climbingController.ApplyClimbingEnemy();
            climbingController.ApplySelfClimbingShip();
            PanelManager.GetInstance().ShowPanel(Config.ClimbingHomePanel, false, false);
        }
    }

    public void OnReturnBack()
    {
        // Back goes straight to the war center panel rather than to the previous window.
        PanelManager.GetInstance().ShowPanel(Config.WarCenterPanel, false, false);
    }

    public void ShowRule()
    {
		TipManager.GetInstance().ShowHelpTip(GameHelpType.CLIMBING);
    }
}
