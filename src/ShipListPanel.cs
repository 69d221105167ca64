/*
 * Panel holding the list of unplaced warships. It loads the group's prefab on Init and rebuilds
 * the group's items on each Refresh, before the base panel's own handling.
 */
using UnityEngine;
using System.Collections;

public class ShipListPanel : BasePanel {

	public ArenaShipItemGroup arenaShipItemGroup;


	public override IEnumerator  Init ()
	{
		arenaShipItemGroup.Init();

		yield return GameManager.GetInstance().StartCoroutine(base.Init());
	}

	public override IEnumerator  Show ()
	{
		PlayerTitle.GetInstance ().HidePlayerTitle ();
		return base.Show ();
	}

	public override void Refresh ()
	{
		arenaShipItemGroup.Refresh ();

		base.Refresh ();
	}
}
