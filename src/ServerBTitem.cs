/*
 * A button for one server group. It shows the group's name and turns on uibg when the group's
 * isGroup flag is set. SetSelect toggles the highlight, and Select tells ServersPanel to switch to
 * this group. The static curServerGroupName is overwritten by every item that is set, so it holds
 * the name of the last one filled.
 */
using UnityEngine;

public class ServerBTitem : MonoBehaviour {
	public UILabel serverName;
	public static string curServerGroupName;
	private ServerGroup group;

	public GameObject selectObjBG;
    public GameObject uibg;
	
	private int id;
	private ServerGroup curgroup;
	
	public void SetItemValue(object item) {
		group = (ServerGroup)item;
		curgroup = group;
		id = group.index;
		if(group != null) {
			serverName.text = group.GetName();
			curServerGroupName = serverName.text;
			Debug.Log(curServerGroupName);
		}

        if (group.isGroup)
        {
            uibg.SetActive(true);
        }
        else
        {
            uibg.SetActive(false);
        }
	}
	
	public ServerGroup GetItemValue() {
		return group;
	}

	public void SetSelect(bool b){
		if(b){
			NGUITools.SetActive(selectObjBG,true);
		}
		else{
			NGUITools.SetActive(selectObjBG,false);
		}
	}
	
	public void Select() {
		ServersPanel serversPanel = (ServersPanel)PanelManager.GetInstance().GetPanel(Config.ServersPanel);

		serversPanel.SetCurGroup(group.index,group);
	}
}
