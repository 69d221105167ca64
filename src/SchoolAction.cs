/*
 * Encodes client requests and decodes server replies for captain recruiting and sailor hiring,
 * passing decoded data to the school handler. ProcessMessage routes six reply ids to their readers
 * and drops any other id. Each reader consumes fields in a fixed order that must match the sender.
 * Apply methods send a message with a payload built in a ByteBuffer, or none. The instance is
 * created on first GetInstance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SchoolAction : IAction
{
    private static SchoolAction instance = null;

    public static SchoolAction GetInstance()
    {
        if (instance == null)
        {
            instance = new SchoolAction();
        }
        return instance;
    }

    public void ProcessMessage(ushort msgId, Util.ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case (ushort)MsgID.SMsgNewCaptainOList:
                OnRefreshCapListDaily(readBytes);
                break;
            case (ushort)MsgID.SMsgShowStaffList:
                OnApplyEmployedSailors(readBytes);
                break;
            case (ushort)MsgID.SMsgHireStaffRe:
                OnApplyHiringSailor(readBytes);
                break;
            case (ushort)MsgID.SMsgCaptainRecruitInfo:
                OnApplyRecruitCost(readBytes);
                break;
            case (ushort)MsgID.SMsgCaptainClassPos:
                OnApplyLeightenPosition(readBytes);
                break;

            case (ushort)MsgID.SMsgSpecialGetCaptainRe:
                OnApplySpecialRecruit(readBytes);
                break;
            // Unknown ids return without reading the buffer.
            default:
                break;
        }
    }

    private OfficerHandler captainController
    {
        get
        {
            return ((OfficerHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer));
        }
    }

    private SchoolHandler schoolController
    {
        get
        {
            return (SchoolHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School);
        }
    }
    /// <summary>
    /// Layout: int16 refresh count, byte free count, byte n, then n int16 captain ids. The list is
    /// cleared first, so each reply replaces it, and each id goes in with its position, e.g. n = 3
    /// fills slots 0, 1 and 2.
    /// </summary>
    public void OnRefreshCapListDaily(Util.ByteBuffer buffer)
    {
        Int16 refreshCount = 0;
        byte freeCount = 0;
        Int16 captainId = 0;
        buffer.ReadInt16(out refreshCount);
        buffer.ReadByte(out freeCount);

        Player player = GameManager.GetInstance().GetPlayer();
        schoolController.CaptainList().Clear();
        schoolController.refreshCount = refreshCount;
        schoolController.freeNum = freeCount;
        byte num;

        buffer.ReadByte(out num);
        for (int i = 0; i < num; i++)
        {
            buffer.ReadInt16(out captainId);
            schoolController.NewCaptainInList(captainId, i);
        }
    }

    public void ApplyEmployedSailors()
    {
        GameClientNet.NetMsg.SendMsg((ushort)MsgID.CMsgShowStaffList, null, true);
    }



    /// <summary>
    /// Layout: byte can-hire flag, uint16 next time, byte count, then count uint16 info ids; only
    /// infoId is filled in each SailorData.
    /// </summary>
    public void OnApplyEmployedSailors(Util.ByteBuffer readBytes)
    {
        byte bCanHire = 0;
        readBytes.ReadByte(out bCanHire);
        ushort nextTime;
        readBytes.ReadUInt16(out nextTime);
        byte num = 0;
        readBytes.ReadByte(out num);

        List<SailorData> sailorList = new List<SailorData>();
        for (int i = 0; i < num; ++i)
        {
            SailorData dest = new SailorData();
            readBytes.ReadUInt16(out dest.infoId);

            sailorList.Add(dest);
        }
        schoolController.OnApplyEmployedSailors(sailorList, bCanHire, nextTime);
    }

    /// <summary>
    /// 发送招募的船员
    /// </summary>
    /// <param name="sailorInfoId">船员id</param>
    public void ApplyHiringSailor(ushort sailorInfoId)
    {
        Util.ByteBuffer writebuffer = new Util.ByteBuffer();
        // The payload is only the uint16 info id.
        writebuffer.WriteUInt16(sailorInfoId);
        GameClientNet.NetMsg.SendMsg((ushort)MsgID.CMsgHireStaff, writebuffer, true);
    }



    /// <summary>
    /// 接受网络招募的船员
    /// </summary>
    public void OnApplyHiringSailor(Util.ByteBuffer readBytes)
    {
        SailorData recruitedSailor = new SailorData();
        // Reply order is an int32 instance id, then a uint16 info id.
        readBytes.ReadInt32(out recruitedSailor.id);
        readBytes.ReadUInt16(out recruitedSailor.infoId);

        schoolController.OnApplyHiringSailor(recruitedSailor);
    }

    public void ApplyRefreshEmployedSailors(bool IsHiringSailor)
    {
        // The flag travels as one byte, 1 for true and 0 for false.
        byte bHireSailor = 0;
        if (IsHiringSailor)
        {
            bHireSailor = 1;
        }
        Util.ByteBuffer writebuffer = new Util.ByteBuffer();
        writebuffer.WriteByte(bHireSailor);
        GameClientNet.NetMsg.SendMsg((ushort)MsgID.CMsgUpdateStaffList, writebuffer, true);
    }

    public void ApplyRecruitCost()
    {
        GameClientNet.NetMsg.SendMsg((ushort)MsgID.CMsgCaptainRecruitInfo, null, true);
    }

    /// <summary>
    /// Layout: byte count, then per entry byte type, int32 gold, and uint16 single and uint16 ten
    /// diamond costs. Entries are keyed by typeIndex, and Dictionary.Add throws if the same type
    /// arrives twice.
    /// </summary>
    public void OnApplyRecruitCost(Util.ByteBuffer readBytes)
    {

        Dictionary<byte, CaptainRecruitCostData> costList = new Dictionary<byte, CaptainRecruitCostData>();
        byte num = 0;
        readBytes.ReadByte(out num);
        for (int i = 0; i < num; i++)
        {
            CaptainRecruitCostData c = new CaptainRecruitCostData();
            readBytes.ReadByte(out c.typeIndex);
            readBytes.ReadInt32(out c.costGold);
            readBytes.ReadUInt16(out c.oneCostDiamond);
            readBytes.ReadUInt16(out c.tenCostDiamond);

            costList.Add(c.typeIndex, c);
        }
        schoolController.OnApplyRecruitCost(costList);
    }

    public void ApplyLeightenPosition()
    {
        GameClientNet.NetMsg.SendMsg((ushort)MsgID.CMsgCaptainClassPos, null, true);
    }



    /// <summary>
    /// Layout: byte count, per entry byte type id and byte sign, then byte dimFreeNum and a float
    /// read straight into NowSliderValue. Both are stored before the handler call so it sees them.
    /// </summary>
    public void OnApplyLeightenPosition(Util.ByteBuffer readBytes)
    {

        List<CaptainLightenData> captainLightenDataList = new List<CaptainLightenData>();
        byte num;
        readBytes.ReadByte(out num);
        for (int i = 0; i < num; i++)
        {
            CaptainLightenData c = new CaptainLightenData();
            readBytes.ReadByte(out c.lightenTypeId);
            readBytes.ReadByte(out c.lightenSign);
            captainLightenDataList.Add(c);
        }

        byte dimFreeNum = 0;
        readBytes.ReadByte(out dimFreeNum);
        schoolController.dimFreeNum = dimFreeNum;

        readBytes.ReadFloat(out schoolController.NowSliderValue);
        // Negative values clamp to 0, e.g. -0.5 becomes 0; there is no upper bound.
        if (schoolController.NowSliderValue < 0f)
        {
            schoolController.NowSliderValue = 0f;
        }

        schoolController.OnApplyLeightenPosition(captainLightenDataList);
    }

    public void ApplySpecialRecruit(byte typeIndex)
    {
        Util.ByteBuffer writebuffer = new Util.ByteBuffer();
        // The payload is the single typeIndex byte.
        writebuffer.WriteByte(typeIndex);
        GameClientNet.NetMsg.SendMsg((ushort)MsgID.CMsgSpecialGetCaptain, writebuffer, true);
    }

    /// <summary>
    /// Layout: byte status, a byte count read into captainId, then that many captain records that
    /// RewardCaptain reads from the same buffer, each with IsHaveCaptain false.
    /// </summary>
    public void OnApplySpecialRecruit(Util.ByteBuffer readBytes)
    {
        List<Officer> captainList = new List<Officer>();
        byte status;
        readBytes.ReadByte(out status);

        byte captainId;
        bool IsHaveCaptain = false;
        readBytes.ReadByte(out captainId);

        for (int i = 0; i < captainId; i++)
        {
            Officer captain = OfficerAction.GetInstance().RewardCaptain(readBytes, IsHaveCaptain);
            // A null captain is dropped, so the list can be shorter than the count.
            if (captain != null)
            {
                captainList.Add(captain);
            }
        }

        schoolController.OnApplySpecialRecruit(status, captainList);
    }
}
