/*
 * Keeps the client-side friend state: the friend, applicant, stranger and add-candidate lists, the
 * single search result, counters from the server and the friend-point shop goods. FriendAction
 * fills these from server replies. Panels read them through the page helpers, which cut a list
 * into pages of four numbered from 1. FriendForPlayer is one person's record; it turns byte flags
 * into give and collect states and defines a sort order. FriendDetailDialog shows one record and
 * sends delete, chat and give requests. SetID and GetID convert between account IDs and the number
 * shown to players.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FriendController : IHandler
{
    private Player player;

    public FriendForPlayer CurFriend;
    /// <summary>
    /// 送体力
    /// </summary>
    public byte GetNumMax; 
    /// <summary>
    /// 可获得的体力数
    /// </summary>
    public byte GetNum;               

    public byte newFriendCount;
    public byte newFriendGive;

    public int FriendPoint;
    public FriendGoods buyFriendGoods;
    public bool BuySucces;
    private List<FriendForPlayer> friendsList = new List<FriendForPlayer>();
    private List<FriendForPlayer> strangerList = new List<FriendForPlayer>();
  
    private List<FriendForPlayer> ApplyList = new List<FriendForPlayer>();
    public List<FriendForPlayer> AddFriendList = new List<FriendForPlayer>();
    private FriendForPlayer SearchPerson = new FriendForPlayer();
    //可加好友数限制
    public int FriendsLimit = 200;
    /// <summary>
    /// 当前显示的好友页码
    /// </summary>
    public int FriendPageNum = 1;
    public int ApplyPageNum = 1;

    public List<FriendGoods> friendGoodsList = new List<FriendGoods>();

    /// <summary>
    /// Worked example: SetID(5) computes 5 * 13 = 65, then 65 ^ 11 = 74. GetID(74) computes 74 ^ 11
    /// = 65, then 65 / 13 = 5. Multiplication binds tighter than XOR, so SetID needs no
    /// parentheses.
    /// </summary>
    private static int ID_Multiple = 13;     //ID乘的系数
    private static int ID_Key = 11;          //ID乘以系数后和此数量异或的值

    public bool IsNew
    {
        get 
        {
            if (newFriendCount>0 || newFriendGive >0)
            {
                return true;
            }

            return false;
        }
    }

    public static int SetID(int id)
    {
        return id * ID_Multiple ^ ID_Key;
    }

    public static int GetID(int id)
    {
        return ( id ^ ID_Key ) / ID_Multiple;
    }

    /// <summary>
    /// Pages hold four entries. With 8 entries the result is 2, with 9 it is 3, and an empty list
    /// still reports 1 page.
    /// </summary>
    public int ApplypageMax
    {
        get
        {
            if (ApplyList.Count > 0 && ApplyList.Count % 4 == 0)
            {
                return ApplyList.Count / 4;
            }
            else
            {
                return ApplyList.Count / 4 + 1;
            }
        }
    }

    public int FriendpageMax
    {
        get
        {
            if (friendsList.Count > 0 && friendsList.Count % 4 == 0)
            {
                return friendsList.Count / 4;
            }
            else
            {
                return friendsList.Count / 4 + 1;
            }
        }
    }

    public HandlerType GetHanderType()
    {
        return HandlerType.Friend;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
    }

    public bool IsEnd()
    {
        return true;
    }

    public FriendForPlayer GetFromFriendList(int rId)
    {
        return null;
    }

    public FriendForPlayer GetFromStrangerList(int rId)
    {
        return null;
    }

    public List<FriendForPlayer> GetFriendListForPage(int num)
    {
        List<FriendForPlayer> list = new List<FriendForPlayer>();
        // Page num covers indices (num - 1) * 4 to num * 4 - 1, so page 2 covers 4 to 7. Indices
        // past the end are skipped, so the last page may be short and a page beyond it comes back
        // empty.
        for (int i = (num - 1) * 4; i < num * 4; i++ )
        {
            if (i < friendsList.Count)
            {
                list.Add(friendsList[i]);
            }
        }

        return list;
    }

    public List<FriendForPlayer> GetApplyListForPage(int num)
    {
        List<FriendForPlayer> list = new List<FriendForPlayer>();
        for (int i = (num - 1) * 4; i < num * 4; i++)
        {
            if (i < ApplyList.Count)
            {
                list.Add(ApplyList[i]);
            }
        }

        return list;
    }
    /*
     * 在friendList 中添加好友
     */
    public void AddInFriendsList(FriendForPlayer tFriend)
    {
        friendsList.Add(tFriend);
    }
    /*
     * 在申请列表中添加
     */
    public void AddInApplyList(FriendForPlayer tStranger)
    { 
        ApplyList.Add(tStranger);  
    }
    
    /*
     * 查找 friend 或者 stranger 列表中
     * 是否有需要查找的名字
     */
    public FriendForPlayer FindFriend(string name)
    {
        // Friends are searched before strangers, and the first exact name match wins.
        foreach (FriendForPlayer f in friendsList)
        {
            if (f.name == name)
            {
                return f;
            }
        }
        foreach (FriendForPlayer f in strangerList)
        {
            if (f.name == name)
            {
                return f;
            }
        }
        return null;
    }
    /*
     * 从好友列表中 根据roleId 删除好友
     */
    public void RemoveFriend(int rId)
    {
        for(int i = 0;i < friendsList.Count;i++)
        {
            if(friendsList[i].accountId == rId)
            {
                friendsList.Remove(friendsList[i]);              
            }
        }
    }

    public void RemoveStranger(int rId)
    {
    }
    /*
     * 清空从stranger 列表
     */
    public void ClearStrangersList()
    {
        strangerList.Clear();
    }
    /*
     * 获取朋友列表
     */
    public List<FriendForPlayer> GetFriendsList()
    {

        return friendsList;
    }

    public List<FriendForPlayer> GetSearchFriendList() 
    {
        List<FriendForPlayer> list = new List<FriendForPlayer>();
        // An accountId of 0 marks an empty result, so the returned list has either zero entries or
        // one.
        if (SearchPerson.accountId != 0) 
        {
            list.Add(SearchPerson);
        }

        return list;
    }

    public void SetEmptySearchFriend() 
    {
        // Replaces the object instead of clearing its fields, so a list that still holds the old
        // instance keeps the old values.
        SearchPerson = new FriendForPlayer();
    }

    /*
     * 获取申请列表
     */
    public List<FriendForPlayer> GetStrangerList()
    {
        return strangerList;
    }

    public List<FriendForPlayer> GetApplyList()
    {
        return ApplyList;
    }

    public FriendForPlayer SetPersonValue(int aId, string name, byte level, byte icon,int combat, string guild)
    {
        SearchPerson.accountId = aId;
        SearchPerson.name = name;
        SearchPerson.level = level;
        SearchPerson.icon = icon;
        SearchPerson.Combat = combat;
        SearchPerson.GuildName = guild;
        AddFriendList.Clear();
        // AddFriendList now holds the same object as SearchPerson, so later edits to one show in
        // the other.
        AddFriendList.Add(SearchPerson);
        return SearchPerson;
    }

    public void AgreeAll()
    {
        // Applicants are appended to the friend list without a duplicate check, and then the
        // applicant list is emptied.
        foreach (FriendForPlayer f in ApplyList)
        {
            AddInFriendsList(f);
        }
        ApplyList.Clear();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public void RejectAll()
    { 
        ApplyList.Clear();
        PanelManager.GetInstance().RefrushCurrentPanel();
    }

    public FriendForPlayer GetWaitingPerson()
    {
        return null;
    }

    public FriendForPlayer GetFriend(int id)
    {
        foreach (FriendForPlayer f in friendsList)
        {
            if (f.accountId == id)
            {
                return f;
            }
        }
        return null;
    }

    /// <summary>
    /// 可领取的好友赠送
    /// </summary>
    public byte GetGiveCount()
    {
        byte num = 0;
        foreach (FriendForPlayer f in friendsList)
        {
            // Counts friends whose Get is nonzero and Has is zero, meaning gifts that are offered
            // and not yet collected.
            if (f.CanGet && !f.HasGet)
            {
                num++;
            }
        }
        return num;
    }

    public FriendGoods GetFriendGoods(short id)
    {
        foreach (FriendGoods f in friendGoodsList)
        {
            if (f.id == id)
            {
                return f;
            }
        }
        return null;
    }


}

/*
 * 	好友，申请列表，和来waiting列表
 *  东西包含并不相同
 */
public class FriendForPlayer : System.IComparable   
{
    /// <summary>
    /// Which fields are filled depends on the reply that built the record: friend-list entries
    /// carry the Give, Get and Has flags, and applicants carry Applycode.
    /// </summary>
    public int accountId;
    public string name;
    public byte level;
    public byte icon; 
    public string GuildName; 
    public int Combat;
    public int LastTime;
    public string Applycode;
    public byte Give;
    public byte Get;
    public byte Has;

    public bool CanGiveOther
    {
        get
        {
            // A Give of 0 means nothing has been sent to this friend yet, so giving is allowed.
            if (Give == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }                
    }

    public bool CanGet
    {
        get 
        {
            if (Get == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }

    public bool HasGet
    {
        get
        {
            if (Has == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Sorts in descending order: higher Get first, then higher Give, then higher Combat, because
    /// each comparison puts the other object's value first. The cast throws if obj is not a
    /// FriendForPlayer.
    /// </summary>
    public int CompareTo(object obj)
    {
        FriendForPlayer _obj = (FriendForPlayer)obj;

        if (_obj.Get == Get)
        {
            if (_obj.Give == Give)
            {
                return _obj.Combat.CompareTo(this.Combat);
            }
            else
            {
                return _obj.Give.CompareTo(this.Give);
            }
        }
        else
        {
            return _obj.Get.CompareTo(this.Get);
        }

    }
}

/// <summary>
/// Fills its labels from the record passed to SetItemValue. DeleteFriend and the chat opener act on
/// friendController.CurFriend instead, so other code must point CurFriend at the same person.
/// </summary>
public class FriendDetailDialog : MonoBehaviour,IItemValue 
{
    public UIIcon icon;
    public UILabel label_name;
    public UILabel label_lv;
    public UILabel label_guild;
    public UILabel label_combat;
    public UILabel label_id;
    public GameObject Btn_Give;
    public GameObject Btn_HasGive;

    FriendForPlayer friend;

    private FriendController friendController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Friend) as FriendController; }
    }

    public void SetItemValue(object item) 
    {
        friend = (FriendForPlayer)item;

        label_name.text = friend.name;
        label_lv.text = "Lv."+friend.level.ToString();
        label_guild.text = friend.GuildName;
        label_combat.text = friend.Combat.ToString();
        // Shows the encoded number from SetID, not the raw account id.
        label_id.text = FriendController.SetID(friend.accountId).ToString();
        Btn_Give.SetActive(friend.CanGiveOther);
        Btn_HasGive.SetActive(!friend.CanGiveOther);
        // The texture path is built from the icon byte, and a missing resource leaves a null
        // texture.
        icon.icon.mainTexture = Resources.Load("Icon/" + Config.PlayerIconPath + "icon" + friend.icon) as Texture;

    }

    public object GetItemValue() 
    {
        return friend;
    }

    public void Refresh()
    {
        if (friend != null)
        {
            label_name.text = friend.name;
            label_lv.text = "Lv." + friend.level.ToString();
            label_guild.text = friend.GuildName;
            label_combat.text = friend.Combat.ToString();
            label_id.text = FriendController.SetID(friend.accountId).ToString();
            Btn_Give.SetActive(friend.CanGiveOther);
            Btn_HasGive.SetActive(!friend.CanGiveOther);
            icon.icon.mainTexture = Resources.Load("Icon/" + Config.PlayerIconPath + "icon" + friend.icon) as Texture;
        }
    }

    public void DeleteFriend()
    {
        // The dialog hides itself before the request is sent; the list changes only when the reply
        // triggers a fresh friend list.
        this.gameObject.SetActive(false);
        FriendAction.GetInstance().DeleteFriend(friendController.CurFriend.accountId);
    }

    public void TalkWithFriend()
    {
        GameManager.GetInstance().StartCoroutine(ShowChatPanel());
    }

    IEnumerator ShowChatPanel()
    {
        // Waits for the panel coroutine to finish so GetPanel can find the chat panel before
        // FriendToChat is called.
        yield return GameManager.GetInstance().StartCoroutine(PanelManager.GetInstance().ShowPanelCoroutine(Config.ChatPanel, false, false));
        ChatPanel panel = PanelManager.GetInstance().GetPanel(Config.ChatPanel) as ChatPanel;
        panel.FriendToChat(friendController.CurFriend.accountId, friendController.CurFriend.name, friendController.CurFriend.icon);
    }

    public void Closed()
    {
        this.gameObject.SetActive(false);
    }

    public void Give()
    {
        FriendAction.GetInstance().ApplyGive(friend.accountId);
    }
}
