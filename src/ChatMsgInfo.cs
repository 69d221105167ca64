/*
 * Holds one chat message's sender, other player, text, attached items and channel style, with a
 * field-by-field copy constructor.
 */
using UnityEngine;

public class ChatMsgInfo
{
	public int playid = 10021;
	public byte playTeam = 1;
	public string playername = "player";
	public int Other_PlayerID = 0;
	public string Other_Player_Name = string.Empty;
	public string chatstr = "channel";
	public System.Collections.ArrayList ItemList = new System.Collections.ArrayList();
	public ChatPool.e_ChannelStyle style;
	public bool toMe = true;
	public int TemplateId = 0;
    public byte iconId = 0;
	
	public ChatMsgInfo()
	{
	}
	
	public ChatMsgInfo(ChatMsgInfo info)
	{
		this.playid = info.playid;
		this.playTeam = info.playTeam;
		this.playername = info.playername;

		this.Other_PlayerID = info.Other_PlayerID;
		this.Other_Player_Name = info.Other_Player_Name;

		this.chatstr = info.chatstr;
		// Only the reference is copied, so the copy and the original share one ArrayList and edits
		// through either show in both.
		this.ItemList = info.ItemList;
		this.style = info.style;
		this.toMe = info.toMe;
	    this.TemplateId = info.TemplateId;
        this.iconId = info.iconId;
	}
}
