/*
 * Loads tutorial step entries and step queues from XML into two static tables shared by every
 * caller, then answers lookups against them. Read clears both tables, loads the steps, then loads
 * the queues and turns each queue's dash-separated text into a list of step numbers. Id lookups
 * return null on a miss.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Collections;
using UnityEngine;
public class GuidePool : IDatabase
{

    public class GuideItemInfo
    {
        public ushort id;
        public ushort level;
        public int type;
        public String panelName;
        public String buttonName;
        public int Msg;

        public String voice;
        public string dialogue = "0";
    }

    static Dictionary<ushort, GuideItemInfo> GuideInfoTable = new Dictionary<ushort, GuideItemInfo>();

    static Dictionary<int, GuideQueueInfo> QueueTable = new Dictionary<int, GuideQueueInfo>();
    /// <summary>
    /// 读取信息列表
    /// </summary>
    /// <returns></returns>
    public override IEnumerator Read()
    {
        QueueTable.Clear();
        GuideInfoTable.Clear();

        GuideItemInfo newdata = new GuideItemInfo();
        // Waits for the XML load to finish, then takes the parsed rows from the helper's shared
        // alList before the next load replaces it.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(newdata, "Data/guide", true));
        List<object> datas = XmlHelper.GetInstance().alList;
        for (int i = 0; i < datas.Count; i++)
        {
            newdata = (GuideItemInfo)datas[i];
            // Add throws ArgumentException on a duplicate id, which stops the coroutine partway
            // through the load.
            GuideInfoTable.Add(newdata.id, newdata);
        }
        

        GuideQueueInfo queue = new GuideQueueInfo();
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName(queue, "Data/GuideQueue", true));
        List<object> mdatas = XmlHelper.GetInstance().alList;
        for (int i = 0; i < mdatas.Count; i++)
        {
            queue = (GuideQueueInfo)mdatas[i];
            // For example, a queue string "3-4-5" becomes the steps 3, 4 and 5.
            queue.steps = GetSplit(queue.queue, '-');
            QueueTable.Add(queue.id, queue);
        }
        
       
    }

    public override IEnumerator ReRead()
    {


        GuideInfoTable.Clear();
        QueueTable.Clear();

        yield return GameManager.GetInstance().StartCoroutine( Read());
    }

    public static GuideItemInfo GetGuideInfo(int id)
    {

        GuidePool.GuideItemInfo info = new GuidePool.GuideItemInfo();
        // On a miss TryGetValue sets info to null, so the object created above is discarded and
        // null is returned.
        GuideInfoTable.TryGetValue((ushort)id, out info);
        return info;
    }

    public static List<GuideQueueInfo> GetQueueList()
    {
        List<GuideQueueInfo> infos = new List<GuideQueueInfo>();
        // Looks up keys 0 through Count minus one, so queue ids must run consecutively from zero
        // or the indexer throws KeyNotFoundException.
        for(int i=0;i<QueueTable.Count;i++)
        {
            infos.Add(QueueTable[i]);
        }
        
         return infos;
    }

    public static Dictionary<int, GuideQueueInfo> GetAllQueueTable()
    {
        // Hands out the live table itself, so a caller's edits change what every other getter
        // sees.
        Dictionary<int, GuideQueueInfo> infos = QueueTable;

        return infos;
    }

    public static List<GuideQueueInfo> GetForceQueue() {
        List<GuideQueueInfo> infos = new List<GuideQueueInfo>();

        for (int i = 0; i < QueueTable.Count; i++)
        {
            if(QueueTable[i].nextGuide!=0)
                infos.Add(QueueTable[i]);
        }

        return infos;
    }

    List<int> GetSplit(string str, char mchar) {
        List<int> list = new List<int>();

        String[] strList = str.Split(mchar);
        for (int i = 0; i < strList.Length; i++)
        {
            // int.Parse throws FormatException on an empty piece, so text such as "3--4" fails the
            // whole load.
            int temp = int.Parse(strList[i]);
            list.Add(temp);
        }
        return list;
    }

    public static GuideQueueInfo GetQueueInfo(int id)
    {
        if (QueueTable.ContainsKey(id))
        {
            return QueueTable[id];
        }

        return null;
    }

    
}
