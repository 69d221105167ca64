/*
 * Runs the friend screen, a singleton panel with three modes (friend list, pending applications,
 * add-friend suggestions) that share one pool of four rows. Tab handlers set panelType.
 * CheckFriendList and CheckApplyList also send a server request, while CheckAdd requests new
 * suggestions and refreshes at once. Refresh rebuilds everything from the shared FriendController:
 * counters, paging labels, the shop button and the red-dot tips. The paging, bulk and search
 * handlers check local state before they send FriendAction requests.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FriendPanel : BasePanel
{
    /// <summary>
    /// 好友面板类型，好友列表，请求列表，添加好友
    /// </summary>
    public enum FriendPanelType
    {
        FriendList = 1,
        AddFriend = 2,
        ApplyList = 3,
    }

    /// <summary>
    /// Assigned in Init, so GetInstance returns null until the panel has been initialized; rows
    /// call it from Refresh and OnClick.
    /// </summary>
    private static FriendPanel instance;

    /// <summary>
    /// 好友面板类型
    /// </summary>
    public FriendPanelType panelType = FriendPanelType.FriendList;

    public GameObject TypeFriend;
    public GameObject TypeApply;
    public GameObject TypeAdd;

    public UILabel Label_frinedPageNum;
    public UILabel Label_ApplyPageNum;

    public UIGrid grid;

    public UIInput InputId;
    public UILabel label_Count;
    public UILabel label_Get;
    public FriendDetailDialog Detail;
    public UILabel label_Id;

    private UIItemListPool friendItemList = new UIItemListPool();

    /// <summary>
    /// 新的好友请求提示图片
    /// </summary>
    public GameObject newFriendTipObj;
    /// <summary>
    /// 新的赠送提示图片
    /// </summary>
    public GameObject newGiveTipObj;
    /// <summary>
    /// 好友购物点数
    /// </summary>
    public UILabel label_point;
    /// <summary>
    /// 好友商店按钮
    /// </summary>
    public GameObject friendShopBtn;
    private FriendController friendController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Friend) as FriendController; }
    }
    private Player player
    {
        get { return GameManager.GetInstance().GetPlayer(); }
    }
    public static FriendPanel GetInstance()
    {
        return instance;
    }

    public override IEnumerator Init()
    {
        instance = this;
        // The pool holds four rows under the grid, and every mode reuses the same rows.
        friendItemList.Init(Config.FriendItem, 4, this.grid.gameObject);
        grid.Reposition();        
        return base.Init();
    }

    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().ShowPlayerTitle(false);
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();
        label_Count.text = friendController.GetFriendsList().Count + "/" + friendController.FriendsLimit;
        label_Get.text = friendController.GetNum + "/" + friendController.GetNumMax;
        label_point.text = player.FriendPiont.ToString();
        // The shop button is shown only when the FriendShop function state is exactly Open.
        FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.FriendShop);
        if (state == FunctionShieldState.Open)
        {
            friendShopBtn.SetActive(true);
        }
        else
        {
            friendShopBtn.SetActive(false);
        }

        if (panelType == FriendPanelType.FriendList)
        {            
            TypeFriend.SetActive(true);
            TypeApply.SetActive(false);
            TypeAdd.SetActive(false);            
            // Clamps the page after the list shrinks. For example, if the page is 3 and
            // FriendpageMax drops to 2, the page becomes 2 before the rows are fetched.
            if (friendController.FriendPageNum > friendController.FriendpageMax)
            {
                friendController.FriendPageNum = friendController.FriendpageMax;
            }
            friendItemList.Refresh(friendController.GetFriendListForPage(friendController.FriendPageNum), "SetItemValue");           
            Label_frinedPageNum.text = friendController.FriendPageNum + "/" + friendController.FriendpageMax;
            if (Detail.gameObject.activeSelf)
                Detail.Refresh();
            // The give tip counter is recomputed on every friend-list refresh. It is forced to 0
            // once the daily receive limit is reached, so no tip shows when nothing more can be
            // received.
            friendController.newFriendGive = friendController.GetGiveCount();
            if (friendController.GetNum >= friendController.GetNumMax)
            {
                friendController.newFriendGive = 0;
            }
        }
        else if (panelType == FriendPanelType.ApplyList)
        {
            TypeFriend.SetActive(false);
            TypeApply.SetActive(true);
            TypeAdd.SetActive(false);
            if (friendController.ApplyPageNum > friendController.ApplypageMax)
            {
                friendController.ApplyPageNum = friendController.ApplypageMax;
            }
            friendItemList.Refresh(friendController.GetApplyListForPage(friendController.ApplyPageNum), "SetItemValue");
            Label_ApplyPageNum.text = friendController.ApplyPageNum + "/" + friendController.ApplypageMax;
            // The pending count is cast to byte, so more than 255 applications wraps around. It is
            // zeroed when the friend list is full, because no application could then be accepted.
            friendController.newFriendCount = (byte)friendController.GetApplyList().Count;
            if (friendController.GetFriendsList().Count >= friendController.FriendsLimit)
            {
                friendController.newFriendCount = 0;
            }
        }
        else
        {
            TypeFriend.SetActive(false);
            TypeApply.SetActive(false);
            TypeAdd.SetActive(true);
            friendItemList.Refresh(friendController.AddFriendList, "SetItemValue");
            // The displayed id is the player's id passed through FriendController.SetID.
            // SearchFriend passes typed input through FriendController.GetID before sending it.
            label_Id.text = FriendController.SetID((int)GameManager.GetInstance().GetPlayer().id).ToString();           
        }
        // The tip objects are updated in every mode. In add-friend mode the counters are not
        // recomputed, so they keep the values from the last friend-list or apply-list refresh.
        if (friendController.newFriendCount > 0)
        {
            NGUITools.SetActive(newFriendTipObj, true);
        }
        else
        {
            NGUITools.SetActive(newFriendTipObj, false);
        }
        if (friendController.newFriendGive > 0)
        {
            NGUITools.SetActive(newGiveTipObj, true);
        }
        else
        {
            NGUITools.SetActive(newGiveTipObj, false);
        }
    }

    /// <summary>
    /// Only switches the mode and requests data from the server. The list on screen is not rebuilt
    /// here.
    /// </summary>
    public void CheckFriendList()
    {
        panelType = FriendPanelType.FriendList;        
        FriendAction.GetInstance().GetFriendsInfo();
        MusicManager.instance.Play(AudioConfig.UI_SelletCheck);
    }

    public void CheckApplyList()
    {        
        panelType = FriendPanelType.ApplyList;        
        FriendAction.GetInstance().GetApplyList();
        MusicManager.instance.Play(AudioConfig.UI_SelletCheck);
    }

    /// <summary>
    /// Unlike the other tabs, this refreshes at once with whatever AddFriendList already holds,
    /// while Replacement requests a new batch.
    /// </summary>
    public void CheckAdd()
    {       
        panelType = FriendPanelType.AddFriend;
        MusicManager.instance.Play(AudioConfig.UI_SelletCheck);
        Replacement();        
        Refresh();
    }

    public void PageUpFriend()
    {
        // Paging stays within 1..FriendpageMax. Each button press that moves the page triggers a
        // full Refresh.
        if (friendController.FriendPageNum > 1)
        {
            friendController.FriendPageNum--;
            Refresh();
        }
    }

    public void PageDownFriend()
    {
        if (friendController.FriendPageNum < friendController.FriendpageMax)
        {
            friendController.FriendPageNum++;
            Refresh();
        }
    }

    public void PageUpApply()
    {
        if (friendController.ApplyPageNum > 1)
        {
            friendController.ApplyPageNum--;
            Refresh();
        }
    }

    public void PageDownApply()
    {
        if (friendController.ApplyPageNum < friendController.ApplypageMax)
        {
            friendController.ApplyPageNum++;
            Refresh();
        }
    }

    public void ShowDetail()
    {
        Detail.gameObject.SetActive(true);
        Detail.SetItemValue(friendController.CurFriend);
    }

    public void SearchFriend()
    {
        // Empty or non-numeric input is ignored, and no request is sent.
        if (!string.IsNullOrEmpty(InputId.value))
        {
            int parseId = 0;
            if (int.TryParse(InputId.value, out parseId))
            {
                parseId = int.Parse(InputId.value);
                int id = FriendController.GetID(parseId);
                FriendAction.GetInstance().SearchFriend(id);
            }            
        }
    }

    public void GetAll()
    {
        // Sends one GetAll request only when the player is under the daily receive limit and at
        // least one friend can still be received from. The loop breaks after the first match, so
        // the request is sent at most once.
        if (friendController.GetNum < friendController.GetNumMax)
        {
            foreach (FriendForPlayer item in friendController.GetFriendsList())
            {
                if (item.CanGet)
                {
                    FriendAction.GetInstance().GetAll();
                    break;
                }
            }
        }
    }

    public void GiveAll()
    {
        // Sends a single GiveAll request if any friend can still be given to. The player-wide
        // limit is not checked here.
        foreach (FriendForPlayer item in friendController.GetFriendsList())
        {
            if (item.CanGiveOther)
            {
                FriendAction.GetInstance().GiveAll();
                break;
            }
        }
    }

    public void AgreeAll()
    {
        // Bulk agree or reject requests are sent only when the pending list is not empty.
        if(friendController.GetApplyList().Count>0)
        {
            FriendAction.GetInstance().AgreeAll();
        }        
    }

    public void RejectAll()
    {
        if (friendController.GetApplyList().Count > 0)
        {
            FriendAction.GetInstance().RejectAll();
        }        
    }

    public void Replacement()
    {
        FriendAction.GetInstance().ApplyAddFriendList();        
    }

    /// <summary>
    /// 显示好友商店
    /// </summary>
    public void ShowFriendShop()
    {
        PanelManager.GetInstance().ShowPanel(Config.FriendShopPanel, false, false);
    }
}
