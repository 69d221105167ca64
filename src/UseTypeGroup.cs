/*
 * Displays one shell-loadout group. SetItem reads the group's entry from AdvancedShellController
 * and sets the label text and frame colour from the shell ID. ShowSetPanel opens the set view of
 * the advanced shell panel for that group.
 */
using UnityEngine;

public class UseTypeGroup : MonoBehaviour {

	private int groupID;

	public UILabel selectShellName;
	public UISprite kuang;
	

	public void SetItem(int id)
	{
		// Stored so that ShowSetPanel can pass it on later.
		groupID = id;
		// When the frame sprite is not assigned, nothing is updated, not even the label.
		if(kuang!=null)
		{
			// ID 0 shows a config text and hides the frame. IDs 1 to 4 and any other ID each get
			// their own label colour tag and frame colour, and the label shows the shell name and
			// the owned count.
			switch(advancedShellController.groupInfoList[id].ShellId)
			{
			case 0:
				selectShellName.text = Config.ConfigString[7140];
				kuang.gameObject.SetActive(false);
				break;
				
			case 1:
				selectShellName.text ="[00ff00]"+ AdvancedShellPool.getInfo(advancedShellController.groupInfoList[id].ShellId).name+" ("+ advancedShellController.groupInfoList[id].haveCount+Config.ConfigString[7150]+")";
				kuang.color = new Color32((byte)0,(byte)255, (byte)0, (byte)255);
				kuang.gameObject.SetActive(true);
				break;
				
			case 2:
				selectShellName.text ="[00baff]"+ AdvancedShellPool.getInfo(advancedShellController.groupInfoList[id].ShellId).name+" ("+ advancedShellController.groupInfoList[id].haveCount+Config.ConfigString[7150]+")";
				kuang.color = new Color32((byte)0,(byte)210, (byte)255, (byte)255);
				kuang.gameObject.SetActive(true);
				break;
				
			case 3:
				selectShellName.text ="[ea00ff]"+ AdvancedShellPool.getInfo(advancedShellController.groupInfoList[id].ShellId).name+" ("+ advancedShellController.groupInfoList[id].haveCount+Config.ConfigString[7150]+")";
				kuang.color = new Color32((byte)222,(byte)0, (byte)255, (byte)255);
				kuang.gameObject.SetActive(true);
				break;
				
			case 4:
				selectShellName.text ="[ff8400]"+ AdvancedShellPool.getInfo(advancedShellController.groupInfoList[id].ShellId).name+" ("+ advancedShellController.groupInfoList[id].haveCount+Config.ConfigString[7150]+")";
				kuang.color = new Color32((byte)255,(byte)132, (byte)0, (byte)255);
				kuang.gameObject.SetActive(true);
				break;
				
			default:
				selectShellName.text ="[ffff00]"+ AdvancedShellPool.getInfo(advancedShellController.groupInfoList[id].ShellId).name+" ("+ advancedShellController.groupInfoList[id].haveCount+Config.ConfigString[7150]+")";
				kuang.color = new Color32((byte)255,(byte)255, (byte)0, (byte)255);
				kuang.gameObject.SetActive(true);
				break;
			}
		}
		
	}

	public void ShowSetPanel()
	{
		// The group ID is stored as selectFightID before the panel's set view opens.
		advancedShellController.selectFightID = groupID;
		AdvancedShellPanel  shellPanel = (AdvancedShellPanel )PanelManager.GetInstance().GetPanel(Config.AdvancedShellPanel);
		shellPanel.ShowSetPanel();
	}

	AdvancedShellController advancedShellController
	{
		get
		{
			return (AdvancedShellController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AdvancedShell);
		}
	}
}

public class UseTypeGroupInfo {
	
	public int FightId;//装配类型
	public int ShellId;//装配的飞机ID
	public int haveCount;
}
