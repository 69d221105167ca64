/*
 * Handles the captain exercise feature's network traffic: requests go out as messages 9601 and
 * 9603, and ProcessMessage routes incoming 9602 and 9604 buffers to handlers. Each handler reads
 * fields in a fixed order into the shared CaptainExerciseController, which is fetched from the
 * current player on every access, and then refreshes the current panel. A finished 9604 exchange
 * ends by sending 9601 again, so the counters and timer are reloaded after every exercise.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameClientNet;
using Util;

public class CaptainExerciseAction : IAction
{
    /// <summary>
    /// Lazily created by GetInstance on its first call and reused afterwards.
    /// </summary>
    private static CaptainExerciseAction instance;
    public CaptainExerciseAction()
    { 
    }
    public static CaptainExerciseAction GetInstance()
    {
        if (instance == null)
        {
            instance = new CaptainExerciseAction();
        }
        return instance;
    }

    #region 基本服务

    public void ProcessMessage(ushort msgId,ByteBuffer readBytes)
    {
        // Ids other than 9602 and 9604 are ignored without reading the buffer.
        switch (msgId)
        {
            case 9602:
                this.OnApplyCaptainExercise(readBytes);
                break;
            case 9604:
                this.OnSouchCaptain(readBytes);
                break;
        }
    }
    #endregion
    #region 请求数据
    public void ApplyCaptainExercise()
    {
        GameClientNet.NetMsg.SendMsg(9601, null, true);
    }
    /// <summary>
    /// Reads, in this exact order: isFree byte, int32 time, int16 exercise count, byte souch10
    /// count, int16 max count. Any change on the sending side must keep the same sequence and
    /// widths, or every later field is misread.
    /// </summary>
    public void OnApplyCaptainExercise(ByteBuffer readBytes)
    {
        readBytes.ReadByte(out this.captainExerciseController.isFree);
        int time = 0;
        readBytes.ReadInt32(out time);
        // An existing timer object is updated in place, so holders of the old MyTime reference see
        // the new time; a new one is registered through TimeManager only on the first reply.
        if (this.captainExerciseController.nextExprciseTime != null)
        {
            this.captainExerciseController.nextExprciseTime.currentTime = time;
        }
        else
        {
            this.captainExerciseController.nextExprciseTime = TimeManager.GetInstance().AddTime(time);
        }
        Int16 count = 0;
        readBytes.ReadInt16(out count);
        this.captainExerciseController.exerciseCount = count;

        Byte count10 = 0;
        readBytes.ReadByte(out count10);
        this.captainExerciseController.souch10Count = count10;

        Int16 maxCount = 0;
        readBytes.ReadInt16(out maxCount);
        this.captainExerciseController.exerciseMaxCount = maxCount;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
    #endregion
    #region 请求 科技 操作
    /// <summary>
    /// The payload is byte area, int16 captain, byte count, byte isFree, five bytes in total.
    /// </summary>
    public void SouchCaptain(byte areaId,Int16 captainId,byte count,byte isFree)
    {
        ByteBuffer oByte = new ByteBuffer();
        oByte.WriteByte(areaId);
        oByte.WriteInt16(captainId);
        oByte.WriteByte(count);
        oByte.WriteByte(isFree);

        GameClientNet.NetMsg.SendMsg(9603, oByte, true);
    }
    public void OnSouchCaptain(ByteBuffer readBytes)
    {
        int rewardListCount = 0;
        // An int32 entry count comes first, then per entry a byte type, an int16 id and an int32
        // amount; a count of zero gives an empty list.
        readBytes.ReadInt32(out rewardListCount);
        List<RewardData> rewardDataList = new List<RewardData>();
        for (int i = 0; i < rewardListCount; i++)
        {
            Byte rewardType = 0;
            readBytes.ReadByte(out rewardType);
            Int16 rewardId = 0;
            readBytes.ReadInt16(out rewardId);
            int num = 0;
            readBytes.ReadInt32(out num);
            RewardData rData = new RewardData();
            rData.rewardType = rewardType;
            // The signed id is reinterpreted as unsigned, so a value read as -1 becomes 65535.
            rData.rewardId = (ushort)rewardId;
            rData.rewardCount = num;
            rewardDataList.Add(rData);
        }
        this.captainExerciseController.OnSouchCaptain(rewardDataList);
        PanelManager.GetInstance().RefrushCurrentPanel();
        // Re-requests the exercise state so the counters and timer match the result just received.
        this.ApplyCaptainExercise();
    }
    #endregion
    #region 助手
    private CaptainExerciseController captainExerciseController
    {
        get
        {
            // The explicit cast throws if the player's handler for this type is some other class.
            return (CaptainExerciseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CaptainExercise);
        }
    }
    #endregion
}
