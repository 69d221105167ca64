/*
 * Singleton that handles VIP network traffic: it sends messages 3201, 3203 and 3205 and parses
 * incoming messages 3202, 3204 and 3206 passed to ProcessMessage. Level and experience messages
 * update the player and the ship-house waiting count directly. Gift list and purchase messages are
 * decoded here and handed to the player's VipController, which keeps the data and refreshes the
 * panel.
 */
using System.Collections.Generic;
using GameClientNet;

public class VipAction : IAction 
{
	#region instance 
	static VipAction vipAction = null;
	/// <summary>
	/// Creates the shared instance on the first call and returns that same one afterwards.
	/// </summary>
	public static VipAction GetInstance ()
	{
		if (vipAction == null)
		{
			vipAction = new VipAction ();
		}
		
		return vipAction;
	}
	#endregion

    #region base
    public void ProcessMessage(ushort msgId, Util.ByteBuffer readBytes)
    {
        // Any other message id is ignored.
        switch (msgId)
        {
            case 3202: GetExp(readBytes); break;
            case 3204: OnApplyVipGiftData(readBytes); break;
            case 3206: OnApplyBuyVipGift(readBytes); break;
        }
    }
	#endregion
    #region apply
    public void Applay()
    {
        NetMsg.SendMsg(3201, null, true);
    }
    /// <summary>
    /// Reads a byte VIP level, then an Int32 experience. The waiting count is taken from VipPool's
    /// entry for the new level.
    /// </summary>
    public void GetExp(Util.ByteBuffer readBytes)
    {
        byte vipLv;
        readBytes.ReadByte(out vipLv);
        int vipExp;
        readBytes.ReadInt32(out vipExp);
        GameManager.GetInstance().GetPlayer().vipLevel = vipLv;
        GameManager.GetInstance().GetPlayer().vipExp = vipExp;
        ((ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse)).WaitingCount = VipPool.GetVipInfoBytLevel(vipLv).addUplevelUnitTimeWaitqueue;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion
    #region apply data
    public void ApplyVipGiftData()
    {
        NetMsg.SendMsg(3203, null, true);
    }
    public void OnApplyVipGiftData(Util.ByteBuffer readBytes)
    {
        List<VipData> vipDataList = new List<VipData>();
        byte length = 0;
        readBytes.ReadByte(out length);
        // Wire order per entry: level byte, reward count byte, then for each reward a UInt16 id,
        // an Int32 count and a byte type, then an Int32 price and a byte purchase count. Reading
        // out of this order misaligns every field after it.
        for (int i = 0; i < length; i++)
        {
            VipData vipData = new VipData();

            byte rewardLength = 0;
            byte vipLv = 0;

            readBytes.ReadByte(out vipLv);
            readBytes.ReadByte(out rewardLength);
            vipData.vipLv = vipLv;
            for (int j = 0; j < rewardLength; j++)
            {
                RewardData rewardData = new RewardData();
                readBytes.ReadUInt16(out rewardData.rewardId);
                readBytes.ReadInt32(out rewardData.rewardCount);
                readBytes.ReadByte(out rewardData.rewardType);
                vipData.AddRewardData(rewardData);
            }
            readBytes.ReadInt32(out vipData.giftPrice);
            readBytes.ReadByte(out vipData.buyTime);

            vipDataList.Add(vipData);
        }
        // The whole list replaces the controller's previous one.
        vipController.OnApplyVipGiftData(vipDataList);
    }


    public void ApplyBuyVipGift(byte vipLv)
    {
        // The body is the single VIP level byte.
        Util.ByteBuffer writeByteBuff = new Util.ByteBuffer();
        writeByteBuff.WriteByte(vipLv);
        NetMsg.SendMsg(3205, writeByteBuff, true);
    }
    public void OnApplyBuyVipGift(Util.ByteBuffer readBytes)
    {
        byte vipLv = 0;
        readBytes.ReadByte(out vipLv);
        vipController.OnApplyBuyVipGift(vipLv);
    }
    #endregion
    #region property
    /// <summary>
    /// Looked up on every access, so it follows whichever player GameManager currently holds.
    /// </summary>
    private VipController vipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.VIP) as VipController;
        }
    }
    #endregion
}
