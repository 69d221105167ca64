/*
 * Notification definitions live in one static table, keyed by id and shared by every instance.
 * Read clears the table, waits for XmlHelper to parse the data file, then copies each parsed entry
 * in. ReRead runs Read on GameManager and waits for it.
 */
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 通知表
/// </summary>
public class NotificationPool : IDatabase
{
    // id为key , 实例化类为value
    private static Dictionary<int, NotificationInfo> notificationTable = new Dictionary<int, NotificationInfo>();

    public override IEnumerator Read ()
    {
        //清除 notificationTable
        notificationTable.Clear();

        //初始化一个实例，用于XmlHelper解析xml Node 之用
        NotificationInfo notificationInfo = new NotificationInfo();

        // Yielding here waits for the parse coroutine, so alList is complete before it is read.
        yield return GameManager.GetInstance().StartCoroutine(XmlHelper.GetInstance().getContentsByFiledName
                                                  (notificationInfo,
                                                   "Data/notification",
                                                   true));

        //从解析XML文件获取的结果
        List<object> data = XmlHelper.GetInstance().alList;

        //遍历，将数据插入到notificationTable
        foreach (object obj in data) {
            notificationInfo = (NotificationInfo)obj;
            // Add throws on a duplicate id, which stops the rest of the load.
            notificationTable.Add(notificationInfo.id, notificationInfo);
        }
    }

    public override IEnumerator ReRead ()
    {
        yield return GameManager.GetInstance().StartCoroutine(Read());
    }

    /// <summary>
    /// 根据指定的id查询相应的通知实例
    /// </summary>
    /// <param name="id">id</param>
    public static NotificationInfo GetNotificationInfo(int id)
    {
        if (notificationTable.ContainsKey(id)) {
            return notificationTable[id];
        }
        // An unknown id gives null rather than an exception.
        return null;
    }

    /// <summary>
    /// 获取整个通知表
    /// </summary>
    public static Dictionary<int, NotificationInfo> GetNotificationTable()
    {
        // This is the live dictionary, so a caller's changes affect every later lookup.
        return notificationTable;
    }

    public static void Test()
    {
        for (int i = 0; i < 3; i++)
        {
            NotificationInfo e = new NotificationInfo();
            e.id = 101 + i;
            e.title = "标题" + (i + 1);
            e.content = "内容内容内容内容" + (i + 1);
            if (i == 2)
            {
                e.repeatSign = 1;
                e.fixedHour = 17;
                e.fixedMin = 13;
            }
            // The entries get ids 101 to 103. Running Test twice, or after a load that holds those
            // ids, throws.
            notificationTable.Add(e.id, e);
        }
    }
}
