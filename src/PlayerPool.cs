// The player tables: the level table (Data/playerLevel: level, exp to the next level, maxEnergy) and the player icons (Data/playerIcon: IconData rows).
using System.Collections;
using System.Collections.Generic;

public class PlayerPool : IDatabase
{
    private class LevelInfo
    {
        public int level;
        public int exp;
        public int maxEnergy;
    }

    private static Dictionary<int, LevelInfo> levelTable = new Dictionary<int, LevelInfo>();
    private static List<IconData> iconList = new List<IconData>();

    public override IEnumerator Read()
    {
        levelTable.Clear();
        iconList.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new LevelInfo(), "Data/playerLevel"));
        foreach (object o in XmlHelper.GetInstance().alList)
        {
            LevelInfo info = (LevelInfo)o;
            levelTable[info.level] = info;
        }
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new IconData(), "Data/playerIcon"));
        foreach (object o in XmlHelper.GetInstance().alList)
        {
            iconList.Add((IconData)o);
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    /// <summary>The exp that takes a player from level to level + 1 (0 at the top level).</summary>
    public static int GetLevelUpExp(int level)
    {
        LevelInfo info;
        return levelTable.TryGetValue(level, out info) ? info.exp : 0;
    }

    public static int GetMaxEnergy(int level)
    {
        LevelInfo info;
        return levelTable.TryGetValue(level, out info) ? info.maxEnergy : 0;
    }

    public static List<IconData> GetPlayerIcon()
    {
        return iconList;
    }

    /// <summary>The exp bars that gaining addExp at (level, exp) fills: the level-up exp of level, level + 1, ...</summary>
    public static List<float> GetPlayerLvUpExp_List(byte level, int exp, int addExp)
    {
        List<float> list = new List<float>();
        int lv = level;
        int total = exp + addExp;
        int need = GetLevelUpExp(lv);
        list.Add(need > 0 ? need : 1);
        while (need > 0 && total >= need)
        {
            total -= need;
            need = GetLevelUpExp(++lv);
            if (need > 0) list.Add(need);
        }
        return list;
    }
}
