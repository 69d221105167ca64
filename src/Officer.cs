/*
 * Models one officer owned by the player. Its table data comes from OfficerPool by infoId, while
 * level, experience, star, promotion, learn and rank values and the spell list are filled in from
 * server messages. attackProp and hpVolumeProp are recomputed from the rank tables on every read.
 * The combined FightProperty is cached and only rebuilt by CalculateFightProperty or
 * ResetFightProperty, so callers that change rank or learn values must reset it. Spells come
 * either from a received list through AddReceiveSkill or from table defaults through
 * AddAllDefaultSpell; both end in AddOtherDefaultSkill, which appends the extra, special and
 * promotion slots.
 */
using System;
using System.Collections.Generic;
using Util;
using UnityEngine;

public class Officer : IComparable
{
    public int id;
    public int infoId;
    /// <summary>
    /// Promotion star level. Value 5 opens the promotion spell, and this value is copied into each
    /// spell's captainPrometLv when spells are created or refreshed.
    /// </summary>
    public byte promotionStarlv;
    public int pos;
    /// <summary>
    /// Warship this officer is assigned to, or null. When it is set, stat changes are pushed to it
    /// through ReSetFightProperty.
    /// </summary>
    public AbsWarship ship = null;
    public int star = 0;
    public bool isDead = false;
    public int currentExp;
    private int skillNum = 0;

    public byte level = 1;

    public bool isUpgraded = false;
    /// <summary>
    /// Level and experience from before the latest change, kept for comparison with level and
    /// currentExp. They are set together through SetLastLVandExp.
    /// </summary>
    public int LastExp = 0;
    public byte LastLv = 1;

    /// <summary>
    /// Learn count within the current rank, from 0 to 10. At 10, a rank promotion is allowed
    /// instead of further learning.
    /// </summary>
    public byte learnLv = 0;
    /// <summary>
    /// Rank level, starting at 1. Rank 11 is treated as the highest.
    /// </summary>
    public byte rankLv = 1;

    public int NeedSkillLevel;

    /// <summary>
    /// 官员属性
    /// </summary>
    FightProperty fightProperty = null;

    public List<SpellForPlayer> spellList = new List<SpellForPlayer>();

    /// <summary>
    /// Looked up from OfficerPool on every access rather than stored, so it always follows the
    /// current infoId.
    /// </summary>
    public OfficerInfo officerInfo
    {
        get
        {
            return OfficerPool.GetInfo(infoId);
        }
    }
    public CaptainRankInfo captainRankInfo
    {
        get
        {
            return OfficerPool.GetCaptainRankInfo(rankLv, officerInfo.famousQuality);
        }
    }

    public int maxStar
    {
        get
        {
            // Normal officers cap at 4 stars; every other type caps at 5.
            if (officerInfo.captainTypeId == OfficerType.NORMAL)
            {
                return 4;
            }
            else
            {
                return 5;
            }
        }
    }

    public bool IsMaxLevel
    {
        get
        {
            // The cap moves with the player. With the player at level 20, an officer counts as max
            // level from level 30.
            if (level >= GameManager.GetInstance().GetPlayer().level+10 )
            {
                return true;
            }
            return false;
        }
    }

    public int nextExp
    {
        get
        {
            // Experience needed for the current level, or 0 when the table has no row for it.
            OfficerExpInfo captainExpInfo= OfficerPool.GetCaptainExpInfo(level);
            if (captainExpInfo != null)
            {
                return captainExpInfo.exp;
            }
            return 0;
        }
    }

    /// <summary>
    /// 满级的攻击力属性
    /// </summary>
    public int attackProp
    {
        get
        {
            // Sums base attack, the promotion bonus of every completed rank, 10 learn steps for
            // each completed rank and learnLv steps for the current rank. For rankLv 3 and learnLv
            // 4: base + promoteAttack of ranks 1 and 2 + 10 × lvAddAttack of rank 1 + 10 ×
            // lvAddAttack of rank 2 + 4 × lvAddAttack of rank 3.
            int total = officerInfo.basePropAttack;
            for (int i = 1; i <= rankLv; i++)
            {
                // The current rank's own promotion bonus is not counted until the officer moves
                // past that rank.
                if (i != rankLv)
                {
                    total+= OfficerPool.GetCaptainRankInfo((byte)i, officerInfo.famousQuality).promoteAttack;
                }
                int learntime = 10;
                if (i==rankLv)
                {
                    learntime = learnLv;
                }
                for (int j = 0; j < learntime; j++)
                {
                    total+= OfficerPool.GetCaptainRankInfo((byte)i, officerInfo.famousQuality).lvAddAttack;
                }
            }
            return total;
        }
    }

    /// <summary>
    /// 满级耐久属性
    /// </summary>
    public int hpVolumeProp
    {
        get
        {
            // Same accumulation as attackProp, using the hp columns of the rank table.
            int total = officerInfo.basePropHp;
            for (int i = 1; i <= rankLv; i++)
            {
                if (i != rankLv)
                {
                    total += OfficerPool.GetCaptainRankInfo((byte)i, officerInfo.famousQuality).promoteHp;
                }
                int learntime = 10;
                if (i == rankLv)
                {
                    learntime = learnLv;
                }
                for (int j = 0; j < learntime; j++)
                {
                    total += OfficerPool.GetCaptainRankInfo((byte)i, officerInfo.famousQuality).lvAddHp;
                }
            }
            return total;
        }
    } 

    /// <summary>
    /// 可以进学校
    /// </summary>
    public bool IsLearnEnable
    {
        get
        {
            // True while learning can continue: rank below 11 and fewer than 10 learns at this
            // rank.
            if (rankLv<11&&learnLv<10)
            {
                return true;
            }
            return false;
        }
    }
    /// <summary>
    /// 可以进阶
    /// </summary>
    public bool IsPromoteRankEnable
    {
        get
        {
            // Promotion needs all 10 learns of the current rank and a rank below 11. It is
            // therefore never true at the same time as IsLearnEnable.
            if (rankLv < 11 && learnLv == 10)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 是否是最大进阶等级
    /// </summary>
    public bool isMaxRankLv
    {
        get
        {
            if (rankLv==11)
            {
                return true;
            }
            return false;
        }
    }

    public void SetLastLVandExp(byte lv, int exp)
    {
        this.LastLv = lv;
        this.LastExp = exp;
    }

    public int grade
    {
        get
        {
            // Starts from the table score and adds a score for each open ordinary spell. That
            // score is a base score plus a per-level score for each level above 1, both chosen by
            // promotionStarlv. A level 3 spell adds base + 2 × up score.
            int total = officerInfo.captainScore;
            foreach (SpellForPlayer spell in spellList)
            {
                if (spell != null && spell.isOpen == 1 && spell.captainSpellType == CaptainSpellType.NONE)
                {
                    total += spell.spellInfo.GetPrometionBaseScore(promotionStarlv) + spell.spellInfo.GetPrometionUpScore(promotionStarlv) * (spell.level - 1);
                }
            }
            return total;
        }
    }


    /// <summary>
    /// 获得战舰的最终属性
    /// </summary>
    public FightProperty GetFightProperty()
    {
        // Built lazily on first request and then reused. Later changes to rank, learn level or
        // spells stay invisible here until a recalculation.
        if (fightProperty == null)
        {
            CalculateFightProperty();
        }
        return fightProperty;
    }

    public void ResetFightProperty()
    {
        // Rebuilds first so that the ship reads the new values when it resets.
        CalculateFightProperty();
        if (ship!=null)
        {
            ship.ReSetFightProperty();
        }
    }
    public void CalculateFightProperty()
    {
        // A fresh object replaces the cached one, so no earlier bonus carries over.
        fightProperty = new FightProperty();
        fightProperty.atk = attackProp;
        fightProperty.hpVolume = hpVolumeProp;

        List<SpecialProperty> specialPropList = officerInfo.GetSpecialPropList();
        //官员特殊属性
        for (int count = 0; count < specialPropList.Count; count++)
        {
            int addProp = specialPropList[count].addPropertyValue;
            // Adds this property's promotion bonus from every completed rank below the current
            // one. The loop variable shadows the field, so the bound uses this.rankLv.
            for (int rankLv = 1; rankLv < this.rankLv; rankLv++)
            {
                SpecialProperty specialProperty = OfficerPool.GetCaptainRankInfo((byte)rankLv,officerInfo.famousQuality).GetPromoteAddSpecialProperty(specialPropList[count].propertyId);
                // Ranks whose table gives no bonus for this property are skipped.
                if (specialProperty==null)
                {
                    continue;
                }
               
                addProp += specialProperty.addPropertyValue;
            }

            // Property ids outside these six cases add nothing.
            switch ((FightPropertyType)specialPropList[count].propertyId)
            {
                case FightPropertyType.atk:
                    fightProperty.atk += addProp;
                    break;
                case FightPropertyType.healthVolume:
                    fightProperty.hpVolume +=addProp;
                    break;
                case FightPropertyType.crit:
                    fightProperty.crit += addProp;
                    break;
                case FightPropertyType.resistCrit:
                    fightProperty.resistCrit += addProp;
                    break;
                case FightPropertyType.hit:
                    fightProperty.hit += addProp;
                    break;
                case FightPropertyType.dodge:
                    fightProperty.dodge += addProp;
                    break;
            }
            
        }
    }

    public int GetSpecialProp(int index)
    {
        // Returns the same value CalculateFightProperty adds for the special property at this
        // index. An index past the end of the list gives 0.
        if (officerInfo.GetSpecialPropList().Count > index)
        {
            SpecialProperty specialProp = officerInfo.GetSpecialPropList()[index];
            int addProp = specialProp.addPropertyValue;
            for (int rankLv = 1; rankLv < this.rankLv; rankLv++)
            {
                SpecialProperty specialProperty = OfficerPool.GetCaptainRankInfo((byte)rankLv, officerInfo.famousQuality).GetPromoteAddSpecialProperty(specialProp.propertyId);
                if (specialProperty == null)
                {
                    continue;
                }
               
                addProp += specialProperty.addPropertyValue;
            }


            return addProp;
            
        }
        return 0;
    }

    /// <summary>
    /// 获得添加了普通技能的技能列表
    /// </summary>
    /// <returns></returns>
    public List<SpellForPlayer> GetEquipSpellListNoSpecial()
    {
        // Keeps only non-null, open ordinary spells, dropping the special and promotion slots. The
        // local list shadows the field.
        List<SpellForPlayer> spellList = new List<SpellForPlayer>();
        foreach (SpellForPlayer spell in this.spellList)
        {
            if (spell != null && spell.captainSpellType == CaptainSpellType.NONE && spell.isOpen == 1)
            {
                spellList.Add(spell);
            }
        }
        return spellList;
    }

    /// <summary>
    /// 获得添加了普通技能和特殊技能的列表
    /// </summary>
    /// <returns></returns>
    public List<SpellForPlayer> GetEquipSpellList()
    {
        // Includes open spells of every type; closed and null slots are dropped.
        List<SpellForPlayer> spellList = new List<SpellForPlayer>();
        foreach (SpellForPlayer spell in this.spellList)
        {
            if (spell != null && spell.isOpen == 1)
            {
                spellList.Add(spell);
            }
        }
        return spellList;
    }
    public void Dead(bool b)
    {
        // Always marks the officer dead and plays the death sound. The fight panel is told only
        // when the officer has a ship and b is true.
        isDead = true;
        if (ship != null && b)
        {
            FightPanel fightPanel = PanelManager.GetInstance().GetPanel(Config.FightPanel) as FightPanel;

            if (fightPanel != null)
            {
                fightPanel.CaptainDead(this);
            }
        }
        AudioClip clip = MusicManager.instance.Play(AudioConfig.captainDie, null);
    }

    public SpellForPlayer GetSpecialSkill()
    {
        // Rebuilds the equipped list on each access and returns the first open special spell, or
        // null.
        for (int i = 0; i < GetEquipSpellList().Count; i++)
        {
            if (GetEquipSpellList()[i].captainSpellType== CaptainSpellType.SPECIAL)
            {
                return GetEquipSpellList()[i];
            }
        }
        return null;
    }
    public SpellForPlayer GetPromoteSkill()
    {
        // Returns null while the promotion spell is still closed, because closed spells are not in
        // the equipped list.
        List<SpellForPlayer> spellList = GetEquipSpellList();
        foreach (SpellForPlayer spell in spellList)
        {
            if (spell.captainSpellType == CaptainSpellType.PROMOTE)
            {
                return spell;
            }
        }
        return null;
    }
    /// <summary>
    /// 获得队员技能List
    /// </summary>
    /// <returns></returns>
    public List<SpellForPlayer> GetCaptianSkillListNoSpecial()
    {
        List<SpellForPlayer> list = new List<SpellForPlayer>();
        for (int i = 0; i < spellList.Count; i++)
        {
            // Ordinary spells are returned whether they are open or closed.
            if (spellList[i].captainSpellType== CaptainSpellType.NONE)
            {
                list.Add(spellList[i]);
            }
        }
        return list;
    }

    /// <summary>
    /// 队员的技能是否有可升级的
    /// </summary>
    /// <returns></returns>
    public bool CanSkillLvUp()
    {
        // Returns true as soon as any ordinary spell reports it can level up for this officer.
        for (int i = 0; i < GetCaptianSkillListNoSpecial().Count; i++)
        {
            if (GetCaptianSkillListNoSpecial()[i].CanLvUp(this) == true)
            {
                return true;
            }
        }

        return false;
    }


    public bool IsOpenPrometionSkill
    {
        get
        {
            // Both this property and IsMaxPrometionLv test for promotion star level 5.
            if (promotionStarlv==5)
            {
                return true;
            }
            return false;
        }
    }

    public bool IsMaxPrometionLv
    {
        get
        {
            if (promotionStarlv==5)
            {
                return true;
            }
            return false;
        }
    }
    public void AddReceiveSkill(ByteBuffer buffer)
    {
        // Layout: a byte count, then for each entry an int16 spell id. Only when the id is
        // non-zero does it carry an isOpen byte and a level byte. A zero id consumes just its two
        // bytes, adds no entry and logs an error.
        byte skillNum = 0;
        buffer.ReadByte(out skillNum);
        for (int i = 0; i < skillNum; i++)
        {
            short skill_id;
            buffer.ReadInt16(out skill_id);
            if (skill_id != 0)
            {
                byte isOpen_;
                buffer.ReadByte(out isOpen_);
                byte skill_lv;
                buffer.ReadByte(out skill_lv);
                AddReceiveSpellInList(skill_id, isOpen_, skill_lv);
            }
            else
            {
                if (officerInfo != null)
                {
                    Debug.LogError("skillId = 0, captainInfoId = " + officerInfo.id);
                }
            }
        }
        // Default slots are appended after the received ones, so received spells keep the lowest
        // indices.
        AddOtherDefaultSkill();
    }

    public void AddReceiveSpellInList(int ID, byte isOpen, byte level)
    {
        if (ID != 0)
        {
            // When the factory returns null, a null entry is still appended, so readers of
            // spellList must allow null entries.
            SpellForPlayer spell = SpellFactory.CreatSpell(ID);
            if (spell!=null)
            {
                spell.level = level;
                spell.id = ID;
                spell.isOpen = isOpen;
                spell.captainPrometLv = promotionStarlv;
            }
            
            spellList.Add(spell);
        }
        else
            spellList.Add(null);
    }

    public void UpdateSpell(byte index,int id)
    {
        
        // Out-of-range indices are ignored. An existing spell only has its id replaced, keeping
        // its level and open state. An empty slot gets a new open level-1 spell unless the factory
        // returns null.
        if (index < spellList.Count)
        {
            if (spellList[index]!=null)
            {
                spellList[index].id = id;
            }
            else
            {
                 SpellForPlayer spell= SpellFactory.CreatSpell(id);
                if (spell == null)
                {
                    return;
                }
                spell.id= id;
                spell.isOpen = 1;
                spell.level = 1;
                spell.captainPrometLv = promotionStarlv;
                spellList[index] = spell;
            }
          
        }
    }

    public SpellForPlayer GetSpell(int Id)
    {
        for (int i = 0; i < spellList.Count; i++)
        {
            if (spellList[i] != null && spellList[i].id==Id)
            {
                return spellList[i];
            }
        }
        return null;
    }

    public SpellInfo GetSpellInfo(int Id)
    {
        if (Id!=0)
        {
            SpellInfo spell = SpellPool.GetInfo(Id);
            return spell;
        }
        else
        {
            return null;
        }
    }

    public SpellForPlayer GetSpellForPlayer(int Id)
    {
        if (Id!= 0)
        {
            // Creates a fresh spell for the id. Id 0 gives null, and the factory may also return
            // null.
            SpellForPlayer spell = SpellFactory.CreatSpell(Id);
            if (spell != null)
            {
                spell.id = Id;
            }
            return spell;
        }
        else
        {
            return null;
        }
    }

    public void AddAllDefaultSpell()
    {
        // The second spell is added open at level 1 when the table defines one. A null from the
        // factory is still appended.
        if (officerInfo.secondSpellId != 0)
        {
            SpellForPlayer spell1 = GetSpellForPlayer(officerInfo.secondSpellId);
            if (spell1!=null)
            {
                spell1.isOpen = 1;
                spell1.level = 1;
                spell1.captainPrometLv = promotionStarlv;
            }
            spellList.Add(spell1);
        }
        AddOtherDefaultSkill();
    }

    public void AddOtherDefaultSkill()
    {
        // The target slot count is 3 for non-normal officers of quality 5 or more, otherwise 2.
        // The loop adds only the slots the list lacks, all closed at level 1. With 1 spell and
        // target 2 it adds the third spell; with 1 and target 3, the third then the fourth; with 2
        // and target 3, the fourth; at or above the target, nothing.
        int startnum = 2;
        if (officerInfo.captainTypeId == OfficerType.NORMAL)
        {
            startnum = 2;
        }
        else
        {
            if (officerInfo.quality>=5)
            {
                startnum = 3;
            }
            else
            {
                startnum = 2;
            }
        }
        int num = spellList.Count;
        for (int i = 0; i < startnum-num; i++)
        {
            if (i==0&& spellList.Count<2)
            {
                SpellForPlayer spell2 = GetSpellForPlayer(officerInfo.thirdSpellId);
                if (spell2!=null)
                {
                    spell2.isOpen = 0;
                    spell2.level = 1;
                    spell2.captainPrometLv = promotionStarlv;
                    spellList.Add(spell2);
                }
            }
            else if (i == 0 && spellList.Count ==2)
            {
                SpellForPlayer spell = GetSpellForPlayer(officerInfo.forthSpellId);
                if (spell!=null)
                {
                    spell.isOpen = 0;
                    spell.level = 1;
                    spell.captainPrometLv = promotionStarlv;
                    spellList.Add(spell);
                }
            }
           
            if (i == 1)
            {
                SpellForPlayer spell3 = GetSpellForPlayer(officerInfo.forthSpellId);
                if (spell3!=null)
                {
                    spell3.isOpen = 0;
                    spell3.level = 1;
                    spell3.captainPrometLv = promotionStarlv;
                    spellList.Add(spell3);
                }
            }
        }

        // The special spell is always added open and tagged SPECIAL.
        SpellForPlayer spell4 = GetSpellForPlayer(officerInfo.specialSpellId);
        if (spell4!=null)
        {
            spell4.isOpen = 1;
            spell4.level = 1;
            spell4.captainSpellType = CaptainSpellType.SPECIAL;
            spell4.captainPrometLv = promotionStarlv;
            spellList.Add(spell4);
        }
        
        // The promotion spell is tagged PROMOTE and starts open only at promotion star level 5.
        // OpenPromoteSkill opens it later.
        SpellForPlayer spell5 = GetSpellForPlayer(officerInfo.promotionFiveLevelSpell);
        if (spell5!=null)
        {
            spell5.captainPrometLv = promotionStarlv;
            if (IsMaxPrometionLv)
            {
                spell5.IsOpen = true;
            }
            else
            {
                spell5.IsOpen = false;
            }
            spell5.captainSpellType = CaptainSpellType.PROMOTE;
            spellList.Add(spell5);
        }
    }

    public void InitSkillForIDs(List<int> SkillId)
    {
        // Each id yields an open spell appended in order. Level is not set here.
        for (int i = 0; i < SkillId.Count; i++)
        {
            SpellForPlayer spell = GetSpellForPlayer(SkillId[i]);
            spell.isOpen = 1;
            spell.captainPrometLv = promotionStarlv;
            spellList.Add(spell);
        }
    }

    public byte GetSkillIndex(int id)
    {
        // Returns the index of the first spell with this id. Returns 0 both for slot 0 and when
        // the id is not found.
        for (byte i = 0; i < spellList.Count; i++)
        {
            if (spellList[i] != null && spellList[i].id == id)
            {
                return i;
            }
        }
        return 0;
    }
    public void CopySkill(List<SpellForPlayer> skillList,byte promotionLv)
    {
        // Copies by position, so spellList must already hold at least as many non-null entries as
        // skillList.
        for (int i = 0; i < skillList.Count; i++)
        {

          
            spellList[i].id = skillList[i].id;
            spellList[i].isOpen = skillList[i].isOpen;
            spellList[i].level = skillList[i].level;
            spellList[i].captainPrometLv = promotionLv;
        }
    }

    public void OpenPromoteSkill()
    {
        // Opens only the first promotion spell found.
        for (int i = 0; i < spellList.Count; i++)
        {
            if (spellList[i] != null && spellList[i].captainSpellType== CaptainSpellType.PROMOTE)
            {
                spellList[i].isOpen = 1;
                break;
            }
        }
    }
    public void RefreshSkill(byte promotionLv)
    {
        // Keeps every spell's promotion level in step with the officer's, skipping null slots.
        foreach (var item in spellList)
        {
            if (item == null)
            {
                continue;
            }
            item.captainPrometLv = promotionLv;
        }
    }
    /// <summary>
    /// 实现排序的方法
    /// </summary>
    /// <param name="obj"></param>
    /// <returns></returns>
    public int CompareTo(object obj)
    {
        // Compares the other officer to this one, which gives descending order: higher quality
        // first, then higher level, then higher table score, then higher id. This officer at
        // quality 5 against another at quality 4 yields 4.CompareTo(5) = -1, so it sorts first.
        Officer otherCaptain = (Officer)obj;

        if (officerInfo.quality == otherCaptain.officerInfo.quality)
        {
            
            if (otherCaptain.level == level)
            {
                if (otherCaptain.officerInfo.captainScore == officerInfo.captainScore)
                {
                    return otherCaptain.id.CompareTo(id);
                    
                }
                else
                {
                    return otherCaptain.officerInfo.captainScore.CompareTo(officerInfo.captainScore);
                }
            }
            else
            {
                return (otherCaptain.level.CompareTo(level));
            }
        }
        else
        {
            return (otherCaptain.officerInfo.quality.CompareTo(officerInfo.quality));
        }
    }
}
