/*
 * Encodes ship factory requests and decodes their replies. Each Apply method writes its fields
 * into a ByteBuffer and sends it with NetMsg under an odd id. ProcessMessage routes reply ids,
 * each one above its request (7301 to 7302, 7409 to 7410), to the matching On method. Each On
 * method reads fields in a fixed order and passes the result to ShipFactoryController or to an
 * open panel. Because every read advances the buffer, the read order must match the sender's
 * layout field for field.
 */
using System;
using System.Collections.Generic;
using Util;
using GameClientNet;
using UnityEngine;
/// <summary>
/// 建造战舰系统
/// </summary>
public class ShipFactoryAction:IAction {

    /// <summary>
    /// Lazily created shared instance; GetInstance creates it on the first call and returns the
    /// same object afterwards.
    /// </summary>
    private static ShipFactoryAction instance;
    private ShipFactoryController shipFactoryController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipFactory) as ShipFactoryController;
        }
    }
    public static ShipFactoryAction GetInstance()
    {
        if (instance == null)
        {
            instance = new ShipFactoryAction();
        }
        return instance;
    }
  


    /// <summary>
    /// Ids not listed here fall through the switch, and their buffer is not read.
    /// </summary>
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
       
        switch (msgId)
        {
            //请求建造战舰系统数据
            case 7302:
                OnApplyShipFactoryData(readBytes);
                break;
            //请求关卡战斗胜利
            case 7304:
                OnApplyFightWin(readBytes);
                break;
            //请求关卡战斗失败
            case 7306:
                OnApplyFightFail(readBytes);
                break;
            //请求关卡战斗
            case 7308:
                OnApplyFactoryFight(readBytes);
                break;
            //请求扫荡
            case 7310:
                OnApplySaoDang(readBytes);
                break;
            //请求玩家拥有的图纸列表
            case 7402:
                OnApplyPlayerBlueMapList(readBytes);
                break;
            //请求转换蓝图
            case 7404:
                OnApplyConvertBlueMap(readBytes);
                break;
            //请求建造战舰
            case 7406:
                OnApplyBuildShip(readBytes);
                break;
            //请求研发蓝图
            case 7408:
                OnApplyDevBlueMap(readBytes);
                break;
            case 7410:
                OnAircraftCarrierExchange(readBytes);
                break;
            case 7202:
                OnApplyDrawBlueMapData(readBytes);
                break;
            case 7204:
                OnApplyDrawBlueMap(readBytes);
                break;
        }
    }

    /// <summary>
    /// 请求建造战舰系统数据
    /// </summary>
    public void ApplyShipFactoryData()
    {
        NetMsg.SendMsg(7301, null);       
    }
    /// <summary>
    /// Layout: a count byte, then per entry three bytes (level, openSign, fightTime), so at most
    /// 255 entries. The list is sorted by BattleShipFactoryData's own ordering before the
    /// controller sees it.
    /// </summary>
    public void OnApplyShipFactoryData(ByteBuffer readBytes)
    {
      List<BattleShipFactoryData> battleshipFactoryDataList= new List<BattleShipFactoryData>();
      byte length;
      readBytes.ReadByte(out length);
      for (int i = 0; i < length; i++)
      {
          BattleShipFactoryData batteShipFactoryData = new BattleShipFactoryData();
          readBytes.ReadByte(out batteShipFactoryData.level);
          readBytes.ReadByte(out batteShipFactoryData.openSign);
          readBytes.ReadByte(out batteShipFactoryData.fightTime);
          battleshipFactoryDataList.Add(batteShipFactoryData);
      }
      battleshipFactoryDataList.Sort();
      //加载完成
      shipFactoryController.OnApplyShipFactoryData(battleshipFactoryDataList);
    }
   
     

    /// <summary>
    /// 请求关卡战斗
    /// </summary>
    /// <param name="factoryLv"></param>
    public void ApplyFactoryFight(byte factoryLv)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(factoryLv);
        NetMsg.SendMsg(7307, buffer);
    }
    /// <summary>
    /// The reply is a single byte, passed to the controller as is.
    /// </summary>
    public void OnApplyFactoryFight(ByteBuffer readBytes)
    {
        byte result = 0;
        readBytes.ReadByte(out result);
        shipFactoryController.OnApplyFactoryFight(result);
    }
    /// <summary>
    /// 请求扫荡
    /// </summary>
    /// <param name="factoryLv"></param>
    /// <param name="count"></param>
    public void ApplySaoDang(byte factoryLv,byte count)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(factoryLv);
        buffer.WriteByte(count);
        NetMsg.SendMsg(7309, buffer);
    }
    /// <summary>
    /// Layout: a result byte, a round count byte, then per round a ushort reward count followed by
    /// that many pairs of ushort reward id and ushort amount. The result byte is read only to
    /// advance the buffer.
    /// </summary>
    public void OnApplySaoDang(ByteBuffer readBytes)
    {
        byte result = 0;
        byte count = 0;

     
        readBytes.ReadByte(out result);
        readBytes.ReadByte(out count);

        List<FactoryFightResult> resultList = new List<FactoryFightResult>();
        for (int i=0;i<count;i++)
        {
            FactoryFightResult fightResult = new FactoryFightResult();
            // Adds i+1 to a new result, so with count 3 and a starting value of zero, the rounds
            // read 1, 2 and 3. FactorySweepItem shows this number.
            fightResult.FightTimes +=i+1;
            resultList.Add(fightResult);
            // The result is added to the list before it is filled; later writes still apply
            // because the list holds the same object.
            fightResult.isWin = true;
            ushort listCount = 0;
            readBytes.ReadUInt16(out listCount);
            for(int j =0;j<listCount;j++)
            {
                RewardData data = new RewardData();
                readBytes.ReadUInt16(out data.rewardId);
                ushort tmp;
                readBytes.ReadUInt16(out tmp);
                data.rewardCount = tmp;
                fightResult.AddReward(data);
            }
        }
        // After a sweep, the selected level's fightTime is zeroed and the round list is stored
        // before the factory panel, if open, starts playing it.
        shipFactoryController.selectFactoryData.fightTime = 0;
        shipFactoryController.ResultList = resultList;
        //加载完成
        BasePanel panel = PanelManager.GetInstance().GetPanel(Config.BattleShipFactoryPanel);
        BattleShipFactoryPanel factoryPanel = panel as BattleShipFactoryPanel;
        if (factoryPanel != null)
        {
            factoryPanel.StartSaoDang();
        }
    }
    /// <summary>
    /// 请求关卡战斗
    /// </summary>
    /// <param name="factoryLv"></param>
    public void ApplyFightWin(byte factoryLv)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(factoryLv);
        // Sends the level with both possible reply ids, 7304 and 7306; ApplyFightFail registers
        // the same pair.
        NetMsg.SendMsgNeedCatchEncrypted(7303, new ushort[]{ 7304, 7306 }, buffer, false);
    }
    /// <summary>
    /// Layout: a level id byte, a fightTimes byte, a ushort reward count, then pairs of ushort id
    /// and ushort amount, the amount widened into rewardCount.
    /// </summary>
    public void OnApplyFightWin(ByteBuffer readBytes)
    {
        FactoryFightResult result = new FactoryFightResult();
        result.isWin = true;
        byte id = 0;
        byte fightTimes = 0;
        ushort rewardCount = 0;
        readBytes.ReadByte(out id);
        readBytes.ReadByte(out fightTimes);
        readBytes.ReadUInt16(out rewardCount);
        for (int i = 0; i < rewardCount; i++)
        {
            RewardData rewardData = new RewardData();
            readBytes.ReadUInt16(out rewardData.rewardId);
            ushort tmp;
            readBytes.ReadUInt16(out tmp);
            rewardData.rewardCount = tmp;
            result.AddReward(rewardData);
        }
        //保存该关卡是否已经通关
        if (!PlayerPrefs.HasKey(GameManager.GetInstance().GetPlayer().id + "BattleShipFactory" + id))
        {
            PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "BattleShipFactory" + id, 1);
        }
        // The server's fightTimes is stored on the selected level before the controller is told
        // the fight ended.
        shipFactoryController.selectFactoryData.fightTime = fightTimes;
        shipFactoryController.OnApplyEndFactoryFight(result);
    }
    /// <summary>
    /// 请求关卡战斗
    /// </summary>
    /// <param name="factoryLv"></param>
    public void ApplyFightFail(byte factoryLv)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(factoryLv);
        NetMsg.SendMsgNeedCatchEncrypted(7305, new ushort[]{ 7304, 7306 }, buffer, false);
    }
    /// <summary>
    /// Reads only the level id, which is not used further; the failure result carries no rewards.
    /// </summary>
    public void OnApplyFightFail(ByteBuffer readBytes)
    {
        FactoryFightResult result = new FactoryFightResult();
        result.isWin = false;
        byte id = 0;
        readBytes.ReadByte(out id);
        shipFactoryController.OnApplyEndFactoryFight(result);
    }

    /// <summary>
    /// 请求玩家图纸列表
    /// </summary>
    public void ApplyPlayerBlueMapList()
    {
        NetMsg.SendMsg(7401, null);
    }
    /// <summary>
    /// Layout: a count byte, then that many ushort blueprint ids, so at most 255 ids.
    /// </summary>
    public void OnApplyPlayerBlueMapList(ByteBuffer readBytes)
    {
        List<ushort> playerBlueMapList = new List<ushort>();
        byte count; 
        readBytes.ReadByte(out count);
        for (int i = 0; i < count; i++)
        {
            ushort tmp;
            readBytes.ReadUInt16(out tmp);
            playerBlueMapList.Add(tmp);
        }
    
        shipFactoryController.OnApplyPlayerBlueMapList(playerBlueMapList);
    }
    /// <summary>
    /// 转换蓝图
    /// </summary>
    public void ApplyConvertBlueMap(ushort blueMapId)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteUInt16(blueMapId);
        NetMsg.SendMsg(7403, buffer);
    }
    /// <summary>
    /// The reply echoes one ushort blueprint id, and the controller gets it unchanged.
    /// </summary>
    public void OnApplyConvertBlueMap(ByteBuffer readBytes)
    {
        ushort blueMapId;
        readBytes.ReadUInt16(out blueMapId);
        shipFactoryController.OnApplyConvertBlueMap(blueMapId);
    }
    /// <summary>
    /// 请求建造战舰
    /// </summary>
    public void ApplyBuildShip(ushort blueMapId,byte isDim)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteUInt16(blueMapId);
        buffer.WriteByte(isDim);
        NetMsg.SendMsg(7405, buffer);
    }
    public void OnApplyBuildShip(ByteBuffer readBytes)
    {
        ushort blueMapId;
        readBytes.ReadUInt16(out blueMapId);
        shipFactoryController.OnApplyBuildShip(blueMapId);
    }

    /// <summary>
    /// 请求研发蓝图
    /// </summary>
    public void ApplyDevBlueMap(ushort blueMapId)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteUInt16(blueMapId);
        NetMsg.SendMsg(7407, buffer);
    }
    public void OnApplyDevBlueMap(ByteBuffer readBytes)
    {
        ushort blueMapId;
        readBytes.ReadUInt16(out blueMapId);
        shipFactoryController.OnApplyDevBlueMap(blueMapId);
    }

    //飞机航母资源兑换
    public void AircraftCarrierExchange(short id, int count)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt16(id);
        buffer.WriteInt32(count);
        NetMsg.SendMsg(7409, buffer);
    }

    /// <summary>
    /// Reads back id and count only to advance the buffer, plays the award sound and, if the
    /// blueprint panel exists, resets its exchange slider to 0. The cast throws if that panel slot
    /// holds another type.
    /// </summary>
    public void OnAircraftCarrierExchange(ByteBuffer readBytes)
    {
        short id;
        readBytes.ReadInt16(out id);
        int count;
        readBytes.ReadInt32(out count);
        MusicManager.instance.Play(AudioConfig.UI_Award_BD_Get, null);
        ManagerBlueMapPanel panel = (ManagerBlueMapPanel)PanelManager.GetInstance().GetPanel(Config.ManagerBlueMapPanel);
        if (panel != null)
        {
            panel.AircraftCarrier.silderNum.value = 0;
        }
    }

    //请求抽取蓝图数据
    public void ApplyDrawBlueMapData()
    {
        NetMsg.SendMsg(7201, null);
    }
    /// <summary>
    /// Layout: a count byte, then per entry three bytes (level, openSign, freeTime) and two ushorts
    /// (costDiamond, tenCostDiamond), seven bytes in all.
    /// </summary>
    public void OnApplyDrawBlueMapData(ByteBuffer readBytes)
    {
        List<DrawBlueMapData> drawBlueMapDataList = new List<DrawBlueMapData>();
        byte length;
        readBytes.ReadByte(out length);
        for (int i = 0; i < length; i++)
        {
            DrawBlueMapData drawBlueMapData = new DrawBlueMapData();
            readBytes.ReadByte(out drawBlueMapData.level);
            readBytes.ReadByte(out drawBlueMapData.openSign);
            readBytes.ReadByte(out drawBlueMapData.freeTime);
            readBytes.ReadUInt16(out drawBlueMapData.costDiamond);
            readBytes.ReadUInt16(out drawBlueMapData.tenCostDiamond);
            drawBlueMapDataList.Add(drawBlueMapData);
        }
       
        //加载完成
        shipFactoryController.OnApplyDrawBlueMapData(drawBlueMapDataList);
    }

    //请求抽取蓝图
    public void ApplyDrawBlueMap(byte star, byte count)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteByte(star);
        buffer.WriteByte(count);
        NetMsg.SendMsg(7203, buffer);
    }

    /// <summary>
    /// Layout: a star byte, a cost count byte with that many (type byte, ushort cost) pairs, an
    /// item count byte with that many (perfectSign byte, infoId ushort, itemCount ushort) entries,
    /// and a final freeTime byte.
    /// </summary>
    public void OnApplyDrawBlueMap(ByteBuffer readBytes)
    {
        byte star;
        readBytes.ReadByte(out star);
        byte count;
        readBytes.ReadByte(out count);
        Dictionary<byte, ushort> listCost = new Dictionary<byte, ushort>();
        for (int i = 0; i < count; i++)
        {
            byte type;
            readBytes.ReadByte(out type);
            ushort cost;
            readBytes.ReadUInt16(out cost);
            // Dictionary.Add throws ArgumentException if the same type byte appears twice in one
            // reply.
            listCost.Add(type, cost);
        }

        List<DrawResultItemData> listData = new List<DrawResultItemData>();
        byte itemConut;
        readBytes.ReadByte(out itemConut);
        for (int i = 0; i < itemConut; i++)
        {
            DrawResultItemData drawResult = new DrawResultItemData();
            readBytes.ReadByte(out drawResult.perfectSign);
            readBytes.ReadUInt16(out drawResult.infoId);
            readBytes.ReadUInt16(out drawResult.itemCount);
            listData.Add(drawResult);
        }
        byte freeTime;
        readBytes.ReadByte(out freeTime);
        shipFactoryController.OnApplyDrawBlueMap(star,listCost, listData, freeTime);
    }
}
