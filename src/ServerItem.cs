/*
 * Renders one server row in the list. It shows the server name and a colored status, and lights
 * secletroesbg when the player has a role on that server. spriteBG is lit for the server currently
 * selected in AccountControl. Servers that are not open are hidden unless the account has a
 * nonzero isGM. OnSelectServer stores the choice in PlayerPrefs and in AccountControl, then opens
 * the start panel.
 */
using UnityEngine;

public class ServerItem : MonoBehaviour,IItemValue {
	/// <summary>
	/// NGUI color tags placed in front of the status text.
	/// </summary>
	private const string COLOR_NEW = "[00FF00]";
	private const string COLOR_SMOOTH = "[21d80b]";
	private const string COLOR_BUSY = "[FFFF00]";
	private const string COLOR_HOT = "[FF0000]";

	private const string COLOR_WeiHu = "[FF0000]";

	public UILabel serverName;
	public UILabel serverState;

	public GameObject spriteBG;

	private ServerInfo serverInfo;

	public GameObject secletroesbg;
	private ServerInfo curServerInfo;

	public void SetItemValue (object item){

		serverInfo = (ServerInfo)item;
		curServerInfo = (ServerInfo)item;
		if(curServerInfo.isHaveRole)
		{
			secletroesbg.SetActive(true);
		}
		else
		{
			secletroesbg.SetActive(false);
		}

		if(serverInfo!=null)
		{
			// An unopened server stays visible only when an account is loaded and its isGM is
			// nonzero.
			if(serverInfo.Status2==ServerState.NoOpen)
			{
				if(AccountControl.instance.GetAccount()!=null&&AccountControl.instance.GetAccount().isGM!=0)
				{
					NGUITools.SetActive(base.gameObject,true);
				}
				else
				{
					NGUITools.SetActive(base.gameObject,false);
				}
			}
			else
			{
				NGUITools.SetActive(base.gameObject,true);
			}
		}
		else
		{
			NGUITools.SetActive(base.gameObject,false);
		}

		if(AccountControl.GetInstance().currentServerId == serverInfo.Logicid){
			NGUITools.SetActive(spriteBG,true);
		}
		else{
			NGUITools.SetActive(spriteBG,false);
		}

		Refresh();
	}

	public object GetItemValue() {
		return serverInfo;
	}

	private void Refresh(){
		if(serverInfo != null){
			// "[b]" is NGUI's bold markup.
			serverName.text = "[b]"+serverInfo.Logicname;
			serverState.text = GetServerState(serverInfo.Status2);
		}
		else{
			
		}
	}

	/// <summary>
	/// WeiHu and NoOpen both reuse the red COLOR_HOT tag. An unknown state returns null, which
	/// leaves the label empty.
	/// </summary>
	public static string GetServerState(ServerState status){
		switch(status){
		case ServerState.Xin:
			return COLOR_NEW + Config.ConfigString[96];
		case ServerState.LiuChang:
			return COLOR_SMOOTH + Config.ConfigString[97];
		case ServerState.YongJi:
			return COLOR_BUSY + Config.ConfigString[98];
		case ServerState.BaoMan:
			return COLOR_HOT + Config.ConfigString[99];
		case ServerState.WeiHu:
			return COLOR_HOT + Config.ConfigString[2501];
		case ServerState.NoOpen:
			return COLOR_HOT + Config.ConfigString[2536];
        default:
            return null;
		}
	}

	public void OnSelectServer(){
		MusicManager.instance.Play(AudioConfig.UI_Return_BT, null);
		{
            // Both loops run only for i = 0, so only the key "LastLogin0" is touched. The stored
            // id is added unless it equals the chosen one, and the chosen id is then inserted at
            // the front. As a result curList[0], the value written back, is always the chosen
            // server; e.g. stored 12 and chosen 7 give [7, 12], and 7 is saved.
            System.Collections.Generic.List<ServerInfo> aServerList = AccountControl.GetInstance().serList;
            System.Collections.Generic.List<int> curList=new System.Collections.Generic.List<int>();
            for(int i=0;i<1;i++)
            {
				int tmpid = PlayerPrefs.GetInt("LastLogin"+i,0);

                if(tmpid == serverInfo.Logicid)
                {
					continue;
                }
				
				curList.Add(tmpid);
            }
            curList.Insert(0,serverInfo.Logicid);//curList里面添加当前的记录

            for(int i=0;i<1;i++)
            {
                
                PlayerPrefs.SetInt("LastLogin"+i,curList[i]);
            }
		}

		AccountControl.GetInstance().currentServerId = serverInfo.Logicid;
		Debug.Log("serverInfo.Logicid++"+serverInfo.Logicid);
		PanelManager.GetInstance().ShowPanel(Config.StartPanel, false, false);
		
	}
}
