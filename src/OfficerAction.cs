/*
 * Handles the client side of officer network traffic. Request methods pack their arguments into a
 * ByteBuffer and send it. ProcessMessage routes each incoming message id to a handler that reads
 * the buffer in a fixed field order and updates the player's OfficerHandler. For the shown pairs,
 * each reply id is one above its request id, for example 1513 sent by RefreshSkill and 1514
 * handled by OnRefreshSkill. After changing an officer, handlers push new stats to its ship
 * through ReSetFightProperty or ShipPropertyChange, then refresh the current panel.
 */
using System;
using System.Collections.Generic;
using Util;
using UnityEngine;

public class OfficerAction : IAction
{
    private static OfficerAction instance;
    public OfficerAction() { }

    /// <summary>
    /// Lazily creates one shared instance on the first call. The public constructor still allows
    /// separate instances.
    /// </summary>
    public static OfficerAction GetInstance()
    {
        if (instance == null)
        {
            instance = new OfficerAction();
        }
        return instance;
    }

    WarshipController warshipController
    {
        get
        {
            // The as cast yields null if the registered handler is of another type.
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        }
    }
    ShipHouseController shipHouseController {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
        } }
    public void ProcessMessage(ushort msgId, Util.ByteBuffer buffer)
    {
        // Any id not listed here throws, so every handled reply id needs its own case.
        switch (msgId)
        {
            case 1512:
                OnGetAllCaptain(buffer);
                break;
            case 1514:
                OnRefreshSkill(buffer);
                break;
            case 1516:
                OnUpgradeSkill(buffer);
                break;
            case 1518:
                OnFireCaptain(buffer);
                break;
            case 1520:
                OnUpgradeStar(buffer);
                break;
            case 1522:
                OnOpenSkill(buffer);
                break;
            case 1524:
                OnCaptainExpChange(buffer);
                break;
            case 1526:
                RewardCaptain(buffer);
                break;
            case 1528:
                OnApplyFireCapForGoods(buffer);
                break;
            case 1530:
                OnApplyCaptainPromote(buffer);
                break;
            case 1532:
                OnApplyCaptainLearn(buffer);
                break;
            default:
                throw (new Exception("Not Find Receive Function,ID = " + msgId));
        }
    }

    public void OnGetAllCaptain(ByteBuffer buffer)
    {
        ushort length = 0;
        int id = 0;
        short infoId = 0;
        byte star = 0;
        byte level = 1;
        byte promotionStar;
        short property1 = 0;

        Player player = GameManager.GetInstance().GetPlayer();
        OfficerHandler officerHandler = player.GetHandler(HandlerType.Officer) as OfficerHandler;

        // Per officer: int32 id, int16 info id, bytes for promotion star, learn level and rank
        // level, a star byte, the skill block read by AddReceiveSkill, a level byte and int32
        // experience. Fields carry no tags, so reads must stay in exactly this order.
        buffer.ReadUInt16(out length);
        for (int j = 0; j < length; j++)
        {
            buffer.ReadInt32(out id);
            buffer.ReadInt16(out infoId);
            buffer.ReadByte(out promotionStar);
            byte learnLv;
            buffer.ReadByte(out learnLv);
            byte rankLv;
            buffer.ReadByte(out rankLv);
            Officer officer = officerHandler.NewOfficer(id, infoId);
            buffer.ReadByte(out star);
            officer.promotionStarlv = promotionStar;
            officer.learnLv = learnLv;
            officer.rankLv = rankLv;
            officer.star = star;
            // Promotion star and info id are set before the skills are read, because spell
            // creation copies promotionStarlv and the default slots depend on the officer's table
            // data.
            officer.AddReceiveSkill(buffer);

            buffer.ReadByte(out officer.level);
            buffer.ReadInt32(out officer.currentExp);
            // Last values start equal to the current ones, so the initial load shows no level
            // change.
            officer.SetLastLVandExp(officer.level, officer.currentExp);

            officerHandler.GetOfficerList().Add(officer);



            if (officer.ship!=null)
            {
                officer.ship.ReSetFightProperty();
            }
        }
        // Marks the officer list as fully loaded once every entry has been read.
        officerHandler.isEnd = true;

    }


    public void RefreshSkill(int tCaptainId, byte skillIndex)
    {
        Debug.Log(tCaptainId);
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt32(tCaptainId);
        buffer.WriteByte(skillIndex);
        GameClientNet.NetMsg.SendMsg(1513, buffer);
    }
    public void OnRefreshSkill(ByteBuffer buffer)
    {
        int tCaptainId = 0;
        byte skillIndex = 0;
        short tSkillId = 0;
        // Reply layout: int32 officer id, a byte slot index, then an int16 new spell id.
        buffer.ReadInt32(out tCaptainId);
        buffer.ReadByte(out skillIndex);
        Player player = GameManager.GetInstance().GetPlayer();
        OfficerHandler officerHandler = player.GetHandler(HandlerType.Officer) as OfficerHandler;
        Officer officer = officerHandler.GetOfficer(tCaptainId);
        buffer.ReadInt16(out tSkillId);
        
        officer.UpdateSpell(skillIndex, tSkillId);
        if (officerHandler.GetOfficer(tCaptainId).ship != null)
        {
            officerHandler.GetOfficer(tCaptainId).ship.ReSetFightProperty();
        }


        
        // Spell buffs are recomputed over the full warship list and the in-team warship.
        WarshipController.RefreshSpellBuff(warshipController.GetWarshipList(true), warshipController.GetInTeamWarShip());

 
        RefreshCaptainOperate();
    }

    public void UpgradeSkill(int tCaptainId, byte skillIndex,byte isDim)
    {
        {
            Debug.Log("tCaptainId  " + tCaptainId + "  skillIndex " + skillIndex);
            ByteBuffer buffer = new ByteBuffer();
            buffer.WriteInt32(tCaptainId);
            buffer.WriteByte(skillIndex);
            buffer.WriteByte(isDim);
            GameClientNet.NetMsg.SendMsg(1515, buffer);
        }

       

        // After sending, the officer-skill guide step is finished on the server if it is still
        // open. The condition holds for every area type except Russian.
        GuideController guideController= GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE) as GuideController;
        if (AccountControl.GetInstance().GetAreaType() != AreaType.Russian || AccountControl.GetInstance().GetAreaType() == AreaType.Europe)
        {
            if (guideController.IsFinishGuide(GuideType.CaptianSkill)==false)
            {
                guideController.FinishGuideOnServer(GuideType.CaptianSkill);
            }
        }
    }
    public void OnUpgradeSkill(ByteBuffer buffer)
    {
        int tCaptainId = 0;
        byte skillIndex = 0;
        buffer.ReadInt32(out tCaptainId);
        buffer.ReadByte(out skillIndex);
        Player player = GameManager.GetInstance().GetPlayer();
        OfficerHandler officerHandler = player.GetHandler(HandlerType.Officer) as OfficerHandler;
        // Grade is read before and after LevelUp so that addGrade holds the gain. For example, 120
        // before and 135 after stores 15.
        int tempGrade = officerHandler.GetOfficer(tCaptainId).grade;
        // skillIndex addresses spellList directly, so it must name a non-null slot.
        officerHandler.GetOfficer(tCaptainId).spellList[skillIndex].LevelUp();
        officerHandler.addGrade = officerHandler.GetOfficer(tCaptainId).grade -tempGrade;
        shipHouseController.ShipPropertyChange(officerHandler.GetOfficer(tCaptainId).ship, PropertyChangeSource.CaptainSkillLvUp);
        PanelManager.GetInstance().RefrushCurrentPanel();
        if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
             // Reports the officer id and the levels of the first three spell slots, so this path
             // expects at least three entries.
             DraviTraGameSDK.submitExtendData("cardskill",GameManager.GetInstance().GetPlayer().level,GameManager.GetInstance().GetPlayer().LastExp, officerHandler.GetOfficer(tCaptainId).id, officerHandler.GetOfficer(tCaptainId).spellList[0].level, officerHandler.GetOfficer(tCaptainId).spellList[1].level, officerHandler.GetOfficer(tCaptainId).spellList[2].level,0);
        }
    }

    public void FireCaptain(List<int> list)
    {
        ByteBuffer buffer = new ByteBuffer();
        // The count is written as int16, followed by each id as int32.
        buffer.WriteInt16((short)list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            buffer.WriteInt32(list[i]);
        }
        GameClientNet.NetMsg.SendMsg(1517, buffer);
    }

    public void OnFireCaptain(ByteBuffer buffer)
    {
        Player player = GameManager.GetInstance().GetPlayer();
        OfficerHandler officerHandler = player.GetHandler(HandlerType.Officer) as OfficerHandler;
        SchoolHandler schoolHandler=player.GetHandler(HandlerType.School) as SchoolHandler;
        short num;
        buffer.ReadInt16(out num);
        for (int i = 0; i < num; i++)
        {
            int id = 0;
            buffer.ReadInt32(out id);
          
            Debug.Log(" Fire  "+id);
            
            // Each retired id also clears the school handler's current officer.
            officerHandler.OfficerRetired(id);
            schoolHandler.curCaptain = null;
        }

        // Rest of the reply: int32 gold, int32 officer points, then a byte item count with a
        // uint16 item id and a uint16 amount per item. Only positive currency amounts are added to
        // the reward list.
        List<object> getItemInfo = new List<object>();

        int goldNum;
        buffer.ReadInt32(out goldNum);
        if (goldNum > 0)
        {
            Currency currency = new Currency();
            currency.type = Currency.CURRENCY_TYPE.GOLD;
            currency.restAmount = goldNum;
            getItemInfo.Add(currency);
        }

        int captainPointNum;
        buffer.ReadInt32(out captainPointNum);
        if (captainPointNum > 0)
        {
            Currency currency = new Currency();
            currency.type = Currency.CURRENCY_TYPE.CAPTAIN_POINT;
            currency.restAmount = captainPointNum;
            getItemInfo.Add(currency);
        }

        byte number;
        buffer.ReadByte(out number);
        for (int i = 0; i < number; i++)
        {
            ushort id = 0;
            buffer.ReadUInt16(out id);
            ushort num2 = 0;
            buffer.ReadUInt16(out num2);
            BackpackData backpackData = BackpackDataFactory.CreatProp(id);
            backpackData.num = num2;
            getItemInfo.Add(backpackData);
        }

        officerHandler.SelectCapList.Clear();


        // When isAcadeFireOfficer was set, no reward tip is shown and the flag is reset here.
        // Otherwise the tip appears whenever anything was gained.
        if (officerHandler.isAcadeFireOfficer)
        {
            officerHandler.isAcadeFireOfficer = false;
        }
        else
        {
            if (getItemInfo.Count > 0)
            {
                TipManager.GetInstance().ShowFireCaptainResultItem(getItemInfo);
            }
        }

       

      



        PanelManager.GetInstance().RefrushCurrentPanel();

        BasePanel currentPanel = PanelManager.GetInstance().GetCurrentPanel();

        // The ship house panel needs nothing beyond the refresh. The school and management panels
        // hide their officer operate item.
        if (currentPanel is ShipHousePanel)
        {
        }
        else if (currentPanel is SchoolPanel)
        {
            NGUITools.SetActive((currentPanel as SchoolPanel).captainOperateItem.gameObject, false);
        }
        else if (currentPanel is ManagCaptainSailorPanel)
        {
            NGUITools.SetActive((currentPanel as ManagCaptainSailorPanel).captainOperateItem.gameObject, false);
        }
    }

    public void UpgradeStar(int tCaptainId)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt32(tCaptainId);
        GameClientNet.NetMsg.SendMsg(1519, buffer);
    }

    public void OnUpgradeStar(ByteBuffer buffer)
    {
        int tCaptainId = 0;
        byte star = 0;
        buffer.ReadInt32(out tCaptainId);
        buffer.ReadByte(out star);
        Player player = GameManager.GetInstance().GetPlayer();
        OfficerHandler officerHandler = player.GetHandler(HandlerType.Officer) as OfficerHandler;
        Officer officer = officerHandler.GetOfficer(tCaptainId);
        // An unknown officer id changes nothing except the UI refresh.
        if (officer != null)
        {
            officer.star = star;
            if (officer.ship!=null)
	        {
		        officer.ship.ReSetFightProperty();
	        }
        }
        RefreshCaptainOperate();
    }
    public void OnOpenSkill(ByteBuffer buffer)
    {
        int tCaptainId = 0;
        buffer.ReadInt32(out tCaptainId);


        byte skillLocalIndex=0;
        buffer.ReadByte(out skillLocalIndex);

        Player player = GameManager.GetInstance().GetPlayer();
        OfficerHandler officerHandler = player.GetHandler(HandlerType.Officer) as OfficerHandler;
        Officer officer = officerHandler.GetOfficer(tCaptainId);
        // The byte index addresses spellList directly; a null slot is left unchanged.
        SpellForPlayer spell = officer.spellList[skillLocalIndex];
        if (spell != null)
        {
            spell.isOpen = 1;
        }
        if (officer.ship!=null)
        {
            officer.ship.ReSetFightProperty();
        }
        // Called even when the officer has no ship.
        shipHouseController.ShipPropertyChange(officer.ship, PropertyChangeSource.OpenCaptainSkill);

        RefreshCaptainOperate();

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void OnCaptainExpChange(ByteBuffer readBytes)
    {
        int captainId;
        readBytes.ReadInt32(out captainId);

        byte level;
        readBytes.ReadByte(out level);

        int exp;
        readBytes.ReadInt32(out exp);

        Officer captain = captainController.GetOfficer(captainId);
        // The old level and experience are saved as Last values before they are overwritten.
        byte lastLev = captain.level;
        captain.SetLastLVandExp(captain.level, captain.currentExp);
        captain.level = level;
        captain.currentExp = exp;

        if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            DraviTraGameSDK.submitExtendData("charexp", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, level,exp, 0, 0,0);
        }

        // Sets upgradeLevel only when the level rose. The flag is not cleared here.
        if (captain.level > lastLev)
        {
            captainController.upgradeLevel = true;
        }

        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void RefreshCaptainOperate()
    {
        BasePanel panel = PanelManager.GetInstance().GetCurrentPanel();
        if (panel != null)
        {
            // Only the first operate item and the first attribute item under the current panel are
            // refreshed.
            CaptainOperateItem captainoperate = panel.GetComponentInChildren<CaptainOperateItem>();
            if (captainoperate != null)
            {
                captainoperate.Refresh();
            }

            ShipAttributeItem shipoperate = panel.GetComponentInChildren<ShipAttributeItem>();
            if (shipoperate != null)
            {
                // Reapplies the attribute item's current value so it shows the updated stats.
                shipoperate.SetItemValue(shipoperate.GetItemValue());
            }
        }
    }
    public Officer RewardCaptain(ByteBuffer buffer, bool isNeedCaptainTip = true)
    {
        OfficerHandler officerHandler = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        ActivityController ac = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        SchoolHandler schoolHandler = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.School) as SchoolHandler;

        // Uses the same officer layout as OnGetAllCaptain, except that star is read before
        // NewOfficer. Last values stay at their field defaults here.
        int id = 0;
        buffer.ReadInt32(out id);
        short infoId = 0;
        buffer.ReadInt16(out infoId);
        byte promotionStar;
        buffer.ReadByte(out promotionStar);
        byte learnTimes;
        buffer.ReadByte(out learnTimes);
        byte rankTimes;
        buffer.ReadByte(out rankTimes);
        byte star = 0;
        buffer.ReadByte(out star);
        Officer officer = officerHandler.NewOfficer(id, infoId);
        officer.promotionStarlv = promotionStar;
        officer.learnLv = learnTimes;
        officer.rankLv = rankTimes;
        officer.star = star;
        officer.AddReceiveSkill(buffer);
        byte level = 0;
        buffer.ReadByte(out level);
        int exp = 0;
        buffer.ReadInt32(out exp);
        officer.level = level;
        officer.currentExp = exp;
        // The new officer is appended to the same list OnGetAllCaptain fills through
        // GetOfficerList.
        officerHandler.officerList.Add(officer);

        // Stored on the activity controller as the latest rewarded officer.
        ac.Reward_Captain = officer;

        // The tip shows only when no turn is playing, the caller asks for it and the school
        // handler allows it.
        if (!ac.IsPlayTurn && isNeedCaptainTip && schoolHandler.IsNeedShowCapTips)
        {
            TipManager.GetInstance().ShowAddCaptain(officer, false);
            schoolHandler.IsNeedShowCapTips = true;
        }
        // For the America area only, quality 4 and quality 5 or higher are reported under
        // different labels.
        if (AccountControl.GetInstance().GetAreaType()==AreaType.America&&officer.officerInfo.quality >= 4)
        {
            if (officer.officerInfo.quality == 4)
            {
                DraviTraGameSDK.submitExtendData("herocardA", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, infoId, 0, officer.level, 0, 0);
            }
            else
            {
                DraviTraGameSDK.submitExtendData("herocardS", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp, infoId, 0, officer.level, 0, 0);
            }
        }
        return officer;
    }

   

    public void ApplyFireCapForGoods(List<int> IdList)
    {
        ByteBuffer buffer = new ByteBuffer();
        // Same request layout as FireCaptain, but the reply is only a preview: no officer is
        // retired.
        buffer.WriteInt16((short)IdList.Count);
        for (int i = 0; i < IdList.Count; i++)
        {
            buffer.WriteInt32(IdList[i]);
        }
        GameClientNet.NetMsg.SendMsg(1527, buffer);
    }

    public void OnApplyFireCapForGoods(ByteBuffer buffer)
    {
        int goldNum;
        buffer.ReadInt32(out goldNum);
        // The reply replaces the stored preview. Goods are cleared first, then gold, officer
        // points and a byte-counted list of uint16 item id and amount are stored.
        captainController.FireOfficerGoods.Clear();
        captainController.FireOfficerGoldNum = goldNum;
        int captainPointNum;
        buffer.ReadInt32(out captainPointNum);
        captainController.FireOfficerPoint = captainPointNum;
        byte number;
        buffer.ReadByte(out number);
        for(int i=0;i<number;i++)
        {
            ushort id = 0;
            buffer.ReadUInt16(out id);
            ushort num = 0;
            buffer.ReadUInt16(out num);
            BackpackData backpackData = BackpackDataFactory.CreatProp(id);
            backpackData.num = num;
            captainController.FireOfficerGoods.Add(backpackData);
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
        TipManager.GetInstance().ShowFireCaptainItem();
    }

    public void ApplyCaptainPromote(int targetId, string consumeIds)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt32(targetId);
        // Consumed officer ids are sent as one string with an int16 length prefix.
        buffer.WriteStringByInt16(consumeIds);
        GameClientNet.NetMsg.SendMsg(1529, buffer);
    }

    public void OnApplyCaptainPromote(ByteBuffer readBytes)
    {
        int captainId;
        readBytes.ReadInt32(out captainId);
        string skills;
        readBytes.ReadStringByInt16(out skills);
        byte isProMoteSkillOpen;
        readBytes.ReadByte(out isProMoteSkillOpen);
        // Parsing ends here; the officer handler applies the skill string and the promotion-skill
        // open flag.
        captainController.OnApplyCaptainPromote(captainId, skills, isProMoteSkillOpen);
    }

    public void ApplyCaptainLearn(int captainId)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt32(captainId);

        GameClientNet.NetMsg.SendMsg(1531, buffer);
    }

    public void OnApplyCaptainLearn(ByteBuffer readBytes)
    {
        int captainId;
        readBytes.ReadInt32(out captainId);
        byte learnLv;
        readBytes.ReadByte(out learnLv);
        byte isOpen;
        readBytes.ReadByte(out isOpen);
        string skillIds;
        readBytes.ReadStringByInt16(out skillIds);
        // Parsing ends here; the officer handler applies the new learn level, open flag and skill
        // id string.
        captainController.OnApplyCaptainLearn(captainId, learnLv, isOpen, skillIds);
    }

    public void ApplyCaptainRankPromotion(int captainId, List<Officer> consumeList)
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt32(captainId);
        // Consumed officers are sent as a byte count followed by each officer's int32 id.
        buffer.WriteByte((byte)consumeList.Count);
        for (int i = 0; i < consumeList.Count; i++)
        {
            buffer.WriteInt32(consumeList[i].id);
        }
        GameClientNet.NetMsg.SendMsg(1533, buffer);
    }


    OfficerHandler captainController
    {
        get
        {
            // Resolved from the current player on each access rather than stored.
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        }
    }
}
