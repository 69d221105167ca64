/*
 * Handles the network side of share missions. It sends the status query, the mark-as-shared
 * request and the reward claim. It parses the status reply into ShareMissionController and then
 * refreshes the current panel. The single instance is created on first access.
 */
using UnityEngine;
using System;
using Util;
using GameClientNet;
public class ShareMissionAction : IAction {

	private static ShareMissionAction _instance;
	public static ShareMissionAction GetInstance {
		get { 
			if(_instance == null) {
				
				_instance = new ShareMissionAction();
				
			}
			return _instance;
		}
	}
	private ShareMissionController sharemissioncontroller{
		get{return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShareMission) as ShareMissionController;}
	}

	public void ApplyShareMissonGo (){
        NetMsg.SendMsg((ushort)MsgID1.ApplyShareMissonGO, null, true);
	}
	// 分享任务状态查询响应
	public void OnApplyShareMissonACK(ByteBuffer curbyte )
	{
		// The reads must follow the reply layout exactly. The layout is a byte count, then two
		// UInt16 per mission (info id and count), then a byte claim status and an Int32 for
		// getDiaNums.
		byte missionnums;
		curbyte.ReadByte(out missionnums);
		sharemissioncontroller.isOpen = true;
		// The list and CurNums are reset first, so a repeated reply replaces the data instead of
		// adding to it.
		sharemissioncontroller.GetShareMissionList().Clear();
		sharemissioncontroller.CurNums = 0;
		for(int i=0;i<missionnums;i++)
		{
			ShareMissionData curdata = new ShareMissionData();

			ushort curinfoid;
			curbyte.ReadUInt16(out curinfoid);
			curdata.infoid = curinfoid;

			ushort curispress;
			curbyte.ReadUInt16(out curispress);
			curdata.eachNums = curispress;
			// CurNums counts missions with a count of at least 1; counts 0, 1 and 2 give CurNums
			// 2.
			if(curdata.eachNums>=1)
			{
				sharemissioncontroller.CurNums++;
			}

			sharemissioncontroller.GetShareMissionList().Add(curdata);
		}
		byte isgetstatue;
		curbyte.ReadByte(out isgetstatue);
		sharemissioncontroller.getStatue = isgetstatue;

		Int32 curnums;
		curbyte.ReadInt32(out curnums);
		sharemissioncontroller.getDiaNums = curnums;

		PanelManager.GetInstance().RefrushCurrentPanel();
	}
	// 分享任务标记分享请求
	public void ApplyShareCurMissionItem(byte id)
	{
		ByteBuffer curbuffer = new ByteBuffer();
		curbuffer.WriteByte(id);
        NetMsg.SendMsg((ushort)MsgID1.ApplyShareCurMission, curbuffer, true);
	}
	// 请求领取分享任务奖励
	public void GetShareMissionReward()
	{
        NetMsg.SendMsg((ushort)MsgID1.ShareRewardGetREQ, null, true);
	}

	/// <summary>
	/// Only the status reply is handled; any other message id is ignored.
	/// </summary>
	public void ProcessMessage(ushort msgid, ByteBuffer readbytes)
	{
		switch(msgid){
		case (ushort)MsgID1.ApplyShareMissionACK:
			OnApplyShareMissonACK(readbytes);
			break;
		}

	}
}
