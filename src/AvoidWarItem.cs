/*
 * List item for one avoid-war option. SetItemValue stores the AvoidWarData and fills the hour
 * label (with a configured suffix) and the diamond-cost label. OnChecked passes the option's index
 * and this item's GameObject to whichever of the two panels is open.
 */
using UnityEngine;

public class AvoidWarItem : MonoBehaviour,IItemValue {

	public UILabel labHour;
	public UILabel labCost;
	private AvoidWarData avoidWarData;

	public void SetItemValue(object item)
	{
		avoidWarData = (AvoidWarData)item;
		Refresh();
	}
	
	public object GetItemValue()
	{
		return avoidWarData;
	}
	
	public void Refresh()
	{
		labHour.text = avoidWarData.avoidWarHour + Config.ConfigString[627];
		labCost.text = avoidWarData.costDiamond.ToString();
	}
	
	/// <summary>
	/// The two panel lookups run independently, so if both panels are open, both receive the check.
	/// </summary>
	public void OnChecked()
	{
		MilitaryRankPanel panel = PanelManager.GetInstance().GetPanel(Config.MilitaryRankPanel) as MilitaryRankPanel;
		if(panel != null)
		{
			panel.CheckAvoidIndex(avoidWarData.index,gameObject);
		}
		
		CrossNationUnionWarPanel cPanel = PanelManager.GetInstance().GetPanel(Config.CrossNationUnionWarPanel) as CrossNationUnionWarPanel;
		if(cPanel != null)
		{
			cPanel.CheckAvoidIndex(avoidWarData.index,gameObject);
		}
		
	}
}
