/*
 * Keeps per-nation variants of a world boss's name, model, two notes and main turret count in
 * parallel lists, then copies the variant chosen by the nation index onto an attached WarshipInfo.
 * Callers must fill the lists with the Add methods and set warshipInfo before calling Init,
 * because Init reads the lists once and copies nothing when warshipInfo is null. Each getter
 * returns the entry at the stored index, or a fallback when that list is too short.
 */
using System.Collections.Generic;

public class WorldBossInfo
{
    public int id;
    private int bossNationId;

    /// <summary>
    /// Entry i is whatever the i-th AddShipName call supplied, so the add order must match nation
    /// ids; the other lists follow the same rule.
    /// </summary>
    private List<string> shipNameList = new List<string>();

    public WorldBossInfo()
    {
    }

    public void Init(int bossNationId)
    {
        this.bossNationId = bossNationId;
        // Later list changes or a later warshipInfo assignment are not applied until Init runs
        // again.
        if (warshipInfo != null)
        {
            warshipInfo.chineseName = GetShipName();
            warshipInfo.model = GetShipModel();
            warshipInfo.noteOne = GetNoteOne();
            warshipInfo.noteTwo = GetNoteTwo();
            warshipInfo.mainTurretNum = GetMainTurretNum();

            // Keeps the main gun unit's count equal to the turret count just copied; if there is
            // no MAINGUN unit, only mainTurretNum changes.
            UnitOfWarshipInfo warshipInfo2 = warshipInfo.GetUnitOfWarshipInfoByType(UnitType.MAINGUN);
            if (warshipInfo2 != null)
            {
                warshipInfo2.num = warshipInfo.mainTurretNum;
            }
        }
    }

    private WarshipInfo _warshipInfo;

    public WarshipInfo warshipInfo
    {
        get { return _warshipInfo; }
        set { _warshipInfo = value; }
    }

    List<string> shipModelList = new List<string>();

    List<string> noteOneList = new List<string>();
    List<string> noteTwoList = new List<string>();
    List<int> mainTurretNumList = new List<int>();

    public void AddShipName(string name)
    {
        shipNameList.Add(name);
    }

    public string GetShipName()
    {
        // For example, with three names added and bossNationId 2, the third name is returned; with
        // bossNationId 3, the result is empty.
        if (bossNationId < shipNameList.Count)
            return shipNameList[bossNationId];
        return string.Empty;
    }

    public void AddShipModel(string model)
    {
        shipModelList.Add(model);
    }

    public string GetShipModel()
    {
        if (bossNationId < shipModelList.Count)
            return shipModelList[bossNationId];
        return string.Empty;
    }


    public void AddNoteOne(string oneNote)
    {
        noteOneList.Add(oneNote);
    }

    public string GetNoteOne()
    {
        if (bossNationId < noteOneList.Count)
            return noteOneList[bossNationId];
        return string.Empty;
    }

    public void AddNoteTwo(string name)
    {
        noteTwoList.Add(name);
    }

    public string GetNoteTwo()
    {
        if (bossNationId < noteTwoList.Count)
            return noteTwoList[bossNationId];
        return string.Empty;
    }

    public void AddMainTurretNum(int num)
    {
        mainTurretNumList.Add(num);
    }

    public int GetMainTurretNum()
    {
        if (bossNationId < mainTurretNumList.Count)
            return mainTurretNumList[bossNationId];
        // Missing turret data falls back to one turret, not to zero.
        return 1;
    }
}
