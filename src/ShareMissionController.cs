/*
 * Holds share-mission state that ShareMissionAction writes: the mission list, the done count
 * CurNums, getStatue, getDiaNums and isOpen. getgocurpanel sends the player to the screen where a
 * given mission can be done. The other handlers it uses are fetched from the current player on
 * each access. Init stores the player and sets isEnd, which IsEnd reports.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ShareMissionController : IHandler
{
    public bool isOpen;
	private static ShareMissionController instance;
	private bool isEnd;
	private Player player;

	List<ShareMissionData> sharemissionData = new List<ShareMissionData>();
	public int CurNums;

	public int getStatue;
	public int getDiaNums;

    public static Dictionary<int, int> shareMissionId = new Dictionary<int, int>();


	void Start () {
		instance = this;

    }
	
	public HandlerType GetHanderType() {
		return HandlerType.ShareMission;
	}
	
	public void Init(Player oPlayer) {
		player = oPlayer;
		isEnd = true;
	}

	/// <summary>
	/// Coroutine that picks a destination by mission id first and only then by type id. Missions
	/// with ids 1 to 3 therefore never reach the type-21 branch, and any other combination does
	/// nothing.
	/// </summary>
	public IEnumerator getgocurpanel(ShareMissionInfo info)
	{
		if(info.id == 1)
		{
			// Waits for the map panel to finish showing before calling CheckNormal on its
			// instance.
			yield return PanelManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.GuankaMapPanel, false, false));
			GuankaMapPanel.GetInstance().CheckNormal();
		}
		else if(info.id==2)
		{
			// The arena opens only when its building state is OPENED. In that case player search
			// and own fleet are requested before the panel shows; otherwise the building's notice
			// appears as a floating tip.
			if(buildingController.GetBuilding((int)ConstructionType1.Arena).GetBuildingState() == BuildingState.OPENED)
			{
                arenaController.ApplySeachPlayer();
				arenaController.ApplySelfFleet();
				PanelManager.GetInstance().ShowPanel(Config.ArenaPanel, false, false);
			}else
			{
                string str = ConstructionPool.GetOpenInfo((int)ConstructionType1.Arena).notice;
				TipManager.GetInstance().ShowFloatTip(str);
			}
		}
		else if(info.id==3)
		{
			// Requests recruit cost, position and employed sailors, then starts the captain panel
			// coroutine on GameManager.
			schoolController.ApplyRecruitCost();
			schoolController.ApplyLeightenPosition();
 		    schoolController.ApplyEmployedSailors();
           GameManager.GetInstance().StartCoroutine(schoolController.ShowCaptainPanelActive());

		}
		else if(info.typeid == 21){//酒馆充值
			GameManager.GetInstance().StartCoroutine(activityController.ShowDrink());
		}
	}

	public List<ShareMissionData> GetShareMissionList()
	{
		return sharemissionData;
	}

	private ActivityController activityController {
		get{return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;}
	}
	
	private SchoolHandler schoolController {
		get{return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler;}
	}

	private ConstructionController buildingController {
		get{return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController;}
	}


	private ArenaController arenaController {
		get{return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController;}
	}

	public bool IsEnd() {
		return isEnd;
	}
}
