/*
 * Pages through a list of announcements one at a time, showing title, content and a counter such
 * as 2/5. Show replaces the list and restarts at the first item; OnNext advances, and on the last
 * item closes the box instead.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 头条公告框：逐条显示登录服务器下发的头条
/// </summary>
public class TipGetAnnounce : MonoBehaviour
{
    public UILabel titleLabel;
    public UILabel contentLabel;
    public UILabel pageLabel;

    private List<MainAnnounce> announceList = new List<MainAnnounce>();
    private int index;

    public void Show(List<MainAnnounce> list)
    {
        announceList = list;
        index = 0;
        Refresh();
    }

    public void OnNext()
    {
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
        // An empty list leaves the labels untouched, and the next OnNext closes, since index < -1
        // is false.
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
