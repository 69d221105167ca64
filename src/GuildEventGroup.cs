/*
 * GuildEvent holds one guild log entry: a tip id, the words that fill its placeholders, and a time
 * in seconds, and it sorts newest first. GuildEventGroup shows the controller's EventList seven
 * per page in a fixed set of item rows. Short pages are padded with null, so GuildEventItem hides
 * the spare rows. The page buttons move NowNum and call Refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildEvent : System.IComparable
{
    //读表编号
    public int id;
    //需要替换词组
    public List<string> NewReplaceWord = new List<string>();
    //时间戳
    public int times;
    //为了英文，统一
    public static string[] NeedReplaceWord = new string[] { "{1}", "{2}", "{3}", "{4}" };

    public string GetWord
    {
        get
        {
            // The tip's placeholders {1} to {4} are passed with NewReplaceWord to ReplaceWildcard,
            // then its description is returned.
            TipInfo info = TipPool.GetTipInfo((ushort)id);
            string str = string.Empty;
            info.ReplaceWildcard(NeedReplaceWord, NewReplaceWord);
            str = info.description;
            return str;
        }
    }

    public string HappenedTime
    {
        get
        {
            // Cast to long before multiplying by 1000, because seconds times 1000 can overflow
            // int: 3,000,000 s becomes 3,000,000,000 ms, which is above int's maximum of
            // 2,147,483,647.
            return TimeManager.ToStringDateAndTime((long)times * 1000);
        }
    }

    public int CompareTo(object obj)
    {
        GuildEvent Event = (GuildEvent)obj;
        // Compares the other event's time to this one, which reverses the order, so List.Sort puts
        // later times first.
        return Event.times.CompareTo(this.times);
    }

    /// <summary>
    /// For tip code 27307, word 2 becomes a position name only when it parses as a number; for
    /// 27310, words 1 and 3 are converted without that check.
    /// </summary>
    public void Check(TipInfo info)
    {
        //任命职位
        if (info.code == 27307)
        {
            int pos = 0;
            bool check = int.TryParse(NewReplaceWord[2], out pos);
            if (check)
            {
                NewReplaceWord[2] = GuildPlayer.GetPosNameByPos(int.Parse(NewReplaceWord[2]));
            }
        }
        //职位交换
        else if (info.code == 27310)
        {
            NewReplaceWord[1] = GuildPlayer.GetPosNameByPos(int.Parse(NewReplaceWord[1]));
            NewReplaceWord[3] = GuildPlayer.GetPosNameByPos(int.Parse(NewReplaceWord[3]));
        }
    }
}

public class GuildEventGroup : MonoBehaviour
{
    //每页事件数
    private const int eventNum = 7;
    public List<GuildEventItem> ItemList;
    public UIGrid grid;
    public UILabel PageNum;
    private int NowNum = 1;
    private int MaxNum = 1;

    private GuildController guildController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController;
        }
    }

    public void Init()
    {
    }

    public void Refresh()
    {
        int count = guildController.EventList.Count;
        // At seven per page, 14 events give 2 pages, 15 give 3, and 0 gives 1.
        if (count % eventNum == 0 && count > 0)
        {
            MaxNum = count / eventNum;
        }
        else
        {
            MaxNum = count / eventNum + 1;
        }
        // GetList always returns exactly seven entries, so ItemList may hold no more than seven
        // rows.
        List<GuildEvent> list = GetList(NowNum - 1);
        for (int i = 0; i < ItemList.Count; i++)
        {
            ItemList[i].SetItemValue(list[i]);
        }
        PageNum.text = NowNum.ToString() + "/" + MaxNum.ToString();
    }

    public void NextPage()
    {
        if (NowNum < MaxNum)
        {
            NowNum++;
            Refresh();
        }
    }

    public void TopLeft()
    {
        NowNum = 1;
        Refresh();
    }

    public void TopRight()
    {
        NowNum = MaxNum;
        Refresh();
    }

    public void LastPage()
    {
        if (NowNum > 1)
        {
            NowNum--;
            Refresh();
        }
    }

    public List<GuildEvent> GetList(int page)
    {
        List<GuildEvent> list = new List<GuildEvent>();
        for (int i = page * eventNum; i < page * eventNum + eventNum; i++)
        {
            if (i < guildController.EventList.Count)
            {
                list.Add(guildController.EventList[i]);
            }
            else
            {
                list.Add(null);
            }
        }
        return list;
    }
}
