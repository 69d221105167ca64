/*
 * Tree entry for one project type: the types it unlocks next and the level each one needs, kept as
 * parallel lists filled by the Add methods.
 */
using System.Collections.Generic;
public class ProjectTreeInfo
{
    public ushort id;
    public byte institutetechType;
    public string nextInstitutetechType;
    public string nextNeedLv;

    private List<byte> nextProjectTypeList = new List<byte>();
    private List<byte> nextNeedLvList = new List<byte>();

    public void AddNextProjectType(byte projectType)
    {
        nextProjectTypeList.Add(projectType);
    }

    public List<byte> GetNextProjectTypeList()
    {
        return nextProjectTypeList;
    }

    public void AddNextNeedLv(byte lv)
    {
        nextNeedLvList.Add(lv);
    }

    public List<byte> GetNextNeedLvList()
    {
        return nextNeedLvList;
    }

    /// <summary>
    /// Finds the type's index and returns the level at that index; e.g. next types [3,5] with
    /// levels [2,4] give 4 for type 5.
    /// </summary>
    public byte GetLv(byte type)
    {
        int pos = nextProjectTypeList.IndexOf(type);

        return nextNeedLvList[pos];
    }




}
