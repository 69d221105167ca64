// The logged-in player: the data of the AddPlayer reply and one handler (controller) per HandlerType.
using System;
using System.Collections.Generic;
using System.Reflection;

public class Player
{
    public uint id;
    public string name = string.Empty;
    public int Account;
    public int exp;
    public byte level;
    public byte MaxLv;
    public int Feat;
    public long LastTime;
    public SchoolType school;
    public int Diamond;
    public int gold;
    public int Iron;
    public int Oil;
    public int ColorMetal;
    public int PartsSpare;
    public int Score;
    public int Energy;
    public int fuel;
    public int prestige;
    public byte iconId;
    public string icon = string.Empty;
    public int pvpPoint;
    public int guildPoint;
    public int captainPoint;
    public int FriendPiont;
    public int SailorSoul;
    public int vipLevel;
    public int vipExp;
    /// <summary>战斗力: the fleet that goes to battle</summary>
    public int fightPower
    {
        get
        {
            // Recomputed from the ShipHouse team on each read. It is 0 when that handler or its
            // team is missing.
            ShipHouseController shipHouse = GetHandler(HandlerType.ShipHouse) as ShipHouseController;
            return shipHouse != null && shipHouse.WarShipTeam != null ? shipHouse.WarShipTeam.fightPower : 0;
        }
    }
    public string unionName = string.Empty;
    public int unionOil;
    public byte playerMilitaryRank;
    /// <summary>军功</summary>
    public int jungong;
    public int arenaRanking;
    public int peakArenaRanking;
    public NationInfo nation;
    public int title;
    public int cost;
    public int silver;
    public int honor;
    public int bet;
    /// <summary>Level and exp before the last gain (the fight report's exp bar starts there).</summary>
    public byte LastLv;
    public int LastExp;
    /// <summary>The server's time in seconds, counting on.</summary>
    public ADDTime serverTime = new ADDTime();
    public Dictionary<FunctionShieldType, FunctionShieldInfo> functionShieldDic = new Dictionary<FunctionShieldType, FunctionShieldInfo>();

    /// <summary>The exp of the next level-up.</summary>
    public int exp_max { get { return PlayerPool.GetLevelUpExp(level); } }
    /// <summary>
    /// Like exp_max, this is looked up on each read. PlayerPool returns 0 for a level missing from
    /// its table.
    /// </summary>
    public int MaxEnergy { get { return PlayerPool.GetMaxEnergy(level); } }

    /// <summary>
    /// handlers finds a handler by type. handlerList keeps insertion order, which Init and
    /// GetControllerList use.
    /// </summary>
    private readonly Dictionary<HandlerType, IHandler> handlers = new Dictionary<HandlerType, IHandler>();
    private readonly List<IHandler> handlerList = new List<IHandler>();

    /// <summary>Creates the player's handlers: one of each IHandler class of the game, keyed by its HandlerType.</summary>
    public void Init()
    {
        // Re-registers serverTime: the old timer is removed from TimeManager and a new one is
        // pushed starting from the current value, so the count carries over.
        if (TimeManager.GetInstance() != null)
        {
            TimeManager.GetInstance().RemoveAddTime(serverTime);
            serverTime = TimeManager.GetInstance().PushTime((float)serverTime.currentTime);
        }
        // Clearing first means every Init builds all handlers afresh, and earlier handler state is
        // dropped.
        handlers.Clear();
        handlerList.Clear();
        foreach (Type t in typeof(Player).Assembly.GetTypes())
        {
            if (t.IsAbstract || t.IsInterface || !typeof(IHandler).IsAssignableFrom(t)) continue;
            // a handler is made with its Player when its constructor takes one
            bool withPlayer = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null;
            // A type with no parameterless constructor, public or not, needs a public Player
            // constructor or it is skipped. CreateInstance(t, true) also reaches non-public
            // parameterless constructors.
            if (withPlayer && t.GetConstructor(new[] { typeof(Player) }) == null) continue;
            IHandler h = (IHandler)(withPlayer ? Activator.CreateInstance(t, this) : Activator.CreateInstance(t, true));
            HandlerType type = h.GetHanderType();
            IHandler old;
            // When two classes share a HandlerType, either discovery order keeps the derived one:
            // a base found first is replaced, and a base found second is skipped. Between two
            // unrelated classes, the first found stays, and a replacement moves to the end of
            // handlerList.
            if (handlers.TryGetValue(type, out old))
            {
                if (!old.GetType().IsAssignableFrom(t)) continue;   // the most derived class wins
                handlerList.Remove(old);
            }
            handlers[type] = h;
            handlerList.Add(h);
        }
        // Init runs only after every handler exists, so one handler's Init can find others through
        // GetHandler.
        foreach (IHandler h in handlerList) h.Init(this);
    }

    public void SetLastLvAndExp(byte lv, int exp)
    {
        LastLv = lv;
        LastExp = exp;
    }

    public string ToChineseK(float num)
    {
        return Currency.ToChineseK(num);
    }

    /// <summary>How much of a currency (Currency.CURRENCY_TYPE id) the player has.</summary>
    public int GetCurrentCurrencyNum(int typeId)
    {
        // An id with no case here, including any cast value outside the enum, gives 0.
        switch ((Currency.CURRENCY_TYPE)typeId)
        {
            case Currency.CURRENCY_TYPE.DIAMOND: return Diamond;
            case Currency.CURRENCY_TYPE.GOLD: return gold;
            case Currency.CURRENCY_TYPE.STEEL: return Iron;
            case Currency.CURRENCY_TYPE.OIL: return Oil;
            case Currency.CURRENCY_TYPE.COLORMETAL: return ColorMetal;
            case Currency.CURRENCY_TYPE.PRECISIONPART: return PartsSpare;
            case Currency.CURRENCY_TYPE.EXP: return exp;
            case Currency.CURRENCY_TYPE.PRESTIGE: return prestige;
            case Currency.CURRENCY_TYPE.SCORE: return Score;
            case Currency.CURRENCY_TYPE.PVP_POINT: return pvpPoint;
            case Currency.CURRENCY_TYPE.GUILD_POINT: return guildPoint;
            case Currency.CURRENCY_TYPE.CAPTAIN_POINT: return captainPoint;
            case Currency.CURRENCY_TYPE.FEAT: return Feat;
            case Currency.CURRENCY_TYPE.FRIENDPOINT: return FriendPiont;
            case Currency.CURRENCY_TYPE.SailorSoul: return SailorSoul;
            case Currency.CURRENCY_TYPE.ENERGY: return Energy;
            case Currency.CURRENCY_TYPE.UNION_OIL: return unionOil;
            default: return 0;
        }
    }

    public IHandler GetHandler(HandlerType type)
    {
        IHandler h;
        // Returns null when no handler of that type was created.
        handlers.TryGetValue(type, out h);
        return h;
    }

    public List<IHandler> GetControllerList()
    {
        // This is the live list, not a copy.
        return handlerList;
    }

    /// <summary>Whether a function is open on this server (PlayerAction.OnApplyFunctionShieldState); one not listed is open.</summary>
    public FunctionShieldState GetOpenFunctionState(FunctionShieldType type)
    {
        FunctionShieldInfo info;
        if (functionShieldDic.TryGetValue(type, out info)) return info.state;
        return FunctionShieldState.Open;
    }
}
