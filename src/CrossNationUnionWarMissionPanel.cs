/*
 * Lists the controller's missionList through a pool of CrossNationUnionWarMissionItem cells, each
 * filled through SetItemValue. When a claim succeeds, the controller removes that mission and
 * refreshes the current panel, so the claimed row drops out of the list.
 */
using Data;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;

public class CrossNationUnionWarMissionPanel: BasePanel {
	
	public UIGrid grid;

	private UIItemListPool itemListPool = new UIItemListPool ();

	public override IEnumerator Init () {
		itemListPool.Init (Config.CrossNationUnionWarMissionItem, 1, grid.gameObject);
		return base.Init ();
	}

	public override IEnumerator Show () {
       PlayerTitle.GetInstance().HidePlayerTitle();
		return base.Show ();
	}

	public override void Refresh () {
		base.Refresh ();
        List<CrossNationUnionWarMission> tmpMissionList = crossNationUnionWarController.missionList;
		itemListPool.Refresh (tmpMissionList, "SetItemValue", string.Empty);
	}

    private CrossNationUnionWarController crossNationUnionWarController {
		get{ return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossNationUnionWar) as CrossNationUnionWarController; }
	}
}
