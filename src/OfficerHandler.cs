/*
 * Keeps the player's officer roster and the working selections the officer screens build up:
 * captains picked as material for a star promotion, captains picked for a rank promotion, and
 * captains ticked for firing. Item views and panels read and change these lists. The Apply methods
 * then send a request through OfficerAction, and the matching On methods apply the result to the
 * roster. They remove consumed captains, reset ship fight values, recompute spell buffs for all
 * warships and redraw the current panel. The warship and ship house controllers are looked up
 * through GameManager on every access rather than stored.
 */
using System;
using System.Collections.Generic;

public class OfficerHandler : IHandler
{
    /// <summary>
    /// Fetched from the player on each access, so it reflects whichever handler is registered at
    /// that moment.
    /// </summary>
    WarshipController warshipController { get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController; } }
    ShipHouseController shipHouseController { get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController; } }
    private Player player;
    public bool isEnd= false;

    /// <summary>
    /// Captains chosen as material for a star promotion; GetConsumeCaptainList keeps it limited to
    /// one infoId, and GetConsumeCaptainIdStr turns it into the id string that is sent.
    /// </summary>
    List<Officer> consumeOfficerList = new List<Officer>();
    /// <summary>
    /// The full roster; every lookup and filter in this class scans it front to back.
    /// </summary>
    public List<Officer> officerList = new List<Officer>();
    /// <summary>
    /// Captains chosen as material for a rank promotion, trimmed by CheckRankConsumeOfficer and
    /// sent as is by ApplyCaptainRankPromotion.
    /// </summary>
    List<Officer> rankConsumeOfficerList = new List<Officer>();
    public List<BackpackData> FireOfficerGoods = new List<BackpackData>();
    /// <summary>
    /// Captains ticked for firing; list rows add and remove entries through their check toggles.
    /// </summary>
    public List<Officer> SelectCapList = new List<Officer>();
    public Officer curOfficer;
    /// <summary>
    /// Target of a star promotion; it must be set before GetConsumeCaptainIdStr or
    /// ApplyCaptainPromote, which read its star level.
    /// </summary>
    public Officer prometeTargetOfficer;
    /// <summary>
    /// Target of a rank promotion; CheckRankConsumeOfficer reads its rank info, so it must be set
    /// before that call.
    /// </summary>
    public Officer promoteRankOfficer;

    public bool isSelectPromoteRankCaptain = false;
    public bool isSelectCaptainExercose = false;
    public int FireOfficerGoldNum;
    public int FireOfficerPoint;
    public int addGrade = 0;
    public bool isAcadeFireOfficer = false;
    public int CurIndex = 0;
    public bool upgradeLevel = false;
    public int AddExp = 0;
    public bool isLearning;

    public HandlerType GetHanderType()
    {
        return HandlerType.Officer;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;        
    }

    public bool IsEnd()
    {
        return isEnd;
    }

    /// <summary>
    /// Expects the id to be in the roster, since the result of GetOfficer is dereferenced. The
    /// ship's fight values are reset and its captain cleared before spell buffs are recomputed, so
    /// the new buffs no longer include this captain.
    /// </summary>
    public void OfficerRetired(int id)
    {
        var back = GetOfficer(id);
        if (back.ship != null)
        {
            back.ship.ReSetFightProperty();
            back.ship.SetCaptain(null);
            WarshipController.RefreshSpellBuff(warshipController.GetWarshipList(true),warshipController.GetInTeamWarShip());
            back.ship = null;
        }
        officerList.Remove(back);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public List<Officer> GetOfficerList()
    {
        return officerList;
    }

    /// <summary>
    /// Creates a bare officer with only the two ids set; no other state is filled.
    /// </summary>
    public Officer NewOfficer(int id, int infoid)
    {
        Officer officer = new Officer();
        officer.id = id;
        officer.infoId = infoid;
        return officer;
    }

    /// <summary>
    /// Builds the captain carried by an enemy ship description; an enemyCaptain of 0 means none and
    /// yields null. The same value serves as both id and infoId, and the first default spell takes
    /// the ship's spellLevel.
    /// </summary>
    public Officer NewOfficerByInfo(WarshipInfo info)
    {
        if (info.enemyCaptain != 0)
        {
            var officer = NewOfficer(info.enemyCaptain,info.enemyCaptain);
            officer.AddAllDefaultSpell();
            if (officer.spellList[0] != null)
            {
                officer.spellList[0].level = info.spellLevel;
            }
            return officer;
        }
        return null;
    }

    /// <summary>
    /// Linear search that returns the first match, or null when no officer has that id.
    /// </summary>
    public Officer GetOfficer(int id)
    {
        for (int i = 0; i < officerList.Count; i++)
        {
            if (officerList[i].id == id)
            {
                return officerList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Officers not assigned to any ship, in roster order.
    /// </summary>
    public List<Officer> GetNoEquipCaptainList()
    {
        var captainList = new List<Officer>();
        for (int i = 0; i < officerList.Count; i++)
        {
            if (officerList[i].ship == null)
            {
                captainList.Add(officerList[i]);                
            }
        }
        return captainList;
    }

    public bool ContainsCaptain(Officer captain)
    {
        return officerList.Contains(captain);
    }

    public int GetRefreshSkillNeedNum()
    {
        return 5;
    }

    /// <summary>
    /// Compares officerInfo.nationality with the enum's integer value.
    /// </summary>
    public List<Officer> GetOfficerForCountry(CaptainCountry country)
    {
        var captainList = new List<Officer>();
        for (int i = 0; i < officerList.Count; i++)
        {
            if (officerList[i].officerInfo.nationality == (int)country)
            {
                captainList.Add(officerList[i]);
            }            
        }
        return captainList;
    }

    /// <summary>
    /// Adds every unassigned officer of the given quality to SelectCapList and skips those already
    /// there, so repeated calls add no duplicates.
    /// </summary>
    public void AddSelectCaptainByLv(CaptainQualityType quality)
    {
        for (var i = 0; i < officerList.Count; i++)
        {
            //把所有没装备军官都列入供选择队列军官中　如果是已经选择的　则不加
            if ((int) quality == officerList[i].officerInfo.quality && !SelectCapList.Contains(officerList[i]) && officerList[i].ship == null)
            {
                SelectCapList.Add(officerList[i]);
            }
        }
    }

    /// <summary>
    /// Removes all officers of the given quality from SelectCapList, whether or not they are
    /// assigned to a ship.
    /// </summary>
    public void RemoveSelectCaptainByLv(CaptainQualityType quality)
    {
        for (var i = 0; i < officerList.Count; i++)
        {
            if ((int) quality == officerList[i].officerInfo.quality && SelectCapList.Contains(officerList[i]))
            {
                SelectCapList.Remove(officerList[i]);
            }
        }
    }

    /// <summary>
    /// Adds only when absent, so the list never holds the same captain twice.
    /// </summary>
    public void AddConsumeCaptain(Officer captain)
    {
        if (consumeOfficerList.Contains(captain) == false)
        {
            consumeOfficerList.Add(captain);
        }
    }

    public void RemoveConsumeCaptain(Officer captain)
    {
        if (consumeOfficerList.Contains(captain))
        {
            consumeOfficerList.Remove(captain);
        }
    }

    /// <summary>
    /// 获取已经选择消耗的相同军官列表
    /// </summary>
    /// <param name="sameCapInfoId"></param>
    /// <returns></returns>
    public List<Officer> GetConsumeCaptainList(int sameCapInfoId)
    {
        // Discards the whole selection when its first entry has another infoId, so the list only
        // ever holds captains of one kind; e.g. after picking copies of infoId 7, a call with 9
        // returns an empty list.
        if (consumeOfficerList.Count > 0)
        {
            if (consumeOfficerList[0].infoId != sameCapInfoId)
            {
                consumeOfficerList.Clear();  
            }
        }
        return consumeOfficerList;
    }

    /// <summary>
    /// Joins the ids of the first needNum selected captains with '$'; e.g. a need of 3 with
    /// selected ids 7, 9 and 12 gives "7$9$12". needNum depends on the target's current star level.
    /// </summary>
    public string GetConsumeCaptainIdStr()
    {
        var needNum = prometeTargetOfficer.officerInfo.GetPromoteNeedCaptainNum(prometeTargetOfficer.promotionStarlv);
        string captainIdStr = string.Empty;
        for (int i = 0; i < needNum; i++)
        {
            if (i < consumeOfficerList.Count)
            {
                captainIdStr += consumeOfficerList[i].id;
                if (i != needNum - 1)
                {
                    captainIdStr += '$';
                }
            }
        }
        return captainIdStr;
    }

    /// <summary>
    /// 获取同名军官
    /// </summary>
    /// <param name="captainInfoId"></param>
    /// <returns></returns>
    public List<Officer> GetSameNameCaptain(int captainInfoId, int captainId)
    {
        var captainList = new List<Officer>();
        foreach (var captain in officerList)
        {
            if (captainId != captain.id && captain.infoId == captainInfoId && captain.ship == null)
            {
                captainList.Add(captain);
            }
        }
        return captainList;
    }

    /// <summary>
    /// 获取同名军官
    /// </summary>
    /// <param name="captainId"></param>
    /// <returns></returns>
    public List<Officer> GetSameNameCaptainNew(int captainId)
    {
        var captainList = new List<Officer>();
        // Walks the roster backwards, so matches are collected in reverse roster order; captainId
        // is compared with infoId.
        for (int i = officerList.Count-1; i >= 0; i--)
		{
             var captain = officerList[i];
             if (captain.infoId == captainId)
             {
                 captainList.Add(captain);
             }
		}
        var officer = new Officer();
        // Bubble sort by level, lowest first. The strict comparison keeps equal levels in their
        // collected order. Example: levels 5, 2, 8 end as 2, 5, 8.
        if (captainList.Count > 1)
        {
            for (var i = captainList.Count; i > 0; i--)
            {
                for (var j = 0; j < i - 1; j++)
                {
                    if (captainList[j].level > captainList[j + 1].level)
                    {
                        officer = captainList[j];
                        captainList[j] = captainList[j + 1];
                        captainList[j + 1] = officer;
                    }
                }
            }
        }
        return captainList;
    }

    /// <summary>
    /// 获取军衔提升队列
    /// </summary>
    /// <returns></returns>
    public List<Officer> GetPromoteRankCaptainList()
    {
        var rankCaptainList = new List<Officer>();
        foreach (var captain in officerList)
        {
            // Quality 4 and above qualifies for rank promotion here; the exercise list below
            // requires 5 and above.
            if (captain.officerInfo.quality >= 4)
            {
                rankCaptainList.Add(captain);                
            }
        }
        return rankCaptainList;
    }

    /// <summary>
    /// 获取军官训练队列
    /// </summary>
    /// <returns></returns>
    public List<Officer> GetExerciseCaptainList()
    {
        var exeriseCaptainList = new List<Officer>();
        foreach (var captain in officerList)
        {
            if (captain.officerInfo.quality >= 5)
            {
                exeriseCaptainList.Add(captain);
            }
        }
        return exeriseCaptainList;
    }


    /// <summary>
    /// Sends the target id and the '$'-joined consumed ids; OnApplyCaptainPromote applies the
    /// result.
    /// </summary>
    public void ApplyCaptainPromote(int targetId)
    {
        OfficerAction.GetInstance().ApplyCaptainPromote(targetId, GetConsumeCaptainIdStr());
    }

    /// <summary>
    /// Raises the star level by one, opens the promotion skill when the new level is the maximum,
    /// and rebuilds the skills for that level before the consumed captains are removed.
    /// </summary>
    public void OnApplyCaptainPromote(int targetId, string consumeIds, byte isProMoteSkillOpen)
    {
        var captain = GetOfficer(targetId);
        if (captain != null)
        {
            captain.promotionStarlv++;
            if (captain.IsMaxPrometionLv)
            {
                captain.OpenPromoteSkill();
            }
            captain.RefreshSkill(captain.promotionStarlv);
        }
        // Consumed captains leave the roster, and the selection is cleared so the next promotion
        // starts empty.
        if (string.IsNullOrEmpty(consumeIds) == false)
        {
            RemoveConsumedCaptains(consumeIds);
            consumeOfficerList.Clear();
        }
        if (captain.ship != null)
        {
            captain.ship.ReSetFightProperty();
        }
        MusicManager.instance.Play(AudioConfig.UI_CaptainLevelUP);
        // Buffs are recomputed for all ships once the captain's new star level is in place.
        WarshipController.RefreshSpellBuff(warshipController.GetWarshipList(true), warshipController.GetInTeamWarShip());
        PanelManager.GetInstance().RefrushCurrentPanel();
        TipManager.GetInstance().ShowPromotionSucessTip();
        if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            // Reports both the new star level and the previous one, derived as promotionStarlv -
            // 1.
            DraviTraGameSDK.submitExtendData(
                "cardpromote1", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp,
                captain.id, captain.promotionStarlv, captain.promotionStarlv - 1, 0, 0);
        }
    }

    /// <summary>
    /// isLearning is raised before the request; OnApplyCaptainLearn handles the result.
    /// </summary>
    public void ApplyCaptainLearn(int captainId)
    {
        isLearning = true;
        OfficerAction.GetInstance().ApplyCaptainLearn(captainId);
    }

    public void OnApplyCaptainLearn(int captainId, byte captainLearnLv, byte captainRankLv, string consumeIds)
    {
        var captain = GetOfficer(captainId);
        // Snapshot of infoId, learnLv and rankLv, taken before they are overwritten, so the tips
        // can compare old and new values.
        var preCaptain = new Officer();
        preCaptain.infoId = captain.infoId;
        preCaptain.learnLv = captain.learnLv;
        preCaptain.rankLv = captain.rankLv;
        captain.learnLv = captainLearnLv;
        captain.rankLv = captainRankLv;
        if (string.IsNullOrEmpty(consumeIds) == false)
        {
            RemoveConsumedCaptains(consumeIds);
            rankConsumeOfficerList.Clear();
        }
        captain.ResetFightProperty();
        // A learn level of 0 is treated as a rank change and shows the rank tip; any other value
        // goes to the school panel, and only if that panel is open.
        if (captainLearnLv == 0)
        {
            MusicManager.instance.Play(AudioConfig.Build_Academy);
            TipManager.GetInstance().ShowCaptainPromoteRankTip(captain, preCaptain);
        }
        else //只是成长值提升
        {
            MusicManager.instance.Play(AudioConfig.UI_Award_BT);
            var panel = PanelManager.GetInstance().GetPanel(Config.SchoolPanel) as SchoolPanel;
            if (panel != null)
            {
                panel.AddTextPropShow(captain, preCaptain);
            }
        }
        PanelManager.GetInstance().RefrushCurrentPanel();
        if (AccountControl.GetInstance().GetAreaType() == AreaType.America)
        {
            DraviTraGameSDK.submitExtendData(
                "cardpromote2", GameManager.GetInstance().GetPlayer().level, GameManager.GetInstance().GetPlayer().LastExp,
                captain.infoId, captain.learnLv, preCaptain.learnLv, captain.rankLv, 0);
        }       
    }

    public void ApplyCaptainRankPromotion(int captainId)
    {
        OfficerAction.GetInstance().ApplyCaptainRankPromotion(captainId, rankConsumeOfficerList);
    }

    /// <summary>
    /// Parses each '$'-separated id and removes the first roster entry with that id. Ids not in the
    /// roster are ignored, and a non-numeric part makes Int32.Parse throw. The break right after
    /// Remove is required, because changing a List inside foreach makes the loop's next step throw.
    /// </summary>
    public void RemoveConsumedCaptains(string consumeIds)
    {
        var strIdArray = consumeIds.Split('$');
        for (var i = 0; i < strIdArray.Length; i++)
        {
            var id = Int32.Parse(strIdArray[i]);
            foreach (var captain in officerList)
            {
                if (captain.id == id)
                {
                    officerList.Remove(captain);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// True when at least one unassigned officer has the same nationality as the ship.
    /// </summary>
    public bool IsHaveCaptainEquipShip(AbsWarship ship)
    {
        // This local list of unassigned officers hides the field of the same name.
        var officerList = GetNoEquipCaptainList();
        foreach (var captain in officerList)
        {
            if (captain.officerInfo.nationality == ship.warshipInfo.nationality)
            {
                return true;
            }
        }
        return false;
    }

    public List<Officer> GetRankConsumeOfficerList()
    {
        return rankConsumeOfficerList;
    }

    public void AddRankConsumeOfficer(Officer officer)
    {
        if (rankConsumeOfficerList.Contains(officer) == false)
        {
            rankConsumeOfficerList.Add(officer);
        }
    }

    public void RemoveRankConsumeOfficer(Officer officer)
    {
        if (rankConsumeOfficerList.Contains(officer))
        {
            rankConsumeOfficerList.Remove(officer);
        }
    }

    /// <summary>
    /// Drops the oldest selections from the front until the count fits rankNeedKa of
    /// promoteRankOfficer; e.g. five selected against a need of 3 removes the first two.
    /// </summary>
    public void CheckRankConsumeOfficer()
    {
        while (rankConsumeOfficerList.Count > promoteRankOfficer.captainRankInfo.rankNeedKa)
        {
            rankConsumeOfficerList.RemoveAt(0);
        }
    }

    /// <summary>
    /// Removes only the first officer with that id; the break avoids continuing a foreach over a
    /// changed list.
    /// </summary>
    public void RemoveFateCaptain(int captainId)
    {
        foreach (var captain in officerList)
        {
            if (captain.id == captainId)
            {
                officerList.Remove(captain);
                break;
            }
        }
    }
}
