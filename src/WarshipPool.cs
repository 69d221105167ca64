/*
 * Loads warship definitions from three XML data sources into static tables and answers lookups on
 * them. Read clears the tables, then for the warship, enemyShip and bossProperty sources in turn
 * waits for XmlHelper's loading coroutine and walks the parsed objects in its alList. Every ship
 * from the three sources goes into dataTable by id, with thirteen default equipment slots
 * attached; boss entries also get a WorldBossInfo in worldBossTable. The static getters only read
 * these tables, so they give empty or null results until Read has completed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class WarshipPool : IDatabase
{

	/// <summary>
	/// Static and shared by the getters; it holds ships from all three sources, so ids must be
	/// unique across them.
	/// </summary>
	private static Dictionary<int, WarshipInfo> dataTable = new Dictionary<int, WarshipInfo>();
    private static Dictionary<int, WarshipInfo> dataTableEnemy = new Dictionary<int, WarshipInfo>();
    /// <summary>
    /// Filled only from bossProperty, keyed by the same id as the boss's entry in dataTable.
    /// </summary>
    private static Dictionary<int, WorldBossInfo> worldBossTable = new Dictionary<int, WorldBossInfo>();

    public WarshipPool() {

    }

    private class WarshipModleInfo
    {
        public int id;
        public string model;
    }

    /// <summary>
    /// Returns null for an unknown id, including before Read has run.
    /// </summary>
    public static WarshipInfo GetWarshipInfo(int id)
    {
        if (dataTable.ContainsKey(id))
        {
            return dataTable[id];
        }
        return null;
    }

	/// <summary>
	/// Read clears dataTable again itself; ReRead waits until the whole Read coroutine has ended.
	/// </summary>
	public override IEnumerator ReRead()
	{
		if (dataTable!=null)
		{
			dataTable.Clear();
		}
        yield return GameManager.GetInstance().StartCoroutine(Read());
	}

    public override IEnumerator Read()
    {
        // Emptying the tables first keeps a repeated Read from hitting duplicate-key exceptions on
        // ids loaded earlier.
        dataTable.Clear();
        dataTableEnemy.Clear();
        worldBossTable.Clear();

        WarshipInfo info = new WarshipInfo();

        FightProperty fightPro = new FightProperty();

        // The yield waits for XmlHelper's loading coroutine to end, so alList is read only after
        // this source has been parsed.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getRelationContents(info, fightPro, "SetFightProperty", "Data/warship"));

        List<object> datas = XmlHelper.GetInstance().alList;

        // One try covers the whole loop, so the first exception, such as a failed cast or a
        // duplicate id, ends loading for this source; ships already added stay, and the next
        // source still loads.
        try
        {
            foreach (object tmpObj in datas)
            {
                info = (WarshipInfo)tmpObj;
                // Thirteen slots are added in a fixed order, each holding the configured default
                // item id for one UnitType; only the main-gun slot also gets a count, taken from
                // mainTurretNum.
                UnitOfWarshipInfo unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.MAINGUN;
                unitInfo.num = info.mainTurretNum;
                unitInfo.defaultId = info.mainGunId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.ASSISTGUN;
                unitInfo.defaultId = info.assistGunId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.COFFERDAM;
                unitInfo.defaultId = info.isolationRoomId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.MAINARMOR;
                unitInfo.defaultId = info.mainArmorId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.WATERLINEARMOR;
                unitInfo.defaultId = info.waterArmorId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.DECK;
                unitInfo.defaultId = info.deckId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.COMMANDERTOWER;
                unitInfo.defaultId = info.commanderTowerId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.BOILER;
                unitInfo.defaultId = info.boilerId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.STEAMTURBINE;
                unitInfo.defaultId = info.steamTurbineId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.RADAR;
                unitInfo.defaultId = info.radarId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.RANGEFINDER;
                unitInfo.defaultId = info.rangeFinderId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.SHOOTDIRECTINSTRUMENT;
                unitInfo.defaultId = info.fireCommandAnalyzerId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.RADARINTERFERENCE;
                unitInfo.defaultId = info.radarInterferenceId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);

                // Purchase and repair costs are each built from a pair of strings: one of currency
                // type ids and one of amounts.
                info.buyNeedCurrencyList = Currency.GetCurrencyListByString(info.buyNeedCurrencyTypeIds, info.buyNeedCurrencyNums);
                //战舰回血所需货币
                info.RepairNeedCurrencyList = Currency.GetCurrencyListByString(info.repairNeedCurrencyTypeIds, info.repairNeedCurrencyNums);
                info.warshipGhostIdLists =StringHelper.SpiltStringToIntList(info.warshipGhostIds,'$');
                //处理觉醒数据
                if (info.lv >= 5)
                {
                    //觉醒条数
                    List<List<int>> awakenNeedItemIdList = StringHelper.SplitMultipleStringToList(info.awakeNeedItemId,';');

                    List<List<int>> awakenNeedItemNumList =StringHelper.SplitMultipleStringToList(info.awakeNeedItemNum, ';');

                    List<int> awakenNeedGoldList =StringHelper.SpiltStringToIntList(info.awakeNeedGold,'$');

                    List<int> awakenOpenSpellList =StringHelper.SpiltStringToIntList(info.openSpellId,'$');

                    List<int> awakenAddAttackList=StringHelper.SpiltStringToIntList(info.addAttack,'$');

                    List<int> awakenAddHpList =StringHelper.SpiltStringToIntList(info.addHp,'$');

                    // Awakening data is built only for ships of lv 5 or higher. The ';'-separated
                    // item-id groups set the number of awakening levels, and the item-number,
                    // gold, spell, attack and hp lists are read at the same index, so each must
                    // have at least as many entries or the indexing throws into the catch below.
                    for (int i = 0; i < awakenNeedItemIdList.Count; i++)
                    {
                        WarShipAwakenInfo awakenInfo = new WarShipAwakenInfo();
                        // Levels are 1-based: three groups give awakening levels 1, 2 and 3.
                        awakenInfo.awakenLevel = i + 1;
                        awakenInfo.awakenNeedItemIdList = awakenNeedItemIdList[i];
                        awakenInfo.awakenNeedItemNumList = awakenNeedItemNumList[i];
                        awakenInfo.awakenNeedGold = awakenNeedGoldList[i];
                        awakenInfo.awakenOpenSpell = awakenOpenSpellList[i];
                        awakenInfo.awakenAddAttack = awakenAddAttackList[i];
                        awakenInfo.awakenAddHp = awakenAddHpList[i];

                        info.awakenInfoList.Add(awakenInfo);
                    }
                }

                // Add throws on an id that is already present, which ends this source's loop in
                // the catch.
                dataTable.Add(info.id, info);
            }
        }
        catch (Exception e)
        {
            // The full exception is logged locally, but the report sent with code 200 carries only
            // its first 20 characters: a 150-character text is cut to 20, while a 12-character one
            // is sent whole.
            Debug.Log(e.ToString());
            int l = e.ToString().Length;
            if (l > 20)
            {
                l = 20;
            }
            string errorInfo = e.ToString().Substring(0, l);
            GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint(200, "warship error:" + errorInfo));
            // A second report tagged "warship" is also started; both reports run as coroutines on
            // GameManager and are not waited for.
            GameManager.GetInstance().StartCoroutine(GameManager.GetInstance().ClientExceptionCacheSend(e, "warship"));
        }

        // Enemy ships go into the same dataTable as player ships, with the same thirteen slots but
        // no costs, ghost ids or awakening data.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getRelationContents(info, fightPro, "SetFightProperty", "Data/enemyShip"));

        datas = XmlHelper.GetInstance().alList;

        // As in the block above, a failure here ends only this source's loop.
        try
        {
            foreach (object tmpObj in datas)
            {
                info = (WarshipInfo)tmpObj;
                UnitOfWarshipInfo unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.MAINGUN;
                unitInfo.num = info.mainTurretNum;
                unitInfo.defaultId = info.mainGunId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.ASSISTGUN;
                unitInfo.defaultId = info.assistGunId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.COFFERDAM;
                unitInfo.defaultId = info.isolationRoomId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.MAINARMOR;
                unitInfo.defaultId = info.mainArmorId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.WATERLINEARMOR;
                unitInfo.defaultId = info.waterArmorId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.DECK;
                unitInfo.defaultId = info.deckId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.COMMANDERTOWER;
                unitInfo.defaultId = info.commanderTowerId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.BOILER;
                unitInfo.defaultId = info.boilerId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.STEAMTURBINE;
                unitInfo.defaultId = info.steamTurbineId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.RADAR;
                unitInfo.defaultId = info.radarId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.RANGEFINDER;
                unitInfo.defaultId = info.rangeFinderId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.SHOOTDIRECTINSTRUMENT;
                unitInfo.defaultId = info.fireCommandAnalyzerId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.RADARINTERFERENCE;
                unitInfo.defaultId = info.radarInterferenceId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);

                dataTable.Add(info.id, info);
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
            int l = e.ToString().Length;
            if (l > 20)
            {
                l = 20;
            }
            string errorInfo = e.ToString().Substring(0, l);
            // Errors from this source use the same "warship error:" text and tag as the first, so
            // the reports do not show which source failed.
            GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint(200, "warship error:" + errorInfo));
            GameManager.GetInstance().StartCoroutine(GameManager.GetInstance().ClientExceptionCacheSend(e, "warship"));
        }
        // Boss entries load last and go into both dataTable and worldBossTable.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getRelationContents(info, fightPro, "SetFightProperty", "Data/bossProperty"));

        datas = XmlHelper.GetInstance().alList;
        try
        {
            foreach (object tmpObj in datas)
            {
                info = (WarshipInfo)tmpObj;
                UnitOfWarshipInfo unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.MAINGUN;
                unitInfo.num = info.mainTurretNum;
                unitInfo.defaultId = info.mainGunId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.ASSISTGUN;
                unitInfo.defaultId = info.assistGunId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.COFFERDAM;
                unitInfo.defaultId = info.isolationRoomId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.MAINARMOR;
                unitInfo.defaultId = info.mainArmorId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.WATERLINEARMOR;
                unitInfo.defaultId = info.waterArmorId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.DECK;
                unitInfo.defaultId = info.deckId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.COMMANDERTOWER;
                unitInfo.defaultId = info.commanderTowerId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.BOILER;
                unitInfo.defaultId = info.boilerId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.STEAMTURBINE;
                unitInfo.defaultId = info.steamTurbineId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.RADAR;
                unitInfo.defaultId = info.radarId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.RANGEFINDER;
                unitInfo.defaultId = info.rangeFinderId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.SHOOTDIRECTINSTRUMENT;
                unitInfo.defaultId = info.fireCommandAnalyzerId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);
                unitInfo = new UnitOfWarshipInfo();
                unitInfo.type = UnitType.RADARINTERFERENCE;
                unitInfo.defaultId = info.radarInterferenceId;
                info.GetUnitOfWarshipInfo().Add(unitInfo);

                // The ship is stored before the boss fields are split, so a boss whose fields
                // throw below stays in dataTable without a WorldBossInfo.
                dataTable.Add(info.id, info);

                // Name, model, both notes and turret counts are ';'-separated lists with one entry
                // per stage; for example, names "A;B" with turret counts "2;3" give two entries,
                // the second with 3 turrets.
                string[] nameStrs = info.chineseName.Split(new char[] { ';' });
                string[] modelStrs = info.model.Split(new char[] { ';' });
                string[] noteOneStrs = info.noteOne.Split(new char[] { ';' });
                string[] noteTwoStrs = info.noteTwo.Split(new char[] { ';' });
                string[] mainTurretNumStrs = info.mainTurretNums.Split(new char[] { ';' });

                WorldBossInfo worldBossInfo = new WorldBossInfo();

                worldBossInfo.id = info.id;
                worldBossInfo.warshipInfo = info;

                // Stage entries are added only when all five lists have the same length; otherwise
                // an error is logged, and the boss is still stored, with no entries.
                if (nameStrs.Length == modelStrs.Length && modelStrs.Length == noteOneStrs.Length && noteOneStrs.Length == noteTwoStrs.Length && noteTwoStrs.Length == mainTurretNumStrs.Length)
                {
                    for (int i = 0; i < nameStrs.Length; ++i)
                    {
                        worldBossInfo.AddShipName(nameStrs[i]);
                        worldBossInfo.AddShipModel(modelStrs[i]);
                        worldBossInfo.AddNoteOne(noteOneStrs[i]);
                        worldBossInfo.AddNoteTwo(noteTwoStrs[i]);
                        // A turret count that is not an integer makes int.Parse throw, ending this
                        // source's loop in the catch.
                        worldBossInfo.AddMainTurretNum(int.Parse(mainTurretNumStrs[i]));
                    }
                    
                }
                else
                {
                    Debug.LogError("Error data : bossProperty, id = " + info.id);
                }

                worldBossTable.Add(worldBossInfo.id, worldBossInfo);

            }
        }
        catch (Exception e)
        {
            Debug.Log(e.ToString());
            int l = e.ToString().Length;
            if (l > 20)
            {
                l = 20;
            }
            string errorInfo = e.ToString().Substring(0, l);
            GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint(200, "warship error:" + errorInfo));
            GameManager.GetInstance().StartCoroutine(GameManager.GetInstance().ClientExceptionCacheSend(e, "warship"));
        }
    }

	/// <summary>
	/// Picks a random key by drawing an index below the key count and walking the keys up to it.
	/// Random.Range with int bounds excludes the upper bound, so 3 keys give an index of 0, 1 or 2.
	/// An empty table draws 0, the loop never runs, and 0 is returned.
	/// </summary>
	public static int GetRandomId()
	{
        int randomKey = UnityEngine.Random.Range(0, dataTable.Keys.Count);
        int i = 0;
        foreach (int key in dataTable.Keys)
        {
            if (i == randomKey)
            {
                return key;
            }
            i++;
        }
        return 0;
	}

    /// <summary>
    /// Keeps ships whose fightLevel lies within two of lv, inclusive: lv 10 selects fightLevel 8
    /// through 12. The search covers every ship in dataTable, from all three sources.
    /// </summary>
    public static List<WarshipInfo> GetAllEnemyShipInfo(int lv)
    {
        int maxLv = lv + 2;
        int minLv = lv - 2;
        List<WarshipInfo> retList = new List<WarshipInfo>();
        foreach (WarshipInfo w in dataTable.Values)
        {
            if (w.fightLevel >= minLv && w.fightLevel <= maxLv)
            {
                retList.Add(w);
            }
        }

        return retList;
    }

    /// <summary>
    /// Compares the whole model string exactly and returns the first match in dictionary order, or
    /// -1 when none matches.
    /// </summary>
    public static int GetWarshipID(string shipName)
    {
        foreach (WarshipInfo w in dataTable.Values)
        {
            if (w.model.Equals(shipName))
            {
                return w.id;
            }
        }

        return -1;
    }

    /// <summary>
    /// Keeps one id per distinct model, the first one met in dictionary order, so ships that share
    /// a model appear only once in the result.
    /// </summary>
    public static List<int> GetTable()
    {
        Dictionary<string, int> table = new Dictionary<string, int>();

        foreach (WarshipInfo w in dataTable.Values)
        {
            if (!table.ContainsKey(w.model))
            {
                table.Add(w.model, w.id);
            }
        }

        List<int> ret = new List<int>();
        foreach (int id in table.Values)
        {
            ret.Add(id);
        }

        return ret;
    }
    
    /// <summary>
    /// Returns null for any id not loaded from bossProperty.
    /// </summary>
    public static WorldBossInfo GetWorldBossInfo(int id)
    {
        if (worldBossTable.ContainsKey(id))
        {
            return worldBossTable[id];
        }
        return null;
    }
}
