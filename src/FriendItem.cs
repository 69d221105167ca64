/*
 * Renders one player row that is reused for three FriendPanel modes. Refresh reads
 * FriendPanel.panelType to show the add-friend, apply-list or give/receive controls. In the
 * give/receive mode it also reads the shared FriendController's daily receive counters. The button
 * handlers forward the row's accountId, or the whole friend record, to FriendAction.
 */
using UnityEngine;

public class FriendItem : MonoBehaviour, IItemValue {
    private FriendForPlayer friendData;      
    public UILabel label_name;
    public UILabel label_guild;
    public UILabel label_lv;
    public UILabel label_combat;
    public GameObject Type_Applylist;
    public GameObject Type_Add;
    public GameObject Type_Give;
    public GameObject Btn_Give;
    public GameObject Btn_Get;
    public GameObject Btn_Has;
    public GameObject Limit;
    public UIIcon Icon;
    private FriendController friendController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Friend) as FriendController; }
    }
    /// <summary>
    /// The pool calls this on each row with a FriendForPlayer; any other object type makes the cast
    /// throw.
    /// </summary>
    public void SetItemValue(object item)
    {
        friendData = (FriendForPlayer)item;
        Refresh();
    }

    public object GetItemValue()
    {
        return friendData;
    }

    public void Refresh()
    {
        label_name.text = friendData.name;
        label_lv.text = "Lv." + friendData.level;
        label_guild.text = friendData.GuildName;
        label_combat.text = friendData.Combat.ToString();
        // The avatar texture is loaded from Resources by concatenating a path with the numeric
        // icon id. If nothing is found there, the cast yields null.
        Icon.icon.mainTexture = Resources.Load("Icon/" + Config.PlayerIconPath + "icon" + friendData.icon) as Texture;
        if (FriendPanel.GetInstance().panelType == FriendPanel.FriendPanelType.AddFriend)
        {
            Type_Applylist.SetActive(false);
            Type_Add.SetActive(true);
            Type_Give.SetActive(false);
        }             
        else if(FriendPanel.GetInstance().panelType == FriendPanel.FriendPanelType.ApplyList)
        {
            Type_Applylist.SetActive(true);
            Type_Add.SetActive(false);
            Type_Give.SetActive(false);
        }
        else
        {
            Type_Applylist.SetActive(false);
            Type_Add.SetActive(false);
            Type_Give.SetActive(true);
            // Exactly one of the give and already-given buttons is visible, chosen by
            // CanGiveOther.
            Btn_Give.SetActive(friendData.CanGiveOther);
            Btn_Has.SetActive(!friendData.CanGiveOther);
            // The receive button depends on the player-wide limit as well as on the friend. For
            // example, with GetNum 10 and GetNumMax 10, Limit is shown and Get is hidden for every
            // friend, even ones whose CanGet is true.
            if (friendController.GetNum < friendController.GetNumMax)
            {
                Limit.SetActive(false);
                if (friendData.CanGet&&friendData.HasGet == false)
                {
                    Btn_Get.SetActive(true);
                }
                else
                {
                    Btn_Get.SetActive(false);
                }
            }
            else
            {
                Limit.SetActive(true);
                Btn_Get.SetActive(false);
            }
        }
    }

    void OnClick()
    {
        // Only rows in the friend list open details. CurFriend must be set before ShowDetail,
        // because ShowDetail reads it.
        if (FriendPanel.GetInstance().panelType == FriendPanel.FriendPanelType.FriendList)
        {
            friendController.CurFriend = friendData;               
            FriendPanel.GetInstance().ShowDetail();
        }        
    }

    public void Give()
    {
        FriendAction.GetInstance().ApplyGive(friendData.accountId);
    }

    public void Get()
    {
        FriendAction.GetInstance().ApplyGet(friendData.accountId);

    }

    public void AddFriend()
    {               
        FriendAction.GetInstance().MakeFriend(friendData.accountId);
    }

    public void Agree()
    {        
        FriendAction.GetInstance().AgreeOrReject(friendData, (int)FriendDispose.Agree);
    }

    public void Reject()
    {        
        FriendAction.GetInstance().AgreeOrReject(friendData, (int)FriendDispose.Reject);                
    }
}
