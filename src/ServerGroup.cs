/*
 * A bucket of servers whose display name comes from its index, or from a fixed string when it is
 * the recommended group.
 */
using UnityEngine;
using System.Collections.Generic;
public class ServerGroup {
	public int index;
	public List<ServerInfo> InfoList = new List<ServerInfo>();
	private string str;
	public bool isGroup;
	public bool isRecommend;
	/// <summary>
	/// With X standing for ConfigString[4000], index 2 gives "21X-30X". Index 0 or a negative index
	/// gives "1X-10X".
	/// </summary>
	public string GetName() {
		if(isRecommend)
		{
			str = Config.ConfigString[2683];
		}
		else if(index<=0){
			str = 1 + Config.ConfigString[4000] + "-" + 10 + Config.ConfigString[4000];
		}else{
			str = (index *10+1) + Config.ConfigString[4000] + "-" + (index+1)*10 + Config.ConfigString[4000];
		}

		return str;
	}

	//获取当前组是否有服务器有自己的角色
  	public void getGroupState()
	{
		for(int i=0;i<InfoList.Count;i++)
		{
			if(InfoList[i].isHaveRole)
			{
				this.isGroup = true;
				return;
			}
		}
		this.isGroup = false;
	}
}
