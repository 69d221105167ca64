/*
 * Lets the player pick a ship for a team slot. The grid lists every ship from the controller, and
 * the fixed set of slot items mirrors the current climbing team. A tip names the side and nation
 * for ally or axis towers, and a label shows the country by tower type.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClimbingSelfWarshipsPanel : BasePanel 
{
	public UIGrid grid;
	public UILabel labTips;
    public UILabel labCountry;
    public List<ClimbingShipItem> selfClimbingShipItemList;
    
	private GameObject itemPrefab;

	public override System.Collections.IEnumerator Init()
	{
		return base.Init();
	}
	
	public override void Refresh()
	{
        base.Refresh();

        // Grid rows are destroyed and recreated on every refresh; the prefab is loaded on first
        // use.
        DelAllItem(grid);
        
        if(itemPrefab == null)
        {
            itemPrefab = Resources.Load(Config.ComponentItemPath + Config.ClimbingShipItem) as GameObject;
        }
        
        List<AbsWarship> warshipList = climbingController.GetWarShipList();
		
		for(int i = 0; i < warshipList.Count; i++)
		{
			GameObject obj = NGUITools.AddChild(grid.gameObject, itemPrefab);
			obj.GetComponent<ClimbingShipItem>().SetItemValue(warshipList[i]);
		}
		
        string str = Config.ConfigString[622];
        
        // Template 622 has {FORCE} and {NATION} filled per side; if the data is neither ally nor
        // axis, the tip keeps its previous text.
        if (climbingController.GetCurrentClimbingData().IsAlly)
        {
			string str1 = str.Replace ("{FORCE}", Config.ConfigString [620]);
			labTips.text = str1.Replace("{NATION}", Config.ConfigString[624]);
        }
        else if (climbingController.GetCurrentClimbingData().IsAxis)
        {
			string str2 = str.Replace ("{FORCE}", Config.ConfigString [621]);
			labTips.text = str2.Replace("{NATION}", Config.ConfigString[623]);
        }

        ClimbingData data = climbingController.GetCurrentClimbingData();
		// Tower type 1 picks string 816; any other type falls to 817.
		if(data.climbingTowerType == 1)
		{
            labCountry.text = Config.ConfigString[816];
		}
		else
		{
			labCountry.text = Config.ConfigString[817];
		}

        List<AbsWarship> items = climbingController.GetSelfClimbingShipList();

        // The slot count comes from the serialized list, not the team size. Slots past the team
        // list are cleared with null, and only slots within it get their index set here. A null
        // entry inside the team still gets its index, so it acts as an empty slot that drag and
        // drop can target.
        for (int i = 0; i < selfClimbingShipItemList.Count; i++) 
		{
            if (i < items.Count)
            {
                selfClimbingShipItemList[i].SetIndex(i);
                selfClimbingShipItemList[i].SetItemValue(items[i]);
            }
            else
            {
                selfClimbingShipItemList[i].SetItemValue(null);
            }
            
		}

		grid.Reposition ();
	}

    public void OnReturnBack()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }

    private ClimbingController climbingController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController;
        }
    }
}
