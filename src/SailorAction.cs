/*
 * Sailor network messages: a lazily created singleton that encodes requests into a ByteBuffer and
 * sends them with NetMsg.SendMsg, and decodes replies routed in by ProcessMessage. Requests go out
 * under odd IDs and most replies come back under the next even one (5403→5404, 5405→5406,
 * 5409→5410, 5411→5412, 5413→5414, 5423→5424, 5425→5426, 5427→5428); 5402, 5416, 5418 and 5422
 * arrive with no request sent from here. ByteBuffer is read sequentially, so each reader's field
 * order and widths must match the server layout exactly. Decoded data is passed on to the sailor,
 * warship, activity and ship-house handlers, each fetched from GameManager on every access.
 */
using GameClientNet;
using Util;
using System;
using UnityEngine;
using System.Collections.Generic;

public class SailorAction : IAction
{
    /// <summary>
    /// Created on the first GetInstance call and reused after that.
    /// </summary>
    static SailorAction instance;

    public SailorAction()
    {

    }

    public static SailorAction GetInstance()
    {
        if (instance == null)
        {
            instance = new SailorAction();
        }

        return instance;
    }

    /// <summary>
    /// Routes a reply by message ID to its decoder; IDs without a case are ignored.
    /// </summary>
    public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
    {
        switch (msgId)
        {
            case 5402:
                OnApplyAllSailorList(readBytes);
                break;
            case 5404:
                OnApplyUpgradeSailor(readBytes);
                break;
            case 5406:
                OnApplyResetUpgradeInfo(readBytes);
                break;
            case 5410:
                OnApplyChangeSailor(readBytes);
                break;
            case 5412:
                OnApplyDismissalSailor(readBytes);
                break;
            case 5414:
                OnApplyRemoveSailor(readBytes);
                break;
            case 5416:
                OnRemoveAllSailors(readBytes);
                break;
            case 5418:
                OnChangeCaptain(readBytes);
                break;
            case 5422:
                RewardSailor(readBytes);
                break;
            case 5424:
                OnApplyUpgradeSailorLv(readBytes);
                break;
            case 5426:
                OnApplyRemoveSailorReward(readBytes);
                break;
            case 5428:
                OnApplyAutoUpdateSailors(readBytes);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 请求所有船员列表
    /// </summary>
    public void ApplyAllSailorList()
    {
    }

    /// <summary>
    /// 接受显示所有船员请求
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyAllSailorList(ByteBuffer readBytes)
    {
        // Layout: u16 count, then per sailor an i32 id, u16 infoId, byte level, six u16 totals
        // (atk, hpVolume, hit, dodge, crit, resistCrit) and a byte currentLv, which is 20 bytes
        // each; e.g. 3 sailors take 2 + 60 = 62 bytes.
        ushort listLen;
        List<SailorData> sailorList = new List<SailorData>();
        readBytes.ReadUInt16(out listLen);
        for (int i = 0; i < listLen; i++)
        {
            SailorData warshipSailor = new SailorData();

            readBytes.ReadInt32(out warshipSailor.id);
            readBytes.ReadUInt16(out warshipSailor.infoId);
            readBytes.ReadByte(out warshipSailor.level);
            readBytes.ReadUInt16(out warshipSailor.totalUpgradeProperty.atk);
            readBytes.ReadUInt16(out warshipSailor.totalUpgradeProperty.hpVolume);
            readBytes.ReadUInt16(out warshipSailor.totalUpgradeProperty.hit);
            readBytes.ReadUInt16(out warshipSailor.totalUpgradeProperty.dodge);
            readBytes.ReadUInt16(out warshipSailor.totalUpgradeProperty.crit);
            readBytes.ReadUInt16(out warshipSailor.totalUpgradeProperty.resistCrit);
            readBytes.ReadByte(out warshipSailor.currentLv);

            sailorList.Add(warshipSailor);
        }

        // The controller receives the whole decoded list at once.
        sailorController.OnApplyAllSailorList(sailorList);
    }

    /// <summary>
    /// 请求更换船员
    /// </summary>
    /// <param name="sailorType"> 船员职业类型 </param>
    /// <param name="positionIndex">船员位置类型</param>
    /// <param name="newSailorId"> 新船员在仓库中的Id </param>
    /// <param name="warshipId">舰船在总船队中的Id</param>
    public void ApplyChangeSailor(byte sailorType, byte positionIndex, int newSailorId, ushort warshipId)
    {
        // Wire order differs from the parameter order: u16 warshipId, byte sailorType, byte
        // positionIndex, i32 newSailorId, which is 8 bytes in all.
        ByteBuffer changeSailorBuffer = new ByteBuffer();

        changeSailorBuffer.WriteUInt16(warshipId);
        changeSailorBuffer.WriteByte(sailorType);
        changeSailorBuffer.WriteByte(positionIndex);
        changeSailorBuffer.WriteInt32(newSailorId);

        NetMsg.SendMsg(5409, changeSailorBuffer, true);
    }

    /// <summary>
    /// 接受更换船员请求
    /// </summary>
    /// <param name="readByte"></param>
    public void OnApplyChangeSailor(ByteBuffer readByte)
    {
        byte sailorType;
        byte positionIndex;
        int newSailorId;
        int oldSailorId;
        ushort warshipId;

        // The reply repeats the request's fields in the same order and adds the i32 id of the
        // sailor that was replaced.
        readByte.ReadUInt16(out warshipId);
        readByte.ReadByte(out sailorType);
        readByte.ReadByte(out positionIndex);
        readByte.ReadInt32(out newSailorId);
        readByte.ReadInt32(out oldSailorId);

        sailorController.OnApplyChangeSailor(sailorType, positionIndex, newSailorId, oldSailorId, warshipId);
    }

    /// <summary>
    /// 请求升级船员
    /// </summary>
    /// <param name="upgradeSailorId">欲升级的船员在仓库中的Id</param>
    public void ApplyUpgradeSailor(int upgradeSailorId)
    {
        ByteBuffer upgradeSailorWriteBuffer = new ByteBuffer();

        upgradeSailorWriteBuffer.WriteInt32(upgradeSailorId);

        NetMsg.SendMsg(5403, upgradeSailorWriteBuffer, true);
    }

    /// <summary>
    /// 接受升级船员请求
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyUpgradeSailor(ByteBuffer readBytes)
    {
        // The sailor must already exist in the controller; its infoId, level and this upgrade's
        // property increment are overwritten in place and the increment is then added through
        // AddUpgradeProp.
        int sailorId;
        readBytes.ReadInt32(out sailorId);
        SailorData sailor = sailorController.GetSailorData(sailorId);
        readBytes.ReadUInt16(out sailor.infoId);
        readBytes.ReadByte(out sailor.level);

        readBytes.ReadUInt16(out sailor.upgradeProperty.atk);
        readBytes.ReadUInt16(out sailor.upgradeProperty.hpVolume);
        readBytes.ReadUInt16(out sailor.upgradeProperty.hit);
        readBytes.ReadUInt16(out sailor.upgradeProperty.dodge);
        readBytes.ReadUInt16(out sailor.upgradeProperty.crit);
        readBytes.ReadUInt16(out sailor.upgradeProperty.resistCrit);

        sailor.AddUpgradeProp(sailor.upgradeProperty);

        // A nonzero shipId means the sailor is assigned, so that warship's fight properties are
        // recalculated with the new values.
        if (sailor.shipId != 0)
        {
            warshipController.GetWarship(sailor.shipId).ReSetFightProperty();
        }

        sailorController.OnApplyUpgradeSailor();
    }

    /// <summary>
    /// 请求重置升级信息
    /// </summary>
    /// <param name="resetSailorId">欲归零的船员在仓库中的Id</param>
    public void ApplyResetUpgradeInfo(int resetSailorId)
    {
        // Sends only the sailor id (4 bytes) as message 5405.
        ByteBuffer resetUpgradeSailorInfoWriteBuffer = new ByteBuffer();

        resetUpgradeSailorInfoWriteBuffer.WriteInt32(resetSailorId);

        NetMsg.SendMsg(5405, resetUpgradeSailorInfoWriteBuffer, true);
    }

    /// <summary>
    /// 接受重置升级信息请求
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyResetUpgradeInfo(ByteBuffer readBytes)
    {
        //仓库中的Id
        int sailorId;
        // Layout: i32 sailor id, byte entry count, then six u16 properties per upgrade-history
        // entry.
        readBytes.ReadInt32(out sailorId);

        //升级历史数量
        byte upgradeHistoryNum;
        readBytes.ReadByte(out upgradeHistoryNum);

        SailorData sailor = sailorController.GetSailorData(sailorId);
        for (int i = 0; i < upgradeHistoryNum; i++)
        {
            SailorProperty property = new SailorProperty();
            readBytes.ReadUInt16(out property.atk);
            readBytes.ReadUInt16(out property.hpVolume);
            readBytes.ReadUInt16(out property.hit);
            readBytes.ReadUInt16(out property.dodge);
            readBytes.ReadUInt16(out property.crit);
            readBytes.ReadUInt16(out property.resistCrit);

            // History entries are stored under 1-based keys: the first entry read (i = 0) goes to
            // key 1.
            sailor.SetUpgradePropTable((byte)(i + 1), property);
        }

        sailorController.OnApplyResetUpgradeInfo();
    }

    /// <summary>
    /// 请求重置升级信息 
    /// </summary>
    /// <param name="resetSailorId"></param>
    public void ApplyResetUpgrade(int resetSailorId, List<int> resetLevelList)
    {
        // Layout: i32 sailor id, a byte count, then one byte per level. The byte casts keep only
        // the low 8 bits, so a count or level above 255 would wrap.
        ByteBuffer resetUpgradeWriteBytes = new ByteBuffer();

        resetUpgradeWriteBytes.WriteInt32(resetSailorId);

        resetUpgradeWriteBytes.WriteByte((byte)resetLevelList.Count);
        for (int i = 0; i < resetLevelList.Count; i++)
        {
            resetUpgradeWriteBytes.WriteByte((byte)resetLevelList[i]);
        }

        NetMsg.SendMsg(5407, resetUpgradeWriteBytes, true);
    }

    /// <summary>
    /// 请求解雇船员
    /// </summary>
    /// <param name="sailorDataList">欲解雇的船员</param>
    public void ApplyDismissalSailor(List<SailorData> sailorDataList)
    {
        // Layout: u16 count followed by an i32 id per sailor; e.g. 3 sailors take 2 + 12 = 14
        // bytes.
        ByteBuffer dismissalSailorWriteByte = new ByteBuffer();

        dismissalSailorWriteByte.WriteUInt16((ushort)sailorDataList.Count);

        for (int i = 0; i < sailorDataList.Count; i++)
        {
            dismissalSailorWriteByte.WriteInt32(sailorDataList[i].id);
        }

        NetMsg.SendMsg(5411, dismissalSailorWriteByte, true);
    }

    /// <summary>
    /// 接受解雇船员请求
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyDismissalSailor(ByteBuffer readBytes)
    {
        // Reply layout: u16 count, that many i32 sailor ids, then i32 prestige gained and i32
        // result index.
        ushort listNum;
        int addPrestige;
        int resultIndex;

        List<int> sailorIdList = new List<int>();

        readBytes.ReadUInt16(out listNum);

        for (int i = 0; i < listNum; i++)
        {
            int sailorId = 0;
            readBytes.ReadInt32(out sailorId);

            sailorIdList.Add(sailorId);
        }

        readBytes.ReadInt32(out addPrestige);

        readBytes.ReadInt32(out resultIndex);

        sailorController.OnApplyDismissalSailor(sailorIdList, addPrestige, resultIndex);
    }

    /// <summary>
    /// 请求卸下船员
    /// </summary>
    /// <param name="sailorType">船员类型</param>
    /// <param name="positionIndex">位置序挍</param>
    /// <param name="warshipId">舰船在总船队中的Id</param>
    public void ApplyRemoveSailor(byte sailorType, byte positionIndex, ushort warshipId)
    {
        // Layout: u16 warshipId, byte sailorType, byte positionIndex.
        ByteBuffer removeSailorWriteBuffer = new ByteBuffer();

        removeSailorWriteBuffer.WriteUInt16(warshipId);
        removeSailorWriteBuffer.WriteByte(sailorType);
        removeSailorWriteBuffer.WriteByte(positionIndex);

        NetMsg.SendMsg(5413, removeSailorWriteBuffer, true);
    }

    /// <summary>
    /// 接受卸下船员请求
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyRemoveSailor(ByteBuffer readBytes)
    {
        // The reply echoes the same three fields in the request's order.
        ushort warshipId;
        readBytes.ReadUInt16(out warshipId);

        byte sailorType;
        readBytes.ReadByte(out sailorType);

        byte positionIndex;
        readBytes.ReadByte(out positionIndex);

        sailorController.OnApplyRemoveSailor(warshipId, sailorType, positionIndex);
    }

    /// <summary>
    /// 响应卸下舰船所有船员
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnRemoveAllSailors(ByteBuffer readBytes)
    {
        // Carries only the u16 warship id; the controller clears that ship's crew.
        ushort warshipId;
        readBytes.ReadUInt16(out warshipId);

        sailorController.OnRemoveAllSailors(warshipId);
    }

    /// <summary>
    /// 响应更换船长
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnChangeCaptain(ByteBuffer readBytes)
    {
        // Both cabins are rebuilt from scratch from the message rather than edited, then handed to
        // the controller together.
        WarshipCabin newGunnerCabin = new WarshipCabin();           // 炮手舱
        WarshipCabin newSeamanCabin = new WarshipCabin();            // 水手舱

        newGunnerCabin.cabinType = SailorType.GUNNER;
        newSeamanCabin.cabinType = SailorType.SEAMAN;

        ushort warshipID;
        readBytes.ReadUInt16(out warshipID);

        // 炮手舱  
        byte gunnerCount;                // 炮手舱所有已分配船员个数
        // Each gunner entry is a byte position followed by an i32 sailor id (5 bytes); the seaman
        // section below uses the same layout.
        readBytes.ReadByte(out gunnerCount);
        for (int i = 0; i < gunnerCount; i++)
        {
            byte locationIndex;          // 位置
            readBytes.ReadByte(out locationIndex);    //位置枚举值

            int sailorID;
            readBytes.ReadInt32(out sailorID);
            SailorData item = sailorController.GetSailorData(sailorID);  // 船员

            // The position and the sailor are added in the same iteration, so they stay paired in
            // order; InPositionSailorItemGroup reads the two lists by the same index.
            newGunnerCabin.AddPositionState(locationIndex);
            newGunnerCabin.AddSailor(item);
        }


        // 水手舱  
        byte seamanCount;                // 水手舱所有已分配船员个数
        readBytes.ReadByte(out seamanCount);

        for (int j = 0; j < seamanCount; j++)
        {
            byte locationType;          // 位置
            readBytes.ReadByte(out locationType);

            int sailorId;
            readBytes.ReadInt32(out sailorId);

            SailorData item = sailorController.GetSailorData(sailorId);  // 船员

            newSeamanCabin.AddPositionState(locationType);
            newSeamanCabin.AddSailor(item);

        }

        sailorController.OnChangeCaptain(warshipID, newGunnerCabin, newSeamanCabin);
    }

    /// <summary>
    /// 请求船员升级
    /// </summary>
    /// <param name="sailorId"></param>
    public void ApplyUpgradeSailorLv(int sailorId, byte isDim)
    {
        // Layout: i32 sailor id followed by the isDim byte as given.
        ByteBuffer upgradeSailorLvWriteBuffer = new ByteBuffer();

        upgradeSailorLvWriteBuffer.WriteInt32(sailorId);
        upgradeSailorLvWriteBuffer.WriteByte(isDim);

        NetMsg.SendMsg(5423, upgradeSailorLvWriteBuffer, true);
    }

    /// <summary>
    /// 收到船员升级的返回结果
    /// </summary>
    /// <param name="buffer"></param>
    public void OnApplyUpgradeSailorLv(ByteBuffer buffer)
    {
        int sailorId;
        buffer.ReadInt32(out sailorId);

        ushort sailorInfoId;
        buffer.ReadUInt16(out sailorInfoId);

        byte sailorCurrentLv;
        buffer.ReadByte(out sailorCurrentLv);

        // The last argument is true here and false when the same controller method is driven by
        // the auto-upgrade reply.
        sailorController.OnApplyUpgradeSailorLv(sailorId, sailorInfoId, sailorCurrentLv, true);
    }

    /// <summary>
    /// 收到奖励的新船员
    /// </summary>
    /// <param name="readBytes"></param>
    public void RewardSailor(ByteBuffer readBytes)
    {
        // A direct cast, so it throws if the ACTIVITY handler is not an ActivityController, unlike
        // the `as` lookups used elsewhere.
        ActivityController activityController = (ActivityController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY);
        int sailorId;
        readBytes.ReadInt32(out sailorId);

        ushort infoId;
        readBytes.ReadUInt16(out infoId);

        // Only id and infoId come from the message; every other SailorData field keeps its default
        // value.
        SailorData sailorData = new SailorData();
        sailorData.id = sailorId;
        sailorData.infoId = infoId;

        sailorController.AddNewSailor(sailorData);

        // The add-sailor tip is shown only when the activity controller's IsPlayTurn is false.
        if (!activityController.IsPlayTurn) { 
            TipManager.GetInstance().ShowAddSailorTip(sailorData);
        }

        // The reward is also stored on the activity controller regardless of whether the tip was
        // shown.
        activityController.Reward_Sailor = sailorData;

        // Reported to the SDK only for the America area and quality A or higher; quality A sends
        // "crewcardA" and S sends "crewcardS" with the sailor's tinyTypeId, while any other value
        // at or above A sends nothing.
        if (AccountControl.GetInstance().GetAreaType()== AreaType.America && sailorData.sailorInfo.quality >= (sbyte)SailorQualityType.A)
        {
            if (sailorData.sailorInfo.quality == (sbyte)SailorQualityType.A)
            {
                DraviTraGameSDK.submitExtendData("crewcardA",GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, sailorData.infoId, 0, sailorData.currentLv, 0,0);
            }
            else if(sailorData.sailorInfo.quality == (sbyte)SailorQualityType.S)
            {
                DraviTraGameSDK.submitExtendData("crewcardS", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, sailorData.infoId, 0, sailorData.currentLv, sailorData.sailorInfo.tinyTypeId, 0);
            }
        }
    }

    /// <summary>
    /// 请求解雇船员
    /// </summary>
    /// <param name="removeSailorList">欲解雇的船员</param>
    public void ApplyRemoveSailorReward(List<SailorData> removeSailorList)
    {
        // Layout: u16 count followed by the i32 id of each sailor;
        // ManageSailorsGroup.SureBatchFire sends the controller's checked list here.
        ByteBuffer removeSailorWriteByte = new ByteBuffer();

        removeSailorWriteByte.WriteUInt16((ushort)removeSailorList.Count);
        foreach (var removeSailor in removeSailorList)
        {
            if (removeSailor != null)
                removeSailorWriteByte.WriteInt32(removeSailor.id);
        }

        NetMsg.SendMsg(5425, removeSailorWriteByte, true);
    }

    /// <summary>
    /// 自动升级
    /// </summary>
    /// <param name="shipId"></param>
    public void ApplyAutoUpdateSailors(int shipId)
    {
        // Sends the ship id as an i32 in message 5427.
        ByteBuffer writeBuffer = new ByteBuffer();
        writeBuffer.WriteInt32(shipId);

        NetMsg.SendMsg(5427, writeBuffer, true);
    }

    /// <summary>
    /// 自动升级返回结果
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyAutoUpdateSailors(ByteBuffer readBytes)
    {
        // Cleared first, so the list holds only the results of the latest auto-upgrade reply.
        shipHouseController.sailorAutoUpgradeDataList.Clear();

        byte listNum;
        // Byte count, then 14 bytes per record: i32 sailorId, u16 infoId, byte oldLv, byte
        // currentLv, byte criticalNum, i32 upgradeCost, byte positionId; e.g. 5 records take 1 +
        // 70 = 71 bytes.
        readBytes.ReadByte(out listNum);

        for (int i = 0; i < listNum; i++)
        {
            SailorAutoUpgradeData sailorAutoUpgradeData = new SailorAutoUpgradeData();
            readBytes.ReadInt32(out sailorAutoUpgradeData.sailorId);
            readBytes.ReadUInt16(out sailorAutoUpgradeData.sailorInfoId);
            readBytes.ReadByte(out sailorAutoUpgradeData.oldLv);
            readBytes.ReadByte(out sailorAutoUpgradeData.currentLv);
            readBytes.ReadByte(out sailorAutoUpgradeData.criticalNum);
            readBytes.ReadInt32(out sailorAutoUpgradeData.upgradeCost);
            readBytes.ReadByte(out sailorAutoUpgradeData.positionId);

            // Each sailor's new level is applied to the controller as its record is read, before
            // the panel shows anything.
            sailorController.OnApplyUpgradeSailorLv(sailorAutoUpgradeData.sailorId, sailorAutoUpgradeData.sailorInfoId, sailorAutoUpgradeData.currentLv, false);

            shipHouseController.sailorAutoUpgradeDataList.Add(sailorAutoUpgradeData);
        }

        // The detail view is opened only if the ship-house panel can be found as a ShipHousePanel;
        // otherwise the results just sit in the list.
        ShipHousePanel shipHousePanel = PanelManager.GetInstance().GetPanel(Config.ShipHouse) as ShipHousePanel;
        if (shipHousePanel != null)
        {
            shipHousePanel.ShowAutoUpgradeSailorDetail();
        }
    }

    /// <summary>
    /// 请求解雇船员的返回结果
    /// </summary>
    /// <param name="readBytes"></param>
    public void OnApplyRemoveSailorReward(ByteBuffer readBytes)
    {
        // Reads the result index before the prestige, the reverse of the 5412 reply's order.
        int resultIndex = 0;
        readBytes.ReadInt32(out resultIndex);

        int addPrestige = 0;
        readBytes.ReadInt32(out addPrestige);

        sailorController.OnApplyRemoveSailorReward(resultIndex, addPrestige);
    }

    private SailorController sailorController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Sailor) as SailorController;
        }
    }

    private WarshipController warshipController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }

    private GuideController guideController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
        }
    }

    private ShipHouseController shipHouseController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        }
    }
}
