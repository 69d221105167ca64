/*
 * Loads research projects and the project tree from two XML tables and offers static lookups by
 * id, by type and by parent type. Read fills projectTable by id, keeps the first project of each
 * type in projectTypeTable, then builds projectTreeTable keyed by tree type. Each '$' list is
 * split and its pieces are paired by index. GetParentProjectTypeList walks the tree backward by
 * scanning every node's list of next types.
 */
using System.Collections.Generic;

public class InstitutePool : IDatabase
{
    private static Dictionary<ushort, ProjectInfo> projectTable = new Dictionary<ushort, ProjectInfo>();
    /// <summary>
    /// Holds one representative project per type: the first such row in the file.
    /// </summary>
    private static Dictionary<byte, ProjectInfo> projectTypeTable = new Dictionary<byte, ProjectInfo>();
    private static Dictionary<byte, ProjectTreeInfo> projectTreeTable = new Dictionary<byte, ProjectTreeInfo>();

    public override System.Collections.IEnumerator Read()
    {
        projectTreeTable.Clear();
        projectTable.Clear();
        projectTypeTable.Clear();
        /// 开始读取研究所项目信息表

        ProjectInfo projectInfo = new ProjectInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(projectInfo, "Data/institutetech", true));
        List<object> data = XmlHelper.GetInstance().alList;
        /// 便利每个研究所项目
        foreach (ProjectInfo item in data)
        {
            projectInfo = (ProjectInfo)item;
            // Currency ids and amounts are paired by index, so the amount list must be at least as
            // long as the id list.
            string[] idStr = projectInfo.upLevelNeedCurrencyTypeIds.Split('$');
            string[] numStr = projectInfo.upLevelNeedCurrencyNums.Split('$');
            /// 把升级所需要的数据放到项目信息类中
            for (int i = 0; i < idStr.Length; i++)
            {
                projectInfo.AddNeedCurrencyTypeId(byte.Parse(idStr[i]));
                projectInfo.AddNeedCurrencyNum(int.Parse(numStr[i]));
            }
            /// 把每个项目数据添加到projectTable
            projectTable.Add(projectInfo.id, projectInfo);
            // Later projects of an already seen type are stored only by id.
            if (!projectTypeTable.ContainsKey(projectInfo.type))
            {
                projectTypeTable.Add(projectInfo.type, projectInfo);
            }
        }

        /// 开始读取研究所项目树
        ProjectTreeInfo projectTreeInfo = new ProjectTreeInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(projectTreeInfo, "Data/institutetechTree", true));
        List<object> dataList = XmlHelper.GetInstance().alList;
        /// 便利每个研究所项目树
        foreach (ProjectTreeInfo item in dataList)
        {
            projectTreeInfo = (ProjectTreeInfo)item;
            // Next types and their required levels are paired by index: "2$3" with "5$10" means
            // type 2 needs level 5 and type 3 needs level 10.
            string[] typeStr = projectTreeInfo.nextInstitutetechType.Split('$');
            string[] lvStr = projectTreeInfo.nextNeedLv.Split('$');
            /// 把ProjectTreeData中的每个数据放到ProjectTreeInfo中
            for (int i = 0; i < typeStr.Length; i++)
            {
                projectTreeInfo.AddNextProjectType(byte.Parse(typeStr[i]));
                projectTreeInfo.AddNextNeedLv(byte.Parse(lvStr[i]));
            }
            /// 把每个项目数据添加到projectTreeTable
            projectTreeTable.Add(projectTreeInfo.institutetechType, projectTreeInfo);
        }
    }

    public override System.Collections.IEnumerator ReRead()
    {
        // Read is started and waited on, so this coroutine ends after the tables are
        // refilled.
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static ProjectInfo GetProjectInfoById(ushort id)
    {
        if (projectTable.ContainsKey(id))
        {
            return projectTable[id];
        }
        return null;
    }

    public static ProjectInfo GetProjectInfoByType(byte type)
    {
        if (projectTypeTable.ContainsKey(type))
        {
            return projectTypeTable[type];
        }
        return null;
    }

    public static Dictionary<byte, ProjectInfo> GetProjectTypeTable()
    {
        // Returns the live dictionary, so changes a caller makes alter the lookups.
        return projectTypeTable;
    }

    public static ProjectTreeInfo GetProjectTreeInfo(byte type)
    {
        if (projectTreeTable.ContainsKey(type))
        {
            return projectTreeTable[type];
        }
        return null;
    }

    public static List<byte> GetParentProjectTypeList(byte type)
    {
        List<byte> list = new List<byte>();
        foreach (ProjectTreeInfo item in projectTreeTable.Values)
        {

            // Reverse lookup: if tree 1 leads to [2,3] and tree 4 leads to [3], the parents of
            // type 3 are [1,4], in dictionary enumeration order.
            if (item.GetNextProjectTypeList().Contains(type))
            {
                list.Add(item.institutetechType);
            }
        }
        return list;
    }
}
