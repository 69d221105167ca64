/*
 * Connects the friend feature to the server. Request methods write their arguments into a
 * ByteBuffer and send them under a request message ID. ProcessMessage routes each reply ID to an
 * On handler, which reads fields in the exact order the server writes them. The handler then
 * updates the FriendController found on the current player and usually refreshes the open panel.
 * Several replies (delete, reward collection, agree or reject, new-friend notice) leave the local
 * lists alone and call GetFriendsInfo to fetch the whole list again. Each read starts where the
 * previous one stopped, so every field must be consumed in sequence.
 */
using UnityEngine;

public class FriendAction : IAction
{
	private static FriendAction instance;

	public static FriendAction GetInstance()
	{
		if(instance == null)
		{
			instance = new FriendAction();
		}
		return instance;
	}

	/// <summary>
	/// Resolved on every access, so it reflects whichever player is current at that moment.
	/// </summary>
	private FriendController friendController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Friend) as FriendController;
		}
	}
	
	/// <summary>
	/// Any reply ID not listed here throws, so each new reply message needs its own case.
	/// </summary>
	public void ProcessMessage(ushort msgId, Util.ByteBuffer buffer)
	{
		switch(msgId)
		{
		case (ushort)MsgID.P_C_FRIEND_LIST_R:
			OnGetFriendInfo(buffer);
			break;
		case (ushort)MsgID.P_C_FRIEND_DELETE_R:
			OnDeleteFriend(buffer);
			break;
		case (ushort)MsgID.P_C_SEARCH_FRIEND_R:
			OnSearchFriend(buffer);
			break;
		case (ushort)MsgID.P_C_FRIENDPOINT_R:

            OnApplyGive(buffer);
			break;
		// The reply to the give-all request is parsed by OnMakeFriendRefresh.
		case (ushort)MsgID.P_C_GIVE_FRIENDPOINT_ALL_R:
			OnMakeFriendRefresh(buffer);
			break;
		case (ushort)MsgID.P_C_REWARD_FRIENDPOINT_R:

            OnApplyGet(buffer);
			break;
		case (ushort)MsgID.P_C_AddFriend_Agree_R:
			OnAgreeAll(buffer);
			break;
		case (ushort)MsgID.P_C_AddFriend_Agree_Reject_All_R:
            OnRejectAll(buffer);
			break;
		case (ushort)MsgID.SMSG_PLAPPLY_LIST_DATA_R:
            OnGetApplyList(buffer);
			break;
		case (ushort)MsgID.P_C_AddFriend_Agree_Reject_R:
            OnAgreeOrReject(buffer);
			break;
		case (ushort)MsgID.P_C_AddFriend_Agree_Reject_Refresh_R:
            OnApplyAddFriendList(buffer);
			break;
		case (ushort)MsgID.P_C_FriendPoint_Exchange_Refresh_R:
			OnApplyFriendShop(buffer);
			break;
		case (ushort)MsgID.P_C_FriendPoint_Exchange_Goods_R:
			OnBuyFriendShop(buffer);
			break;
		case (ushort)MsgID.P_C_AddFriend_Agree_Reject_Refresh_R1:
            OnNewFriendOrReward(buffer);
		    break;
		default:
			throw new System.Exception("Not Find Receive Function,ID = " + msgId);
		}
       
	}

	public void GetFriendsInfo()
	{
		GameClientNet.NetMsg.SendMsg((ushort)MsgID.P_S_FRIEND_LIST,null);
	}

	/// <summary>
	/// The reply layout is a byte count, that many friend records, then GetNumMax and GetNum. The
	/// list is cleared first so it mirrors the server, and the byte count allows at most 255
	/// friends per reply.
	/// </summary>
	public void OnGetFriendInfo(Util.ByteBuffer buffer)
	{
		byte num = 0;
		buffer.ReadByte(out num);

        friendController.GetFriendsList().Clear();
        for (int i = 0; i < num; i++)
		{
			FriendForPlayer friend = new FriendForPlayer();
			buffer.ReadInt32(out friend.accountId);
			buffer.ReadStringByInt16(out friend.name);
			buffer.ReadByte(out friend.level);
			buffer.ReadByte(out friend.icon);
			buffer.ReadByte(out friend.Give);
			buffer.ReadByte(out friend.Get);
			buffer.ReadByte(out friend.Has);
			buffer.ReadInt32(out friend.Combat);
			buffer.ReadStringByInt16(out friend.GuildName);
			
			friendController.AddInFriendsList(friend);
		}
		// These two bytes follow the last record, so every record must be read before them.
		buffer.ReadByte(out friendController.GetNumMax);
		buffer.ReadByte(out friendController.GetNum);
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

    //申请添加好友
	public void MakeFriend(int rId)
	{
		Util.ByteBuffer buffer = new Util.ByteBuffer();

		buffer.WriteInt32(rId);
        // Clears the search result before the request goes out, so the searched person no longer
        // shows once an add has been requested.
        friendController.SetEmptySearchFriend();
		GameClientNet.NetMsg.SendMsg((ushort)MsgID.P_S_MAKE_FRIEND,buffer);

	}

	/// <summary>
	/// Reads a role id, account id, name, level, icon string and a result byte, and only logs them;
	/// no controller state changes.
	/// </summary>
	public void OnMakeFriend(Util.ByteBuffer buffer)
	{
		int id = 0;
		int accountId = 0;
		string aName;
		ushort level = 0;
		string icon;
		byte b;

        buffer.ReadInt32(out id);
        buffer.ReadInt32(out accountId);
        
		buffer.ReadStringByInt16(out aName);
		buffer.ReadUInt16(out level);
		buffer.ReadStringByInt16(out icon);
        buffer.ReadByte(out b);
		
		Player player = GameManager.GetInstance().GetPlayer();
		FriendController friendController = player.GetHandler(HandlerType.Friend) as FriendController;
		Debug.Log("  roleId=" + id + " account= " + accountId + " name =" + aName + " level=" + level +" icon =" + icon+ "isFinish" + b );
		{
			if(b == 1)
			{
				Debug.Log("   make friend is true");
			}
			else
			{
				Debug.Log(" Make friend is false");
			}
		}
	}
	
	public void MakeFriendRefresh(int rId)
	{
		Util.ByteBuffer buffer = new Util.ByteBuffer();
		buffer.WriteInt32(rId);
		GameClientNet.NetMsg.SendMsg((ushort)MsgID.P_C_GIVE_FRIENDPOINT_ALL,buffer);
	}

	/// <summary>
	/// The layout is one player record, a count byte, that many further records, then a result
	/// byte. The extra records are read only to reach the result byte at the end, and a result of 1
	/// refreshes the panel.
	/// </summary>
	public void OnMakeFriendRefresh(Util.ByteBuffer buffer)
	{
		int id = 0;
		int accountId = 0;
		string aName;
		ushort level = 0;
		byte icon;
		byte sum;

		
		buffer.ReadInt32(out id);
		buffer.ReadInt32(out accountId);
		buffer.ReadStringByInt16(out aName);
		buffer.ReadUInt16(out level);
		buffer.ReadByte(out icon);
		byte b;
		buffer.ReadByte(out sum);
		Player player = GameManager.GetInstance().GetPlayer();
		FriendController friendController = player.GetHandler(HandlerType.Friend) as FriendController;

        // The stranger list is emptied no matter what records the reply holds.
        friendController.RemoveStranger(id);
        friendController.ClearStrangersList();
		Debug.Log("sum =" + sum +"  roleId=" + id + " account= " + accountId + " name =" + aName + " level=" + level +" icon =" + icon);		
		for(int i = 0;i < sum; i++)
		{
			buffer.ReadInt32(out id);
			buffer.ReadInt32(out accountId);
			buffer.ReadStringByInt16(out aName);
			buffer.ReadUInt16(out level);
			buffer.ReadByte(out icon);
			Debug.Log("sum =" + sum +"  roleId=" + id + " account= " + accountId + " name =" + aName + " level=" + level +" icon =" + icon);		
		}
		buffer.ReadByte(out b);
		if(b == 1)
		{
			Debug.Log("   make friend is true");
			PanelManager.GetInstance().RefrushCurrentPanel();
			
		}
		else
		{
			Debug.Log(" Make friend is false");
		}
	}
	
	public void DeleteFriend(int id)
	{
		Util.ByteBuffer buffer = new Util.ByteBuffer();
		buffer.WriteInt32(id);
		GameClientNet.NetMsg.SendMsg((ushort)MsgID.P_S_FRIEND_DELETE, buffer);

	}
	
	public void OnDeleteFriend(Util.ByteBuffer buffer)
	{
		int id = 0;
		buffer.ReadInt32(out id);
		// Instead of removing the friend locally, this asks the server for the whole list again.
		GetFriendsInfo();
	}

	public void SearchFriend(int id)
	{
		Util.ByteBuffer buffer = new Util.ByteBuffer();
		buffer.WriteInt32(id);
		GameClientNet.NetMsg.SendMsg((ushort)MsgID.P_S_SEARCH_FRIEND,buffer);
	}

	public void OnSearchFriend(Util.ByteBuffer buffer)
	{
		int aId = 0;
		string name;
		byte level = 0;
		byte icon;
        byte can;
		int combat;
		string guild;
		buffer.ReadInt32(out aId);
		buffer.ReadStringByInt16(out name);
		buffer.ReadByte(out level);
		buffer.ReadByte(out icon);
        buffer.ReadByte(out can);
		buffer.ReadInt32(out combat);
		buffer.ReadStringByInt16(out guild);

        // Stores the single search result through SetPersonValue, which also makes it the only
        // entry of AddFriendList.
        friendController.SetPersonValue(aId, name, level, icon, combat, guild);
		PanelManager.GetInstance().RefrushCurrentPanel();
		
	}
	
	public void ApplyGive(int id)
	{
		Util.ByteBuffer buffer = new Util.ByteBuffer();
		buffer.WriteInt32(id);
		GameClientNet.NetMsg.SendMsg((ushort)MsgID.P_S_FRIENDPOINT,buffer);
	}

	public void OnApplyGive(Util.ByteBuffer buffer)
    {
        int id;
        buffer.ReadInt32(out id);
        Debug.Log("ID+++" + id);
        // Marks the friend as already given to, so CanGiveOther turns false and the dialog swaps
        // its give buttons. The id must be in the cached friend list.
        friendController.GetFriend(id).Give = 1;
        PanelManager.GetInstance().RefrushCurrentPanel();	
	}

	public void GiveAll()
	{
		GameClientNet.NetMsg.SendMsg((ushort)MsgID.P_C_GIVE_FRIENDPOINT_ALL,null);
		// In the America area the give-all is also reported to an external SDK with the player's
		// level and last experience.
		if(AccountControl.GetInstance().GetAreaType() == AreaType.America)
		{
			DraviTraGameSDK.submitExtendData("giveSta",GameManager.GetInstance().GetPlayer().level,(int)GameManager.GetInstance().GetPlayer().LastExp,1,0,0,0,0);
		}
	}

    public void ApplyGet(int id)
    {
        Util.ByteBuffer buffer = new Util.ByteBuffer();
        buffer.WriteInt32(id);
        GameClientNet.NetMsg.SendMsg((ushort)MsgID.P_S_REWARD_FRIENDPOINT, buffer);
    }

	public void OnApplyGet(Util.ByteBuffer buffer)
	{
		int id;
		buffer.ReadInt32(out id);
		// After collecting from one friend, the full list is requested again so the Get and Has
		// flags come from the server.
		GetFriendsInfo();
	}

	public void GetAll()
	{
		GameClientNet.NetMsg.SendMsg((ushort)MsgID.P_C_REWARD_FRIENDPOINT_ALL,null);
	}

	
	public void AgreeAll()
	{
		GameClientNet.NetMsg.SendMsg((ushort)MsgID.P_S_AGREE_AND_ADDFRIEND,null);
	}

	public void OnAgreeAll(Util.ByteBuffer buffer)
	{
		byte a;
		buffer.ReadByte(out a);
		// The reply byte is read, but all applicants are moved into the friend list whatever its
		// value.
		friendController.AgreeAll();
	}

	public void RejectAll()
	{
		GameClientNet.NetMsg.SendMsg((ushort)MsgID.P_C_AddFriend_Agree_Reject_All,null);
	}

	public void OnRejectAll(Util.ByteBuffer buffer)
	{
		byte b;
		buffer.ReadByte(out b);
		friendController.RejectAll();
	}
	
	public void GetApplyList()
	{
        GameClientNet.NetMsg.SendMsg((ushort)(MsgID.SMSG_PLAPPLY_LIST), null);
	}

	public void OnGetApplyList(Util.ByteBuffer buffer)
	{
        // The applicant count is a ushort here, unlike the byte count of the friend list. Each
        // applicant carries an Applycode string that AgreeOrReject sends back later.
        ushort sum = 0;
        buffer.ReadUInt16(out sum);
        friendController.GetApplyList().Clear();
        for (int i = 0; i < sum; i++)
		{
			FriendForPlayer friend = new FriendForPlayer();
			buffer.ReadStringByInt16(out friend.Applycode);
			buffer.ReadStringByInt16(out friend.name);
			buffer.ReadByte(out friend.level);
			buffer.ReadByte(out friend.icon);
			buffer.ReadInt32(out friend.Combat);
			buffer.ReadStringByInt16(out friend.GuildName);
			friendController.AddInApplyList(friend);
		}
		PanelManager.GetInstance().RefrushCurrentPanel();

	}

	/// <summary>
	/// AoR is the choice byte sent to the server. The applicant leaves the local list at once. For
	/// AoR 0 the loading indicator is closed and the panel refreshed here; other values wait for
	/// OnAgreeOrReject to fetch the friend list again.
	/// </summary>
	public void AgreeOrReject(FriendForPlayer friend, byte AoR)
	{
		Util.ByteBuffer buffer = new Util.ByteBuffer();
		buffer.WriteStringByInt16(friend.Applycode);
		buffer.WriteByte(AoR);
		GameClientNet.NetMsg.SendMsg((ushort)MsgID.P_S_AddFriend_Agree_Reject,buffer);
		friendController.GetApplyList().Remove(friend);
		if(AoR == 0)
		{
			LoadingControl.GetInstance().EndLoading(LoadingType.Other);
			PanelManager.GetInstance().RefrushCurrentPanel();
		}
	}


	public void OnAgreeOrReject(Util.ByteBuffer buffer)
	{
		int i;
		buffer.ReadInt32(out i);
		GetFriendsInfo();
		PanelManager.GetInstance().RefrushCurrentPanel();

	}

    public void OnNewFriendOrReward(Util.ByteBuffer buffer)
    {
        // These two counters drive FriendController.IsNew, which is true while either is above
        // zero.
        buffer.ReadByte(out friendController.newFriendCount);
        buffer.ReadByte(out friendController.newFriendGive);
        GetFriendsInfo();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }



	public void ApplyAddFriendList()
	{
		GameClientNet.NetMsg.SendMsg((ushort)MsgID.P_C_AddFriend_Agree_Reject_Refresh,null);
	}

	public void OnApplyAddFriendList(Util.ByteBuffer buffer)
	{
        // The list is cleared before reading, so a zero count leaves it empty.
        friendController.AddFriendList.Clear();
		byte i;
		buffer.ReadByte(out i);
		for(int m = 0;m < i;m++)
		{
			FriendForPlayer friend = new FriendForPlayer();
			buffer.ReadInt32(out friend.accountId);
			buffer.ReadStringByInt16(out friend.name);
			buffer.ReadByte(out friend.level);
			buffer.ReadByte(out friend.icon);
			buffer.ReadInt32(out friend.Combat);
			buffer.ReadStringByInt16(out friend.GuildName);
			
			friendController.AddFriendList.Add(friend);
		}
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	public void ApplyFriendShop()
	{
		GameClientNet.NetMsg.SendMsg((ushort)MsgID.P_C_FriendPoint_Exchange_Refresh,null);
	}
	
	public void OnApplyFriendShop(Util.ByteBuffer buffer)
	{
		friendController.friendGoodsList.Clear();
		byte i;
		buffer.ReadByte(out i);
		for(int m = 0;m < i;m++)
		{
			FriendGoods goods = new FriendGoods();

			// Each goods record is a type byte, a short id, an int count and an int price, read in
			// that order.
			buffer.ReadByte(out goods.type);
			buffer.ReadInt16(out goods.id);
			buffer.ReadInt32(out goods.count);
			buffer.ReadInt32(out goods.price);
			
			friendController.friendGoodsList.Add(goods);
		}
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	public void BuyFriendShop(short id)
	{
		Util.ByteBuffer buffer = new Util.ByteBuffer();
		buffer.WriteInt16(id);
		GameClientNet.NetMsg.SendMsg((ushort)MsgID.P_C_FriendPoint_Exchange_Goods,buffer);
	}

	public void OnBuyFriendShop(Util.ByteBuffer buffer)
	{
		short id;
		buffer.ReadInt16(out id);

		// The bought goods are looked up in the cached shop list by id, and an id not in that list
		// leaves buyFriendGoods null. BuySucces stays true until other code resets it.
		friendController.buyFriendGoods = friendController.GetFriendGoods(id);
        friendController.BuySucces = true;
        MusicManager.instance.Play(AudioConfig.UI_Award_BT, null);
        PanelManager.GetInstance().RefrushCurrentPanel();		
	}
}
