/*
 * Handles the network side of the medal feature. Apply* methods serialize requests into a
 * ByteBuffer and send them through NetMsg. ProcessMessage routes each reply id to the matching On*
 * handler, which parses the payload and hands the resulting lists or values to the player's
 * MedalController. A successful buy reply also triggers a fresh full data request, so the
 * controller's lists are rebuilt from the server afterwards. The class keeps no medal state of its
 * own and reaches the controller through the current player each time.
 */
using UnityEngine;
using System.Collections.Generic;
using GameClientNet;

/// <summary>
/// 勋章模块 
/// </summary>
public class MedalAction : IAction
{
    /// <summary>
    /// Lazily created shared instance returned by GetInstance; both the controller and the network
    /// layer go through it.
    /// </summary>
    private static MedalAction instance;

    public MedalAction() { }

    public static MedalAction GetInstance()
    {
        if (instance == null)
        {
            instance = new MedalAction();
        }
        return instance;
    }

    public void ProcessMessage(ushort msgId, Util.ByteBuffer readBytes)
    {
        // Only the four reply ids are handled; any other id falls through the switch and is
        // ignored.
        switch(msgId)
        {
            case (ushort)NetMsg.MSG6502_HONOR_INFO:
                OnApplyMedalData(readBytes);
                break;
            case (ushort)NetMsg.MSG6504_SAVE_WEARING_HONOR:
                OnApplySaveWearingMedal(readBytes);
                break;
            case (ushort)NetMsg.MSG6506_BUY_HONOR:
                OnApplyBuyMedal(readBytes);
                break;
            case (ushort)NetMsg.MSG6508_UPGRADE_HONOR:
                OnApplyUpgradeMedal(readBytes);
                break;
        }
    }

    /// <summary>
    /// 请求勋章值数据
    /// </summary>
    public void ApplyMedalData()
    {
        // The full-data request has no body, so null is passed as the payload.
        NetMsg.SendMsg((ushort)NetMsg.MSG6501_HONOR_INFO, null, true);
    }

    /// <summary>
    /// 请求勋章值数据返回
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyMedalData(Util.ByteBuffer readBytes,Player player = null)
    {
        // The reply is read in a fixed order that must match the server: a byte slot count, then
        // per slot a byte openSign and a ushort wearingMedalId, then a byte medal count, then per
        // medal a ushort id and a byte level, then a byte rank and an int32 value.
        byte tmpLen1;
        readBytes.ReadByte(out tmpLen1);
        List<MedalLimitData> medalLimitDataList = new List<MedalLimitData>();
        for (int i = 0; i < tmpLen1; i++)
        {
            MedalLimitData medalLimitData = new MedalLimitData();
            // Slots are numbered from 1 by position, so the first slot read (i = 0) gets index 1.
            medalLimitData.index = (byte)(i + 1);
            readBytes.ReadByte(out medalLimitData.openSign);
            readBytes.ReadUInt16(out medalLimitData.wearingMedalId);
            medalLimitDataList.Add(medalLimitData);
        }
        byte tmpLen2;
        readBytes.ReadByte(out tmpLen2);
        List<Medals> medalsList = new List<Medals>();
        for (int i = 0; i < tmpLen2; i++)
        {
            Medals medlas = new Medals();
            readBytes.ReadUInt16(out medlas.id);
            readBytes.ReadByte(out medlas.level);
            medalsList.Add(medlas);
        }
        byte newMilitaryRank;
        readBytes.ReadByte(out newMilitaryRank);
        int selfJungong;
        readBytes.ReadInt32(out selfJungong);
        // With no player given, the reply belongs to the local player: rank, jungong and the
        // loaded military-rank data are updated before the medal lists. With a player given, only
        // that player's medal handler is fed, and the rank and jungong values are read but not
        // applied.
        if (player==null)
        {
        GameManager.GetInstance().GetPlayer().playerMilitaryRank = newMilitaryRank;
        GameManager.GetInstance().GetPlayer().jungong = selfJungong;
        MilitaryRankController controller = (MilitaryRankController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MILITARY_RANK);
        if (controller.militaryRankData != null)
        {
            controller.militaryRankData.selfExploit = selfJungong;
        }
        medalController.OnApplyMedalData(medalLimitDataList, medalsList);
        }
        else
        {
            MedalController tempController = player.GetHandler(HandlerType.Medal) as MedalController;
            tempController.OnApplyMedalData(medalLimitDataList, medalsList);
        }
    }

    /// <summary>
    /// 请求保存佩戴的勋章
    /// </summary>
    /// <param name="list"></param>
    public void ApplySaveWearingMedal(List<MedalLimitData> list)
    {
        Util.ByteBuffer value = new Util.ByteBuffer();
        // The slot count goes out as a single byte, so the list is expected to hold at most 255
        // slots; only the worn ids are sent, in list order, and the server infers the slot from
        // that order.
        value.WriteByte((byte)list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            value.WriteUInt16(list[i].wearingMedalId);
        }
        NetMsg.SendMsg((ushort)NetMsg.MSG6503_SAVE_WEARING_HONOR, value, true);
    }

    /// <summary>
    /// 请求保存佩戴的勋章返回
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplySaveWearingMedal(Util.ByteBuffer readBytes)
    {
        // Uses the same per-slot layout as the first block of the full-data reply.
        byte tmpLen1;
        readBytes.ReadByte(out tmpLen1);
        List<MedalLimitData> medalLimitDataList = new List<MedalLimitData>();
        for (int i = 0; i < tmpLen1; i++)
        {
            MedalLimitData medalLimitData = new MedalLimitData();
            medalLimitData.index = (byte)(i + 1);
            readBytes.ReadByte(out medalLimitData.openSign);
            readBytes.ReadUInt16(out medalLimitData.wearingMedalId);
            medalLimitDataList.Add(medalLimitData);
        }
        medalController.OnApplySaveWearingMedal(medalLimitDataList);
    }

    /// <summary>
    /// 请求点亮勋章
    /// </summary>
    /// <param name="medalId"></param>
    public void ApplyBuyMedal(ushort medalId, bool isUseDiamond)
    {
        Util.ByteBuffer value = new Util.ByteBuffer();
        // The payload is a flag byte (1 when diamonds are to be used, otherwise 0) followed by the
        // ushort medal id; the upgrade request below uses the same layout.
        value.WriteByte((byte)(isUseDiamond ? 1 : 0));
        value.WriteUInt16(medalId);
        NetMsg.SendMsg((ushort)NetMsg.MSG6505_BUY_HONOR, value, true);
    }

    /// <summary>
    /// 请求点亮勋章返回
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyBuyMedal(Util.ByteBuffer readBytes)
    {
        ushort medalId;
        readBytes.ReadUInt16(out medalId);
        medalController.OnApplyBuyMedal(medalId);
        // After the controller has recorded the newly lit medal, the full data is requested again
        // so levels, slots and rank are refreshed from the server.
        ApplyMedalData();
    }

    /// <summary>
    /// 请求升级勋章
    /// </summary>
    /// <param name="medalId"></param>
    public void ApplyUpgradeMedal(ushort medalId, bool isUseDiamond)
    {
        Util.ByteBuffer value = new Util.ByteBuffer();
        value.WriteByte((byte)(isUseDiamond ? 1 : 0));
        value.WriteUInt16(medalId);
        NetMsg.SendMsg((ushort)NetMsg.MSG6507_UPGRADE_HONOR, value, true);
    }

    /// <summary>
    /// 请求升级勋章返回
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyUpgradeMedal(Util.ByteBuffer readBytes)
    {
        ushort medalId;
        readBytes.ReadUInt16(out medalId);
        byte level;
        readBytes.ReadByte(out level);
        medalController.OnApplyUpgradeMedal(medalId, level);
    }


    //==============================================================================

    MedalController medalController
    {
        // Resolved on every access from the current player rather than cached, so it always
        // targets whichever player GameManager returns at that moment.
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Medal) as MedalController; }
    }
}
