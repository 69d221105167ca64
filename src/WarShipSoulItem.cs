using UnityEngine;

/// <summary>
/// Grid cell for one ship soul. SetItem shows its name and icon, marks it when it is the reform
/// panel's current selection, and shows a tint and lock marker when the slot is not open. Select
/// makes this soul the selection and refreshes the current panel.
/// </summary>
public class WarShipSoulItem : MonoBehaviour 
{
	public UILabel nameLabel;
	public UIIcon icon;
	public GameObject selectObj;
	public GameObject LockObj;

	WarShipSoulData warShipSoulData;

	public void SetItem(WarShipSoulData data)
	{
		warShipSoulData = data;
		// When data or its table row is missing, nothing is updated and the cell keeps its
		// previous look.
		if(warShipSoulData != null && warShipSoulData.warShipSoulInfo != null)
		{
			if(nameLabel != null)
			{
				nameLabel.text = warShipSoulData.warShipSoulInfo.name;
			}
			if(icon != null)
			{
				icon.SetIcon(warShipSoulData.warShipSoulInfo);
			}
			selectObj.SetActive(false);
			// Compared by reference with the panel's current WarShipSoulData.
			if(warshipReformPanel != null && warshipReformPanel.warShipSoulPanel.GetCurWarShipSoulData() != null && warshipReformPanel.warShipSoulPanel.GetCurWarShipSoulData() == warShipSoulData)
			{
				selectObj.SetActive(true);
			}

			if(!warShipSoulData.IsOpen())
			{
				icon.icon.color = new Color(0,1,1);
				LockObj.SetActive(true);
			}
			else
			{
				icon.icon.color = new Color(1,1,1);
				LockObj.SetActive(false);
			}
		}
	}

	public void Select()
	{
		if(warshipReformPanel != null )
		{
			warshipReformPanel.warShipSoulPanel.SetCurWarShipSoulData(warShipSoulData);
			PanelManager.GetInstance().RefrushCurrentPanel();
		}
	}

	private WarshipReformPanel warshipReformPanel
	{
		get
	    {
			return PanelManager.GetInstance().GetPanel(Config.WarshipReformPanel) as WarshipReformPanel;
		}
	}
	
}
