/*
 * Loads the share mission rows of Data/shareMission into a static dictionary keyed by id, which
 * getInfo reads once Read has finished. ReRead just runs Read again.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 分享任务表 Data/shareMission
/// </summary>
public class ShareMissionPool : IDatabase
{
    private static Dictionary<int, ShareMissionInfo> shareMissionTable = new Dictionary<int, ShareMissionInfo>();

    public override IEnumerator Read()
    {
        shareMissionTable.Clear();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(new ShareMissionInfo(), "Data/shareMission", true));
        foreach (object obj in XmlHelper.GetInstance().alList)
        {
            ShareMissionInfo info = (ShareMissionInfo)obj;
            // Indexer assignment, so a repeated id keeps the last row read instead of throwing.
            shareMissionTable[info.id] = info;
        }
    }

    public override IEnumerator ReRead()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    public static ShareMissionInfo getInfo(int id)
    {
        ShareMissionInfo info;
        shareMissionTable.TryGetValue(id, out info);
        return info;
    }
}
