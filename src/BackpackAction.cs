/*
 * Handles the backpack's network traffic. ProcessMessage routes each incoming opcode to an On*
 * handler, which reads fields from the ByteBuffer in a fixed order and updates the player's
 * BackpackController or refreshes the UI. The request methods write the matching layout into a new
 * ByteBuffer and send it through NetMsg. Controllers are looked up from GameManager's current
 * player on every access. The speed-up card reply carries a '$'-separated descriptor whose first
 * field picks which countdown gets the server's remaining time; when that time reaches zero, the
 * matching finish request is sent.
 */
using System;
using GameClientNet;
using UnityEngine;
using Util;
public class BackpackAction : IAction
{
    /// <summary>
    /// Created on the first GetInstance call and shared after that.
    /// </summary>
    private static BackpackAction instance;
    public static BackpackAction GetInstance()
    {
        if (instance == null)
        {
            instance = new BackpackAction();
        }
        return instance;
    }

    /// <summary>
    /// Opcodes not listed in the switch are ignored.
    /// </summary>
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case (ushort)OpCodes.Backpack:
                OnApplyBackpack(readBytes);
                break;
            case (ushort)OpCodes.UseProp:
                OnUseItem(readBytes);
                break;
            case (ushort)OpCodes.PropSale:
                OnSellItem(readBytes);
                break;
            case (ushort)OpCodes.ComposeProp:
                OnComposeItem(readBytes);
                break;
            case (ushort)OpCodes.SpeedUpCard:
                OnSpeedUpCard(readBytes);
                break;
            case (ushort)OpCodes.BatchUseProp:
                OnApplyBatchUseProp(readBytes);
                break;
            case (ushort)OpCodes.SellEquip:
                OnSellEquip(readBytes);
                break;
        }
    }

    /// <summary>
    /// These properties fetch the handler on every read. The `as` cast gives null for a handler of
    /// another type, while backpackControler's direct cast throws InvalidCastException instead.
    /// </summary>
    private ShipBluePrintsController shipBluePrintsController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipBluePrints) as ShipBluePrintsController;
        }
    }
    private ConstructionController buildingController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BUILDING) as ConstructionController;
        }
    }
    private WarshipController warshipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }
    private InstituteController instituteController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Institute) as InstituteController;
        }
    }

    private BackpackController backpackControler
    {
        get
        {
            return (BackpackController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack);
        }
    }
    public void ApplyBackpack()
    {
    }

    /// <summary>
    /// Layout: a ushort item count, then a ushort id and a ushort num for each item. Next comes an
    /// Int32 equipment count, then for each piece a ushort infoId, ushort num, Int32 id, byte
    /// level, Int32 exp, byte star and Int32 starExp. The list is cleared first, so the reply
    /// replaces the whole backpack.
    /// </summary>
    public void OnApplyBackpack(ByteBuffer readBytes)
    {
        backpackControler.DataList.Clear();
        int count;
        ushort itemCount;
        ushort id;
        ushort num;
        readBytes.ReadUInt16(out itemCount);
        for (count = 0; count < itemCount; count++)
        {
            readBytes.ReadUInt16(out id);
            readBytes.ReadUInt16(out num);
            // An id the factory cannot build is logged and skipped, but both of its fields were
            // already read, so the buffer stays aligned for the next entry.
            BackpackData data = BackpackDataFactory.CreatProp(id);
            if (data != null)
            {
                data.id = id;
                data.num = num;
                backpackControler.DataList.Add(data);
            }
            else
            {
                Debug.LogError("Not Find Item = " + id);
            }
        }

        int equipCount;
        readBytes.ReadInt32(out equipCount);

        for (count = 0; count < equipCount; count++)
        {
            ushort infoId;
            int id1;
            byte level;
            int exp;
            byte star;
            int starExp;
            ushort equipNum;
            readBytes.ReadUInt16(out infoId);
            readBytes.ReadUInt16(out equipNum);
            //equip
            readBytes.ReadInt32(out id1);
            readBytes.ReadByte(out level);
            readBytes.ReadInt32(out exp);
            readBytes.ReadByte(out star);
            readBytes.ReadInt32(out starExp);
            // Equipment is built directly rather than through the factory, so no entry in this
            // loop is skipped.
            WarshipEquipData data = new WarshipEquipData();
            data.id = id1;
            data.infoId = infoId;
            data.level = level;
            data.star = star;
            data.exp = exp;
            data.starExp = starExp;
            data.num = equipNum;
            backpackControler.DataList.Add(data);
        }
    }

    /// <summary>
    /// Request layout: the item id as Int16, then the Int32 target.
    /// </summary>
    public void UseItem(int id, int targetId = 0)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteInt16((short)id);
        bb.WriteInt32(targetId);
        NetMsg.SendMsg((ushort)(OpCodes.UseProp), bb);
    }
    /// <summary>
    /// Request layout: the Int16 id, then the isDim byte. The reply only brings up the success tip.
    /// </summary>
    public void ComposeItem(int id,byte isDim)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteInt16((short)id);
        bb.WriteByte(isDim);
        NetMsg.SendMsg((ushort)(OpCodes.ComposeProp), bb);
    }

    public void OnComposeItem(ByteBuffer readBytes)
    {
        short id;
        readBytes.ReadInt16(out id);
        TipManager.GetInstance().ShowComposeSucessTip();
    }
    /// <summary>
    /// Applies one use locally once the server confirms it, then refreshes the open panel and the
    /// pay tip if that tip exists.
    /// </summary>
    public void OnUseItem(ByteBuffer readBytes)
    {
        short id;
        readBytes.ReadInt16(out id);
        backpackControler.UseData(id);
        PanelManager.GetInstance().RefrushCurrentPanel();

        if (TipPay.GetInstance() != null) { TipPay.GetInstance().RefreshItem(); }
    }

    /// <summary>
    /// Request layout: the Int16 id, then the Int16 count.
    /// </summary>
    public void SellItem(int id,int num)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteInt16((short)id);
        bb.WriteInt16((short)num);
        NetMsg.SendMsg((ushort)(OpCodes.PropSale), bb);
    }

    /// <summary>
    /// The reply echoes the id and count. Sell subtracts the count, or drops the entry when the
    /// count covers the whole stack.
    /// </summary>
    public void OnSellItem(ByteBuffer readBytes)
    {
        short id;
        short num;
        readBytes.ReadInt16(out id);
        readBytes.ReadInt16(out num);
        backpackControler.Sell(id, num);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Request layout: the Int32 equipment id, then the count in an Int32 field.
    /// </summary>
    public void SellEquip(int id, int num)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteInt32(id);
        bb.WriteInt32((short)num);
        NetMsg.SendMsg((ushort)(OpCodes.SellEquip), bb);
    }

    /// <summary>
    /// GetData matches on the raw id of any entry type, so the first entry with this id is the one
    /// sold.
    /// </summary>
    public void OnSellEquip(ByteBuffer readBytes)
    {
        int id;
        int num;
        readBytes.ReadInt32(out id);
        readBytes.ReadInt32(out num);
        backpackControler.Sell(id, (int)num);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Request layout: the Int16 id, then a byte count. ProcessMessage routes no AddProp reply.
    /// </summary>
    public void AddItem(short id, byte count)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteInt16((short)id);
        bb.WriteByte(count);
        NetMsg.SendMsg((ushort)(OpCodes.AddProp), bb);
    }

    /// <summary>
    /// Request layout: the Int16 card id, the Int16 count, then the parameter string with an Int16
    /// length prefix. The string is the same descriptor that OnSpeedUpCard parses.
    /// </summary>
    public void UseSpeedUpCard(int id, int num, string parameters)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteInt16((short)id);
        bb.WriteInt16((short)num);
        bb.WriteStringByInt16(parameters);
        NetMsg.SendMsg((ushort)(OpCodes.SpeedUpCard), bb);
    }

    /// <summary>
    /// The reply echoes id, count and parameters, then adds the Int32 remaining time. Only the
    /// parameters and the remaining time drive the updates below.
    /// </summary>
    public void OnSpeedUpCard(ByteBuffer readBytes)
    {
        short id;
        readBytes.ReadInt16(out id);
        short num;
        readBytes.ReadInt16(out num);
        String parameters;
        readBytes.ReadStringByInt16(out parameters);
        int empoScuTime;
        readBytes.ReadInt32(out empoScuTime);
        // Example: "2$5-3" splits into "2" and "5-3". Field 0 picks the main-base branch, which
        // splits "5-3" on '-' and looks the building up by 5.
        String[] parArr = parameters.Split('$');

        // A string with no '$' skips every timer update, but the tip refresh at the end still
        // runs.
        if (parArr.Length > 1)
        {
            switch (parArr[0])
            {
                case "1"://造船厂
                    // int.Parse throws FormatException if the field is not a number.
                    int warShipeid = int.Parse(parArr[1]);
                    // The shared blueprint countdown takes the server time. At zero or below, the
                    // blueprint ship with this id is finished and the open speed-up tip is closed
                    // through its OnClick.
                    if (shipBluePrintsController.Timecount != null)
                    {
                        shipBluePrintsController.Timecount.currentTime = empoScuTime;//更改倒计时时间
                        if (shipBluePrintsController.Timecount.currentTime <= 0)
                        {
                            shipBluePrintsController.GetBluePrintShip(warShipeid).SendFinish();
                            if (TimeToDimTip.GetInstance() != null) { TimeToDimTip.GetInstance().OnClick(); }
                        }
                    }
                    break;

                case "2"://主基地
                    // Needs at least two '-' parts.
                    string[] buildParArr = parArr[1].Split('-');
                    if (buildParArr.Length > 1)
                    {
                        int buildingType = int.Parse(buildParArr[0]);
                        int buildidType = int.Parse(buildParArr[1]);

                        // The building's upgrade countdown is set the same way as the shipyard's.
                        Construction building = buildingController.GetBuildingFromID(buildingType);
                        if (building.time != null)
                        {
                            building.time.currentTime = empoScuTime;
                            if (building.time.currentTime <= 0)
                            {
                                building.SendFinishLevelUp();
                                if (TimeToDimTip.GetInstance() != null) { TimeToDimTip.GetInstance().OnClick(); }
                            }
                        }
                    }
                    break;

                case "3"://船
                    // Needs three '-' parts. For example, "3$12-2-7" gives warship 12 and unit
                    // type 2, and the unit is fetched with index 1.
                    string[] shipParArr = parArr[1].Split('-');
                    if (shipParArr.Length > 2)
                    {
                        int warShipId = int.Parse(shipParArr[0]);
                        byte typeByte = byte.Parse(shipParArr[1]);
                        int warUnitId = int.Parse(shipParArr[2]);
                        AbsWarship ship = warshipController.GetWarship(warShipId);
                        UnitDecorator currentUnit = ship.GetUnitCollection().GetUnit((UnitType)(typeByte), 1);
                        if (currentUnit.GetLevelUpTime() != null)
                        {
                            currentUnit.GetLevelUpTime().currentTime = empoScuTime;
                            if (currentUnit.GetLevelUpTime().currentTime <= 0)
                            {
                                currentUnit.SendFinishLevelUp();
                                if (TimeToDimTip.GetInstance() != null) { TimeToDimTip.GetInstance().OnClick(); }
                            }
                        }
                    }

                    break;
                case "4"://研究所
                    // Uses "type-infoId" and finds the project by type. If none is found, it falls
                    // back to the selected project when that project's type matches.
                    string[] instituteParArr = parArr[1].Split('-');
                    if (instituteParArr.Length > 1)
                    {
                        byte type = byte.Parse(instituteParArr[0]);
                        int infoId = int.Parse(instituteParArr[1]);
                        ProjectData data = instituteController.GetProjectDataByType(type);
                        if (data == null)
                        {
                            if (instituteController.selectProjectData != null && instituteController.selectProjectData.projectInfo.type == type)
                            {
                                data = instituteController.selectProjectData;
                            }
                        }
                        if (data != null && data.surplusSecond != null)
                        {
                            data.surplusSecond.currentTime = empoScuTime;
                            if (data.surplusSecond.currentTime <= 0)
                            {
                                data.ApplyCompleteResearch();
                                if (TimeToDimTip.GetInstance() != null) { TimeToDimTip.GetInstance().OnClick(); }
                            }
                        }
                    }
                    break;

            }
        }

        // Runs whichever branch was taken, so the tip shows the new remaining time.
        if (TimeToDimTip.GetInstance() != null)
        {
            TimeToDimTip.GetInstance().Refresh();
        }
    }
    /// <summary>
    /// Request layout: the count comes before the id, unlike the other item requests, and the Int32
    /// target follows.
    /// </summary>
    public void ApplyBatchUseProp(ushort num, ushort id, int targetId)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteUInt16(num);
        bb.WriteUInt16(id);
        bb.WriteInt32(targetId);
        NetMsg.SendMsg((ushort)(OpCodes.BatchUseProp), bb);
    }

    /// <summary>
    /// Reads the count before the id to match the request, then applies that many uses through
    /// UseData.
    /// </summary>
    public void OnApplyBatchUseProp(ByteBuffer readBytes)
    {
        ushort num;
        ushort id;
        readBytes.ReadUInt16(out num);
        readBytes.ReadUInt16(out id);
        backpackControler.UseData(id, num);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    /// <summary>
    /// Request layout: the Int16 id, then the Int32 count. ProcessMessage routes no reply for this
    /// opcode.
    /// </summary>
    public void ApplyBuyLevelUpExpItem(int id, int num)
    {
        ByteBuffer bb = new ByteBuffer();
        bb.WriteInt16((short)id);
        bb.WriteInt32(num);
        NetMsg.SendMsg((ushort)(OpCodes.BuyLevelUpExpItems), bb);
    }
}
