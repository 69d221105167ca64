/*
 * Handler that holds GM help state shared with Gm0nlinepanel: the ask counter, the list of ask
 * entries shown in its grid, and the pubCurState flag the panel writes. Init only marks it
 * finished.
 */
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class GmOnLineContoller : IHandler
{
    bool isEnd = false;
    public int asknums;
    public int newAskNums;

    public int gmReplyState;

    public bool pubCurState;

    public List<int> replyID = new List<int>();

    public myAskItemInfo Cur_Info;    //当前的选中Item
    

    public List<myAskItemInfo> myaskinfo = new List<myAskItemInfo>();

    public Dictionary<int, myAskItemInfo> GmOnLineTable = new Dictionary<int, myAskItemInfo>();
    public HandlerType GetHanderType()
    {
        return HandlerType.GmOnline;
    }

    public void Init(Player oPlayer)
    {
        // The player is ignored; IsEnd reports true once Init has run.
        isEnd = true;
    }

    public bool IsEnd()
    {
        return isEnd;
    }
}
