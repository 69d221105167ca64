using System;
using System.Collections.Generic;
using GameClientNet;
using Util;

/// <summary>
/// 研究院：项目列表、研究、完成、取消 (7701..7708)
/// </summary>
public class InstituteAction : IAction
{
    /// <summary>
    /// Single shared instance, created on the first GetInstance call.
    /// </summary>
    private static InstituteAction instance;

    public static InstituteAction GetInstance()
    {
        if (instance == null)
        {
            instance = new InstituteAction();
        }
        return instance;
    }

    /// <summary>
    /// Fetched on each use with as, so it is null if the player's Institute handler is of another
    /// type.
    /// </summary>
    private InstituteController instituteController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Institute) as InstituteController; }
    }

    /// <summary>
    /// Each reply id maps to one parser; ids not listed are ignored without a log.
    /// </summary>
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 7702:
                OnApplyInstituteProject(readBytes);
                break;
            case 7704:
                OnApplyResearchProject(readBytes);
                break;
            case 7706:
                OnApplyCompleteResearch(readBytes);
                break;
            case 7708:
                OnApplyCancelResearch(readBytes);
                break;
        }
    }

    //请求已研究的项目列表
    public void ApplyInstituteProject()
    {
        // The project-list request carries no body.
        NetMsg.SendMsg(7701, null, true);
    }

    public void OnApplyInstituteProject(ByteBuffer readBytes)
    {
        // A one-byte count caps the list at 255 projects; each entry is read in order as infoId (2
        // bytes), state (1 byte) and remaining seconds (4 bytes), and any change in that order
        // breaks every later read.
        byte count;
        readBytes.ReadByte(out count);
        List<ProjectData> list = new List<ProjectData>();
        for (int i = 0; i < count; i++)
        {
            ProjectData data = new ProjectData();
            readBytes.ReadUInt16(out data.infoId);
            readBytes.ReadByte(out data.state);
            int second;
            readBytes.ReadInt32(out second);
            data.surplusSecond.currentTime = second;
            list.Add(data);
        }
        instituteController.OnApplyInstituteProject(list);
    }

    //研究/升级某类型的项目，isDim 为 1 时用钻石补足
    public void ApplyResearchProject(byte type, byte isDim)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(type);
        buffer.WriteByte(isDim);
        NetMsg.SendMsg(7703, buffer, true);
    }

    public void OnApplyResearchProject(ByteBuffer readBytes)
    {
        // Reply layout is infoId, state and seconds, passed to the controller without changes.
        UInt16 infoId;
        byte state;
        int second;
        readBytes.ReadUInt16(out infoId);
        readBytes.ReadByte(out state);
        readBytes.ReadInt32(out second);
        instituteController.OnApplyResearchProject(infoId, state, second);
    }

    //完成研究（时间到或用钻石加速）
    public void ApplyCompleteResearch(byte type, bool isUseDiamond)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(type);
        // The bool goes on the wire as one byte: 1 for diamonds, 0 otherwise.
        buffer.WriteByte((byte)(isUseDiamond ? 1 : 0));
        NetMsg.SendMsg(7705, buffer, true);
    }

    public void OnApplyCompleteResearch(ByteBuffer readBytes)
    {
        byte result;
        readBytes.ReadByte(out result);
        // Result 0 carries the old and new project ids; any other result carries a project id and
        // the seconds left, so the two branches read different layouts from the same buffer.
        if (result == 0)
        {
            UInt16 oldInfoId, newInfoId;
            readBytes.ReadUInt16(out oldInfoId);
            readBytes.ReadUInt16(out newInfoId);
            instituteController.OnApplyCompleteResearch(oldInfoId, newInfoId);
        }
        else
        {
            //还未到时间：服务器给出剩余秒数
            UInt16 infoId;
            int second;
            readBytes.ReadUInt16(out infoId);
            readBytes.ReadInt32(out second);
            instituteController.OnApplyCompleteResearchError(infoId, second);
        }
    }

    public void ApplyCancelResearch(byte type)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(type);
        NetMsg.SendMsg(7707, buffer, true);
    }

    /// <summary>
    /// The cancel reply holds only the project's infoId.
    /// </summary>
    public void OnApplyCancelResearch(ByteBuffer readBytes)
    {
        UInt16 infoId;
        readBytes.ReadUInt16(out infoId);
        instituteController.OnApplyCancelResearch(infoId);
    }
}
