/*
 * Panel whose Init coroutine initializes the first-purchase item group and ends at once; Refresh
 * forwards to that group.
 */
using UnityEngine;
using System.Collections;

public class PurchaseFristPanel : BasePanel
{

    public PurchaseFristItemGroup purchaseFristItemGroup;

	// Use this for initialization
	public override IEnumerator Init () 
    {
        purchaseFristItemGroup.Init();
        yield break;
	}

    public override void Refresh()
    {
        purchaseFristItemGroup.Refresh();
    }
}
