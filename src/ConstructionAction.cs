/*
 * Handles the building-related network traffic for the current player. Request methods pack fields
 * into a ByteBuffer and send them with NetMsg.SendMsg. ProcessMessage routes incoming message ids
 * to the matching On... handler. Each handler reads its fields in a fixed order, looks up the
 * ConstructionController registered under HandlerType.BUILDING, and changes the matching
 * Construction's timer, state or output. Most handlers then refresh the current panel.
 * OnApplyBuildingList adds the harbour whose buildings ConstructionController.GetBuilding reads,
 * and sets the flag that ConstructionController.IsEnd reports.
 */
using Util;
using GameClientNet;
using UnityEngine;

public class ConstructionAction : IAction
{
    /// <summary>
    /// Shared instance, created lazily by GetInstance; the public constructor can still make
    /// separate instances.
    /// </summary>
    private static ConstructionAction instance = null;
    public ConstructionAction()
	{
	}

    /// <summary>
    /// Creates the instance on the first call and returns that same object on every later call.
    /// </summary>
    public static ConstructionAction GetInstance()
    {
        if (instance == null)
        {
            instance = new ConstructionAction();
        }
        return instance;
    }

    /// <summary>
    /// Resolved on every access, so it always follows the player that GameManager currently holds.
    /// </summary>
    private ConstructionController buildingController
    {
        get
        {
            return (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING);
        }
    }

    /// <summary>
    /// Each handler reads from the buffer's current position, so it must consume the fields in the
    /// order they were written. Id 1320 is accepted and ignored, and any id without a case is
    /// logged as an error.
    /// </summary>
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 1302:
                OnApplyBuildingList(readBytes);
                break;

            case 1304:
                OnApplyLevelUp(readBytes);
                break;

            case 1306:
                OnFinishLevelUp(readBytes);
                break;

            case 1308:
                OnCancelLevelUp(readBytes);
                break;

            case 1310:
                OnApplyOutPut(readBytes);
                break;

            case 1316:
                RestartLevelUp(readBytes);
                break;

            case 1318:
                OpenBuilding(readBytes);
                break;

            case 1320:

                break;

            default:
                Debug.LogError("这里未定义.");
                break;

        }
    }

    public void ApplyBuildingList()
    {
    }

    /// <summary>
    /// Parses the building list in this order: the upgrade queue length, then one record per
    /// building in a fresh normal harbour.
    /// </summary>
    public void OnApplyBuildingList(ByteBuffer buffer)
    {
        ConstructionController buildController = (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING);
        //正在升级的建筑队列的长度
        byte length = 0;
        buffer.ReadByte(out length);
        // Sets the number of upgrade slots. ConstructionController.CheckLvUp and CheckLvUpCount
        // compare LevelUpBuilds.Count against it.
        buildController.TimeCountTeam = length;
        AbsHarbour iHarbour = HarbourFactory.createIsland(HarbourType.NORMAL);
        // The harbour's own building set decides how many records are read, so the message must
        // carry exactly GetBuildCount records.
        IConstruction iConstruction = iHarbour.getBuildings();

        int buildcount = iConstruction.GetBuildCount();

        for (int i = 0; i < buildcount; i++)
        {
            byte id = 0;
            buffer.ReadByte(out id);

            byte type = 0;
            buffer.ReadByte(out type);
            // Each record starts with an id byte and a type byte. The type picks the building that
            // receives the id, and ReadData consumes that building's remaining fields so the next
            // record starts right after them.
            IConstruction ic = iConstruction.GetOneBuilding(type);
            ((Construction)ic).id = id;
            ic.ReadData(buffer);

        }
        // Registers the harbour and marks loading done; ConstructionController.IsEnd reports this
        // flag.
        buildController.islandList.Add(iHarbour);
        buildController.isFinish = true;
    }

    /// <summary>
    /// 请求升级
    /// </summary>
    public void ApplyLevelUp(short IslandID, byte id, byte Ispay)
    {
        // Payload is island id as Int16, building id as a byte, then the pay flag byte, sent as
        // message 1303; ProcessMessage routes id 1304 to OnApplyLevelUp.
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt16(IslandID);
        buffer.WriteByte(id);
        buffer.WriteByte(Ispay);
        NetMsg.SendMsg(1303, buffer, true);

    }

    public void OnApplyLevelUp(ByteBuffer buffer)
    {
        ConstructionController buildController = (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING);
        short IslandID;
        // The island id is read only to advance the buffer to the building id and the remaining
        // time.
        buffer.ReadInt16(out IslandID);
        byte id = 0;
        buffer.ReadByte(out id);
        int c_time = 0;
        buffer.ReadInt32(out c_time);
        // Restarts the countdown with the server's time; for a FunctionConstruction a c_time of 0
        // falls back to the configured time plus one.
        buildController.GetBuildingFromID(id).StarLevelUp(c_time);
        buildController.GetBuildingFromID(id).cutWay = CutWay.Normal;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 请求升级完成.
    /// </summary>
    public void FinishLevelUp(short IslandID, int id, byte Ispay)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt16(IslandID);
        // The id is narrowed to a byte, so values above 255 wrap; for example 257 is sent as 1.
        buffer.WriteByte((byte)id);
        buffer.WriteByte(Ispay);
        NetMsg.SendMsg(1305, buffer, true);
    }
    /// <summary>
    /// 请求升级完成.
    /// </summary>
    public void OnFinishLevelUp(ByteBuffer readBytes)
    {
        ConstructionController buildController = (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING);

        byte IsError = 0;
        // A leading error byte; any non-zero value returns before the rest is read, leaving the
        // building untouched.
        readBytes.ReadByte(out IsError);
        if (IsError != 0)
        {
            return;
        }
        short IslandID;
        readBytes.ReadInt16(out IslandID);
        byte ID = 0;
        readBytes.ReadByte(out ID);
        // cutWay is set to Force before FinishLevelUp runs, whereas the start handlers set Normal
        // after StarLevelUp.
        buildController.GetBuildingFromID(ID).cutWay = CutWay.Force;
        buildController.GetBuildingFromID(ID).FinishLevelUp();

        // Only in the America area, and only for a finished main base or ship house, are both
        // levels submitted to the SDK. Extra events fire when shipHouseLevel equals exactly 26 or
        // exactly 35.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            if (buildController.GetBuildingFromID(ID).getBuildingType() == BuildingType.MAINBASE || 
                buildController.GetBuildingFromID(ID).getBuildingType() == BuildingType.SHIPHOUSE)
            {

                int mainBaseLevel = buildController.GetBuilding(1).GetBuildingInfo().level;
                int shipHouseLevel = buildController.GetBuilding(5).GetBuildingInfo().level;
                DraviTraGameSDK.submitExtendData("buildexp", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp,
                    mainBaseLevel, shipHouseLevel, 0, 0, 0);

                if (shipHouseLevel == 26)
                {
                    DraviTraGameSDK.toSendFBEventsList(6, 0);
                }
                else if (shipHouseLevel == 35)
                {
                    DraviTraGameSDK.toSendFBEventsList(7, 0);
                }
            }
        }

        PanelManager.GetInstance().RefrushCurrentPanel();

        // The tip window may not exist, so it is refreshed only when an instance is present.
        if (TipsBuildingMax.GetInstance() != null)
        {
            TipsBuildingMax.GetInstance().Refresh();
        }
    }

    /// <summary>
    /// 取消升级
    /// </summary>
    public void CancelLevelUp(short IslandID, byte id)
    {
        ByteBuffer buffer = new ByteBuffer();
        // Same layout as ApplyLevelUp without the pay flag, sent as message 1307.
        buffer.WriteInt16(IslandID);
        buffer.WriteByte(id);
        NetMsg.SendMsg(1307, buffer, true);

    }
    /// <summary>
    /// 取消升级完成
    /// </summary>
    public void OnCancelLevelUp(ByteBuffer readBytes)
    {
        ConstructionController buildController = (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING);

        short IslandID;
        readBytes.ReadInt16(out IslandID);
        byte ID = 0;
        readBytes.ReadByte(out ID);
        Debug.LogError("取消建筑升级" + ID);
        buildController.GetBuildingFromID(ID).cutWay = CutWay.Force;
        buildController.GetBuildingFromID(ID).CancelLevelUp();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// 请求采集
    /// </summary>
    /// <param name="id"></param>
    public void ApplyOutPut(short IslandID, byte id)
    {
        // Island id as Int16 and building id as a byte, sent as message 1309.
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt16(IslandID);
        buffer.WriteByte(id);
        NetMsg.SendMsg(1309, buffer, true);

    }
    /// <summary>
    /// 请求采集完成
    /// </summary>
    public void OnApplyOutPut(ByteBuffer readBytes)
    {

        short IslandID;
        // Island and building ids are read only to reach the income value.
        readBytes.ReadInt16(out IslandID);
        byte ID = 0;
        readBytes.ReadByte(out ID);
        int Income = 0;
        readBytes.ReadInt32(out Income);
        // The income is stored on the controller before IslandPanel.ServerToOutPut is called.
        buildingController.OutPutNum = Income;
        IslandPanel.GetInstance().ServerToOutPut();
    }
    /// <summary>
    /// Handles message 1316 with the same layout and effects as OnApplyLevelUp.
    /// </summary>
    public void RestartLevelUp(ByteBuffer buffer)
    {
        ConstructionController buildController = (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING);
        short IslandID;
        buffer.ReadInt16(out IslandID);
        byte ID = 0;
        buffer.ReadByte(out ID);
        Debug.Log("收到升级反馈啦！！！ID+++" + ID);
        int c_time = 0;
        buffer.ReadInt32(out c_time);
        buildController.GetBuildingFromID(ID).StarLevelUp(c_time);
        buildController.GetBuildingFromID(ID).cutWay = CutWay.Normal;
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Handles message 1318 in this order: mark the building OPENED, give mines a starting output,
    /// run the guide step, then start the view's open coroutine.
    /// </summary>
    public void OpenBuilding(ByteBuffer readBytes)
    {
        ConstructionController buildController = (ConstructionController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING);
        GuideController GController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;

        short IslandID;
        readBytes.ReadInt16(out IslandID);
        byte ID = 0;
        readBytes.ReadByte(out ID);
        Debug.Log("IslandID++" + IslandID + "OpenBuilding++++ID+++" + ID);
        buildController.GetBuildingFromID(ID).SetBuildingState(BuildingState.OPENED);
        if (buildController.GetBuildingFromID(ID) is AbsMineConstruction)
        {
            // Only mine buildings get the starting output, computed by
            // ConstructionController.GiveDefaultOutPut.
            buildController.GiveDefaultOutPut(ID);
        }
        GController.OpenBuildingDoGuide(ID);
        // The coroutine runs on GameManager, so it continues independently of this object.
        GameManager.GetInstance().StartCoroutine(BuildViewManager.GetInstance().OpenNewBuilding(buildController.GetBuildingFromID(ID).getBuildingType()));
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
