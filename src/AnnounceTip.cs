/*
 * Pages through a list of announcements one at a time, showing the title, the content and a
 * counter such as 2/5. GetInstance returns the last instance that ran Awake, until that instance
 * is destroyed. OnNext moves to the next entry and closes the popup after the last one.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 公告框：逐条显示公告
/// </summary>
public class AnnounceTip : MonoBehaviour
{
    private static AnnounceTip instance;

    public UILabel titleLabel;
    public UILabel contentLabel;
    public UILabel pageLabel;

    private List<Announce> announceList = new List<Announce>();
    private int index;

    public static AnnounceTip GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        // The static is cleared only if it still points at this object, so a newer popup's
        // instance is kept.
        if (instance == this)
        {
            instance = null;
        }
    }

    public void Show(List<Announce> list)
    {
        announceList = list;
        index = 0;
        Refresh();
    }

    public void OnNext()
    {
        // With 3 entries, index moves 0 to 1 to 2, and the next press closes; with an empty list
        // the test 0 < -1 fails and it closes at once.
        if (index < announceList.Count - 1)
        {
            index++;
            Refresh();
        }
        else
        {
            Close();
        }
    }

    private void Refresh()
    {
        // An empty list leaves the labels unchanged.
        if (announceList.Count == 0)
        {
            return;
        }
        titleLabel.text = announceList[index].title;
        contentLabel.text = announceList[index].content;
        pageLabel.text = (index + 1) + "/" + announceList.Count;
    }

    public void Close()
    {
        NGUITools.Destroy(gameObject);
    }
}
