/*
 * Holds the logical state of one warship and derives its combat stats, rage and spell use.
 * ReSetFightProperty rebuilds fightProperty from the table stats plus units, captain, sailors,
 * souls, reform, awakening, equipment, owner bonuses, a PVP bonus and buffs, then clamps current
 * hp to the new maximum. GetFightProperty calls it lazily, and SetCaptain and Balance call it
 * again. Battle code drives rage through AddRageValue and UseCallSpell, and runs phase spells
 * through UseSpellByFightPhasic, both starting coroutines on GameManager. The static sortType
 * chooses how CompareTo orders ships.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战船数据（玩家/敌方船只的逻辑部分），战斗中由 WarShip 组件表现
/// </summary>
public abstract class AbsWarship : MySprite, System.IComparable
{
    public enum SortType
    {
        FightPwoer,     //战斗力
        PosInTeam,      //编队位置
        Level,          //星级
    }
    /// <summary>
    /// Shared by every ship, so setting it before a sort changes the order used by all later
    /// CompareTo calls.
    /// </summary>
    public static SortType sortType = SortType.FightPwoer;

    /// <summary>
    /// Upper bound for rageValue; UseCallSpell fires only once rage reaches it.
    /// </summary>
    public const float MaxRage = 1000f;

    public Player player;                       //所属玩家（敌方船只属于 CreateFightPlayer 创建的玩家）
    public WarShip warShip;                     //战斗中的船只模型
    public WarShip shipView { get { return warShip; } set { warShip = value; } }
    public int posInTeam;
    public float rageValue;
    public bool isNPC;
    public bool IsEnemy;
    public bool isEnemyClimbingShip;
    public int onceMaxDamage;
    public float allDamage;
    public float EnterBattleAttack;
    public int awakenLevel;
    public int reformId;
    public int reformSucessPoint;
    /// <summary>
    /// -1 marks durability as not yet loaded; GetDurability then copies the table value on first
    /// use.
    /// </summary>
    public int durability = -1;
    public WarshipCabin gunnerCabin = new WarshipCabin();
    public WarshipCabin seamanCabin = new WarshipCabin();
    public List<WarShipSoulData> soulDataList = new List<WarShipSoulData>();
    public List<WarshipEquipData> equipList = new List<WarshipEquipData>();
    public AbsWarship spellTargetShip;
    public bool IsCanSpellSelect;
    public bool IsSpellSelect;
    public bool IsCanUseSpell = true;
    public DrivingSpell readySpell;             //正在准备释放的技能

    private WarshipInfo customInfo;
    private Officer captain;
    private FightCorps fightCorps;
    private bool isFlagShip;
    private UnitCollection unitCollection;
    private SpellForPlayer shipSpell;

    protected AbsWarship()
    {
        gunnerCabin.cabinType = SailorType.GUNNER;
        seamanCabin.cabinType = SailorType.SEAMAN;
    }

    public abstract WarshipType GetType();

    #region 基础信息
    public WarshipInfo warshipInfo
    {
        // A set custom info overrides the pool lookup by id; assigning null falls back to the
        // pool.
        get { return customInfo != null ? customInfo : WarshipPool.GetWarshipInfo(id); }
        set { customInfo = value; }
    }
    public WarshipInfo GetWarshipInfo() { return warshipInfo; }

    public string shipName { get { return warshipInfo != null ? warshipInfo.chineseName : string.Empty; } }

    public WarshipReformInfo warshipReformInfo { get { return WarshipReformPool.GetWarshipReformInfo(reformId); } }

    public float attack { get { return GetFightProperty().atk; } }

    /// <summary>
    /// 战船自带技能
    /// </summary>
    public SpellForPlayer spell
    {
        get
        {
            // The ship spell is created once and cached. A spell id of 0 means no ship spell, and
            // while shipSpell stays null the lookup is retried on each call.
            if (shipSpell == null && warshipInfo != null && warshipInfo.spell != 0)
            {
                shipSpell = SpellFactory.CreatSpell(warshipInfo.spell);
            }
            return shipSpell;
        }
    }

    public string GetModel() { return warshipInfo.model; }

    /// <summary>
    /// 船坞展示用模型（进阶改装后换模型）
    /// </summary>
    public string GetModelS()
    {
        WarshipReformInfo info = warshipReformInfo;
        // Only reform entries with promoteLv above 0 switch to the model name with the _S suffix.
        if (info != null && info.promoteLv > 0)
        {
            return warshipInfo.model + "_S";
        }
        return warshipInfo.model;
    }

    public UnitCollection GetUnitCollection()
    {
        if (unitCollection == null)
        {
            unitCollection = new UnitCollection(this);
        }
        return unitCollection;
    }

    public WarShipSoulData GetSoul(int index)
    {
        // Built on first access with one soul per configured slot, using index i and id i+1. With
        // a limit of 3 the souls get indexes 0, 1, 2 and ids 1, 2, 3, and any other index returns
        // null.
        if (soulDataList.Count == 0)
        {
            int count = WarshipReformPool.GetWarShipSoulLimitCount();
            for (int i = 0; i < count; i++)
            {
                WarShipSoulData soul = new WarShipSoulData();
                soul.id = i + 1;
                soul.index = (byte)i;
                soul.warShip = this;
                soulDataList.Add(soul);
            }
        }
        foreach (WarShipSoulData soul in soulDataList)
        {
            if (soul.index == index)
            {
                return soul;
            }
        }
        return null;
    }

    public int GetDurability()
    {
        if (durability < 0)
        {
            durability = warshipInfo.durability;
        }
        return durability;
    }

    public void StartRepair()
    {
        // Repair restores the table durability, repairs every unit and then refills hp.
        durability = warshipInfo.durability;
        GetUnitCollection().RepairAllUnits();
        ReSetHp();
    }
    #endregion

    #region 船长 / 编队
    public Officer GetCaptain() { return captain; }

    public void SetCaptain(Officer officer)
    {
        captain = officer;
        if (officer != null)
        {
            // The back link is what GetCaptainFateForSpellPlus checks. The recalculation
            // afterwards merges the new captain's properties, or drops them when officer is null.
            officer.ship = this;
        }
        ReSetFightProperty();
    }

    public void SetFightCorps(FightCorps corps) { fightCorps = corps; }
    public FightCorps GetFightCorps() { return fightCorps; }

    public void SetFlagShip(bool flag) { isFlagShip = flag; }
    public bool IsFlagShip() { return isFlagShip; }

    public bool IsCanLevelUpUnit()
    {
        foreach (UnitDecorator unit in GetUnitCollection().GetUnitList())
        {
            if (unit.IsCanLevelUp())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 有空闲船长可上船，或船长技能可升级
    /// </summary>
    public bool IsCanOperationCaptian()
    {
        // With a captain aboard only skill upgrades count; without one, OfficerHandler decides
        // whether a captain can board.
        if (captain != null)
        {
            return captain.CanSkillLvUp();
        }
        OfficerHandler officerHandler = Owner.GetHandler(HandlerType.Officer) as OfficerHandler;
        return officerHandler != null && officerHandler.IsHaveCaptainEquipShip(this);
    }

    /// <summary>
    /// 有开放的空舱位，并且有空闲水手
    /// </summary>
    public bool IsCanOperationSailor()
    {
        // Returns false early when neither cabin has an open position. Otherwise it needs any
        // sailor whose shipId is 0.
        if (!gunnerCabin.HasEmptyPosition() && !seamanCabin.HasEmptyPosition())
        {
            return false;
        }
        SailorController sailorController = Owner.GetHandler(HandlerType.Sailor) as SailorController;
        return sailorController != null && sailorController.GetAllSailorsList().Exists(s => s.shipId == 0);
    }

    public int GetCaptainFateForSpellPlus(SpellType spellType)
    {
        // Returns 0 unless the captain still points back at this ship and the ship has a spell
        // with info.
        if (captain == null || captain.ship != this || spell == null || spell.spellInfo == null)
        {
            return 0;
        }
        //船长与战船同国籍时，同类型技能伤害加成
        if (spell.spellInfo.spellType == spellType && captain.officerInfo != null && captain.officerInfo.nationality == warshipInfo.nationality)
        {
            // Scales with spell quality, so quality 3 gives 1500.
            return spell.spellInfo.quality * 500;
        }
        return 0;
    }

    /// <summary>
    /// Falls back to the local player when player is null.
    /// </summary>
    private Player Owner { get { return player != null ? player : GameManager.GetInstance().GetPlayer(); } }
    #endregion

    #region 属性
    public override FightProperty GetFightProperty()
    {
        if (fightProperty == null)
        {
            ReSetFightProperty();
        }
        return fightProperty;
    }

    public override void SetFightProperty(FightProperty oFightProperty)
    {
        fightProperty = oFightProperty;
    }

    public override FightProperty GetInfoFightProperty()
    {
        return warshipInfo.fightProperty;
    }

    public void Recalculated() { ReSetFightProperty(); }

    /// <summary>
    /// 重新计算战船属性：船体 + 部件 + 船长 + 水手 + 战魂 + 改装 + 觉醒 + 装备 + 玩家加成 + BUFF
    /// </summary>
    public void ReSetFightProperty()
    {
        WarshipInfo info = warshipInfo;
        if (info == null || info.fightProperty == null)
        {
            return;
        }
        FightProperty baseProperty = info.fightProperty;
        // p starts from the table stats, while baseProperty is kept for every
        // CalculateAdditionFightProperty call. Sailor and owner bonuses are therefore computed
        // against the table stats, not the running total.
        FightProperty p = baseProperty.CopyTo();
        GetUnitCollection().GetDeFightProperty(p);
        if (captain != null)
        {
            p.Merge(captain.GetFightProperty());
        }
        foreach (WarshipCabin cabin in new WarshipCabin[] { gunnerCabin, seamanCabin })
        {
            foreach (SailorData sailor in cabin.GetSailorList())
            {
                if (sailor != null)
                {
                    p.Merge(sailor.GetFightProperty().CalculateAdditionFightProperty(baseProperty));
                }
            }
        }
        foreach (WarShipSoulData soul in soulDataList)
        {
            if (soul.level > 0 && soul.IsOpen())
            {
                p.Merge(soul.GetFightProperty());
            }
        }
        WarshipReformInfo reform = warshipReformInfo;
        if (reform != null)
        {
            // Reform and awakening add flat attack and hp instead of merging a whole property set.
            p.atk += reform.addAtk;
            p.hpVolume += reform.addHp;
        }
        WarShipAwakenInfo awaken = info.GetAwakenInfoByLevel(awakenLevel);
        if (awaken != null)
        {
            p.atk += awaken.awakenAddAttack;
            p.hpVolume += awaken.awakenAddHp;
        }
        foreach (WarshipEquipData equip in equipList)
        {
            p.Merge(equip.GetFightProperty());
        }
        //玩家的科技、公会、图鉴、勋章加成只作用于玩家船队中的船
        WarshipController ownerShips = player != null ? player.GetHandler(HandlerType.WARSHIP) as WarshipController : null;
        Player owner = player;
        if (ownerShips != null && ownerShips.GetWarship(id) == this)
        {
            InstituteController institute = owner.GetHandler(HandlerType.Institute) as InstituteController;
            if (institute != null)
            {
                // The institute table is looked up twice, once by ship type and once by
                // nationality, and both results are merged.
                p.Merge(institute.GetFightPropertyTable(GetType()).CalculateAdditionFightProperty(baseProperty));
                p.Merge(institute.GetFightPropertyTable(info.nationality).CalculateAdditionFightProperty(baseProperty));
            }
            GuildController guild = owner.GetHandler(HandlerType.Guild) as GuildController;
            if (guild != null && guild.MyGuild != null)
            {
                p.Merge(guild.GetAddFightProperty().CalculateAdditionFightProperty(baseProperty));
            }
            ArtBookController artBook = owner.GetHandler(HandlerType.ArtBook) as ArtBookController;
            if (artBook != null)
            {
                p.Merge(artBook.GetFightProperty().CalculateAdditionFightProperty(baseProperty));
            }
            MedalController medal = owner.GetHandler(HandlerType.Medal) as MedalController;
            if (medal != null)
            {
                // Medal properties are merged as they are, not through
                // CalculateAdditionFightProperty.
                p.Merge(medal.GetFightProperty());
            }
        }
        //PVP 战力差加成（加给 plusFightCamp 一方）
        Player local = GameManager.GetInstance() != null ? GameManager.GetInstance().GetPlayer() : null;
        BattleController battleController = local != null ? local.GetHandler(HandlerType.BATTLE) as BattleController : null;
        // The PVP bonus goes only to ships in a fight corps, during PVP, whose camp equals
        // plusFightCamp.
        if (battleController != null && fightCorps != null && battleController.IsPvp()
            && battleController.GetWarShipFightCamp(this) == battleController.myPvpPlusFightProperty.plusFightCamp)
        {
            p.Merge(battleController.myPvpPlusFightProperty.fightProperty);
        }
        // Buffs are merged after every other source.
        p.Merge(buffAddFightProperty);
        fightProperty = p;
        fightPower = (int)p.fightPower;
        // On the first calculation current hp starts full. Later recalculations only lower it: hp
        // 800 with a new hpVolume of 600 becomes 600, while a larger maximum leaves it at 800.
        if (myFightProperty == null)
        {
            myFightProperty = new FightProperty();
            myFightProperty.hp = p.hpVolume;
        }
        if (myFightProperty.hp > p.hpVolume)
        {
            myFightProperty.hp = p.hpVolume;
        }
    }

    public int GetFightPower()
    {
        // Triggers the lazy calculation so fightPower is filled before it is read.
        GetFightProperty();
        return fightPower;
    }

    public void SetHp(float hp)
    {
        GetFightProperty();
        // Clamps to 0..hpVolume, so SetHp(-50) stores 0 and anything above the maximum stores
        // hpVolume.
        myFightProperty.hp = Mathf.Clamp(hp, 0, fightProperty.hpVolume);
    }

    public void ReSetHp()
    {
        GetFightProperty();
        myFightProperty.hp = fightProperty.hpVolume;
        GetUnitCollection().ReSetHp();
    }

    public bool isDead
    {
        // Before current hp exists, the ship counts as dead only when its maximum hp is 0 or less.
        get { return GetMyFightProperty() == null ? GetFightProperty().hpVolume <= 0 : myFightProperty.hp <= 0; }
    }

    /// <summary>
    /// 主炮数量（一轮齐射的炮弹数），攻击力按此平分
    /// </summary>
    public int GetMainCannonAndPosCount()
    {
        int count = 0;
        if (warShip != null)
        {
            // Counts the model's main cannons first. Without a model, or with none found, it
            // counts MAINGUN units. The result is at least 1, so a ship without cannons counts as
            // one.
            count = warShip.GetMainCannon().Count;
        }
        if (count == 0)
        {
            count = GetUnitCollection().GetUnitListByType(UnitType.MAINGUN).Count;
        }
        return Mathf.Max(1, count);
    }

    /// <summary>
    /// 暴击判定：(暴击 - 目标抗暴) / 10000 的概率
    /// </summary>
    public bool CheckCrit(AbsWarship target)
    {
        // Crit chance is the attacker's crit minus the target's resistCrit, compared against a
        // random value from 0 to MaxCritRange. With crit 3000, resistCrit 1000 and a range of
        // 10000, about 20% of rolls succeed; a difference of 0 or less never crits.
        float crit = GetFightProperty().crit;
        if (target != null)
        {
            crit -= target.GetFightProperty().resistCrit;
        }
        return Random.Range(0f, SpellInfo.MaxCritRange) < crit;
    }

    /// <summary>
    /// 结算：9 为战斗结束，清除所有战斗 BUFF；其他阶段只重算属性
    /// </summary>
    public void Balance(int phase)
    {
        // Phase 9 or higher clears battle buffs and spell state first, so the recalculation below
        // runs after they are gone.
        if (phase >= 9)
        {
            fightBuffController.Clear();
            readySpell = null;
            IsCanUseSpell = true;
        }
        ReSetFightProperty();
    }
    #endregion

    #region 怒气 / 技能
    public void AddRageValue(float value)
    {
        // Clamps to 0..MaxRage, so 900 plus 300 gives 1000 and a large negative value stops at 0.
        rageValue = Mathf.Clamp(rageValue + value, 0, MaxRage);
    }

    public void SetEmptyRage() { rageValue = 0; }
    public void SetMaxRage() { rageValue = MaxRage; }

    /// <summary>
    /// 主动释放技能（怒气满）：船长的战斗技能，没有则用战船自带技能
    /// </summary>
    public SpellForPlayer UseCallSpell()
    {
        // Needs full rage, a living ship, a fight corps and a model that is not already casting;
        // otherwise nothing is used and rage is kept.
        if (rageValue < MaxRage || isDead || fightCorps == null || warShip == null || warShip.IsUseSpell)
        {
            return null;
        }
        SpellForPlayer callSpell = null;
        // A living captain's first equipped spell for EVENT_SHIP_FIGHTING takes priority over the
        // ship's own spell.
        if (captain != null && !captain.isDead)
        {
            foreach (SpellForPlayer s in captain.GetEquipSpellList())
            {
                if (s.spellInfo != null && s.spellInfo.fightPhasic == SpellFightPhasic.EVENT_SHIP_FIGHTING)
                {
                    callSpell = s;
                    break;
                }
            }
        }
        if (callSpell == null)
        {
            callSpell = spell;
        }
        if (callSpell == null || callSpell.spellInfo == null)
        {
            return null;
        }
        // Rage is spent only after a usable spell is found. The spell targets living allies and
        // living enemies, or an empty list when there is no enemy corps.
        rageValue = 0;
        FightCorps enemy = fightCorps.GetEnemyFightCorps();
        GameManager.GetInstance().StartCoroutine(callSpell.UseSpell(this, fightCorps.GetAliveWarshipList(), enemy != null ? enemy.GetAliveWarshipList() : new List<AbsWarship>()));
        return callSpell;
    }

    /// <summary>
    /// 释放某一战斗阶段生效的技能（船长技能与战船自带技能）
    /// </summary>
    public void UseSpellByFightPhasic(SpellFightPhasic phasic, List<AbsWarship> teamList)
    {
        List<SpellForPlayer> spellList = new List<SpellForPlayer>();
        if (captain != null)
        {
            spellList.AddRange(captain.GetEquipSpellList());
        }
        if (spell != null)
        {
            spellList.Add(spell);
        }
        // Inside a fight corps, the corps lists replace teamList and enemies come from the enemy
        // corps. Without a corps the given teamList is used with no enemies, and a null teamList
        // becomes a list holding just this ship.
        List<AbsWarship> myList = teamList;
        List<AbsWarship> enemyList = new List<AbsWarship>();
        if (fightCorps != null)
        {
            myList = fightCorps.GetShipList();
            FightCorps enemy = fightCorps.GetEnemyFightCorps();
            if (enemy != null)
            {
                enemyList = enemy.GetShipList();
            }
        }
        if (myList == null)
        {
            myList = new List<AbsWarship>() { this };
        }
        foreach (SpellForPlayer s in spellList)
        {
            if (s.spellInfo == null || !s.IsOpen || s.spellInfo.fightPhasic != phasic)
            {
                continue;
            }
            // Driving spells need the battle model, so they are skipped when warShip is null.
            if (s is DrivingSpell && warShip == null)
            {
                continue;
            }
            IEnumerator e = s.UseSpell(this, myList, enemyList);
            // Driving spells run as coroutines over time. Other spells are stepped to the end at
            // once, so their effects apply before this method returns.
            if (s is DrivingSpell)
            {
                GameManager.GetInstance().StartCoroutine(e);
            }
            else
            {
                while (e.MoveNext()) { }
            }
        }
    }
    #endregion

    /// <summary>
    /// Lets a ship be tested in conditions as a plain reference null check.
    /// </summary>
    public static implicit operator bool(AbsWarship ship)
    {
        return (object)ship != null;
    }

    public int CompareTo(object obj)
    {
        AbsWarship other = obj as AbsWarship;
        // A null or non-ship argument returns -1, which places this ship first.
        if (other == null)
        {
            return -1;
        }
        // PosInTeam sorts ascending. Level and fight power compare other against this, so higher
        // values sort first.
        switch (sortType)
        {
            case SortType.PosInTeam:
                return posInTeam.CompareTo(other.posInTeam);
            case SortType.Level:
                return other.warshipInfo.lv.CompareTo(warshipInfo.lv);
            default:
                return other.GetFightPower().CompareTo(GetFightPower());
        }
    }
}
