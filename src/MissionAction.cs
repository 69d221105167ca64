/*
 * Encodes outgoing mission requests and decodes the server's mission replies into the player's
 * MissionController. ProcessMessage routes each incoming command id to a handler. Each handler
 * reads fields from the ByteBuffer in a fixed order, updates MissionTable or the refresh counters,
 * and most then ask PanelManager to redraw the open panel. ApplyMission, ApplyAward,
 * RefreshMission and FinishMissionByDia each build a buffer and send the matching client command.
 * Their results come back later through ProcessMessage. The controller is looked up afresh on
 * every access, so a player must already be loaded when any handler runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Util;
using GameClientNet;

public class MissionAction : IAction
{
    /// <summary>
    /// Created on the first GetInstance call and shared from then on. The class keeps no other
    /// state, so a separately constructed instance behaves the same.
    /// </summary>
    private static MissionAction instance = null;
    public static MissionAction GetInstance()
    {
        if (instance == null)
        {
            instance = new MissionAction();
        }
        return instance;
    }
    public MissionAction()
    {
        
    }

    /// <summary>
    /// Fetched from the current player's handlers on each access. The direct cast throws if the
    /// MISSION handler is some other type.
    /// </summary>
    private MissionController missionController
    {
        get
        {
            return (MissionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MISSION);

        }
    }

    /// <summary>
    /// Each handler consumes the buffer's fields in the exact order they were written. Reading one
    /// field with the wrong size would misalign every field after it.
    /// </summary>
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case (ushort)CommandId.MISSION_APPLSELIST_S:
                OnApplyMission(readBytes);
                break;
            case (ushort)CommandId.MISSION_ACCEPT_S:
                OnApplyAward(readBytes);
                break;
            case (ushort)CommandId.MISSION_CHANGESELIST_S:
                OnRefreshMission(readBytes);
                break;
            case (ushort)CommandId.MISSION_OPENLIST_S:
                NewMission(readBytes);
                break;
            case (ushort)CommandId.MISSION_COMPLETE_S:
                FinishMission(readBytes);
                break;
            case (ushort)CommandId.MISSION_NUM_S:
                MissionNum(readBytes);
                break;
            default:
                Debug.LogError("未定义的消息");
                break;

        }
    }

    /// <summary>
    /// Requests the mission list for one type byte (TYPE_MAIN 1 or TYPE_DAILY 2). OnApplyMission
    /// handles the reply.
    /// </summary>
    public void ApplyMission(byte type)
    {
        ByteBuffer buff = new ByteBuffer();
        buff.WriteByte(type);
        NetMsg.SendMsg((ushort)CommandId.MISSION_APPLSELIST_C, buff);
    }

    /// <summary>
    /// Wire layout: a type byte and a count byte, then count records of ushort id, int32 progress,
    /// finish byte and award byte. The decoded list replaces the one stored for that type.
    /// </summary>
    public void OnApplyMission(ByteBuffer readBytes)
    {
        byte type;
        readBytes.ReadByte(out type);
        byte count;
        readBytes.ReadByte(out count);
        Debug.Log("<color=cyan> Mission_Type+++" + type + "Mission_Count+++" + count + "</color>");
        List<MissionForPlayer> missionList = new List<MissionForPlayer>();
        for (int i = 0; i < count; i++)
        {
            MissionForPlayer mission = new MissionForPlayer();
            ushort missionId;
            readBytes.ReadUInt16(out missionId);
            mission.InfoId = missionId;
            int num;
            readBytes.ReadInt32(out num);
            mission.NowValues = num;
            byte isFinish;
            readBytes.ReadByte(out isFinish);
            mission.IsFinish = isFinish;
            byte isAward;
            readBytes.ReadByte(out isAward);
            mission.Award = isAward;

            // A finished mission's progress is forced to its target so it reads as full. The
            // target is completeValue, or 1 for countdown-type missions. For example, a finished
            // mission with completeValue 20 stores 20 whatever number was sent. Ids unknown to
            // MissionPool keep the sent value.
            if (isFinish == 1)
            {
                if (MissionPool.GetInfo(missionId) != null)
                {
                    if (MissionPool.GetInfo(missionId).completeTypeId != MissionController.COMPLETE_COUNDOWN)
                    {
                        mission.NowValues = mission.missionInfo.completeValue;
                    }
                    else
                    {
                        mission.NowValues = 1;
                    }
                }
            }

            mission.MissionType = type;
            missionList.Add(mission);
            Debug.Log("<color=blue> MissionID+++" + missionId + "Type++" + type + "Num+++" + num + "Isfinish++" + isFinish + "IsAward++" + isAward +  "</color>");

        }
        
        // Only daily lists carry this trailer: a refresh diamond cost and a remaining refresh
        // count, read after all mission records.
        if (type == MissionController.TYPE_DAILY)
        {
            ushort costDiamond;
            ushort count1 = 0;
            readBytes.ReadUInt16(out costDiamond);
            readBytes.ReadUInt16(out count1);
            missionController.refreshCostDiamond = costDiamond;
            missionController.refreshCount = count1;
        }

        // The whole list for the type is replaced, not merged, so missions absent from the reply
        // disappear.
        if(missionController.MissionTable.ContainsKey((int)type))
        {
            missionController.MissionTable[(int)type] = missionList;
        }
        else
        {
            missionController.MissionTable.Add((int)type, missionList);
        }

       
    }

    /// <summary>
    /// The type goes out as a byte and the id as an Int16, while replies read the id as a ushort.
    /// </summary>
    public void ApplyAward(int type,int id)
    {
        ByteBuffer buff = new ByteBuffer();
        buff.WriteByte((byte)type);
        buff.WriteInt16((Int16)id);
        NetMsg.SendMsg((ushort)CommandId.MISSION_ACCEPT_C, buff);
         
    }

    /// <summary>
    /// Reply: a type byte and a ushort id. For main missions (type 1), the matching entry's reward
    /// list is shown before RemoveMission deletes that entry, because its info can no longer be
    /// reached from the list afterwards.
    /// </summary>
    public void OnApplyAward(ByteBuffer readBytes)
    {
        byte type;
        readBytes.ReadByte(out type);
        ushort missionId;
        readBytes.ReadUInt16(out missionId);

        if (type == 1)
        {
            List<MissionForPlayer> missionList = missionController.GetMissionList(1);
            if (missionList != null && missionList.Count>0)
            {
                for (int i = 0; i < missionList.Count; i++)
                {
                    if (missionList[i].InfoId == missionId)
                    {
                        TipManager.GetInstance().ShowAddItem(missionList[i].missionInfo.rewardDataList);
                    }
                }
            }
            
        }

        missionController.RemoveMission(type,missionId);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Asks for a new set of daily missions. No payload is sent, and OnRefreshMission handles the
    /// reply.
    /// </summary>
    public void RefreshMission()
    {
        NetMsg.SendMsg((ushort)CommandId.MISSION_CHANGESELIST_C);
    }

    /// <summary>
    /// Reply: a count byte, that many ushort ids, then the new refresh cost and remaining refresh
    /// count. RefreshMission rebuilds the daily list from the ids alone, so every new entry starts
    /// with zero progress and unfinished.
    /// </summary>
    public void OnRefreshMission(ByteBuffer readBytes)
    {
        byte hasCount;
        readBytes.ReadByte(out hasCount);
        List<int> info = new List<int>();
        for (int i = 0; i < hasCount; i++)
        {
            ushort infoId;
            readBytes.ReadUInt16(out infoId);
            info.Add(infoId);
        }
        ushort costDiamond;
        ushort count = 0;
        readBytes.ReadUInt16(out costDiamond);
        readBytes.ReadUInt16(out count);
        missionController.refreshCostDiamond = costDiamond;
        missionController.refreshCount = count;
        missionController.RefreshMission(info);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Only the mission id is sent, with no type byte.
    /// </summary>
    public void FinishMissionByDia(Int16 id)
    {
        ByteBuffer buff = new ByteBuffer();
        buff.WriteInt16((Int16)id);
        NetMsg.SendMsg((ushort)CommandId.MISSION_COMPLETE_C, buff);
    }

    /// <summary>
    /// Push of one newly opened mission: a type byte, a ushort id and int32 progress. AddMission
    /// drops it with an error log if that type's list was never loaded.
    /// </summary>
    public void NewMission(ByteBuffer readBytes)
    {
        byte type;
        readBytes.ReadByte(out type);

        ushort id;
        readBytes.ReadUInt16(out id);

        int num;
        readBytes.ReadInt32(out num);

     
        missionController.AddMission(type,id,num);

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Marks one mission finished from a type byte and ushort id, then redraws and shows the
    /// completion tip.
    /// </summary>
    public void FinishMission(ByteBuffer readBytes)
    {
        byte type;
        readBytes.ReadByte(out type);
        ushort id;
        readBytes.ReadUInt16(out id);

       

        missionController.FinishMission(type, id);

        PanelManager.GetInstance().RefrushCurrentPanel();

        TipManager.GetInstance().ShowFinishMissionTip();
    }

    /// <summary>
    /// Progress update: a type byte, a ushort id, and an int32 that replaces NowValues on the first
    /// matching entry.
    /// </summary>
    public void MissionNum(ByteBuffer readBytes)
    {
        byte type;
        readBytes.ReadByte(out type);
        ushort id;
        readBytes.ReadUInt16(out id);
        int num;
        readBytes.ReadInt32(out num);

        missionController.ChangeMissionNum(type,id,num);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
