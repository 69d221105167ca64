/*
 * Shows the player's guild members five at a time in a fixed set of `GuildPlayerItem` rows, using
 * a one-based page number. `Refresh` recomputes the page count, sorts the controller's member
 * list, and hands each row one member or null. The page buttons reset the table's position and
 * clipping to the values captured in `Init` before redrawing. The sort buttons set
 * `guildController.sortType`, then sort and redraw.
 */
using System.Collections.Generic;
using UnityEngine;

public class MemberListGroup : MonoBehaviour {
    public List<GuildPlayerItem> PlayerItem_list; 
    public UILabel PageNum; 
    /// <summary>
    /// One-based current page. `GetList` takes the zero-based index, `NowNum - 1`.
    /// </summary>
    private int NowNum = 1; 
    private int MaxNum = 1;
	private const int PageCount = 5;
    private Vector3 pos;
    private static MemberListGroup instance;
    public UITable table;

    private GuildController guildController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild) as GuildController; }
    }

    public static MemberListGroup GetInstance()
    {
        return instance;
    }
    public void Refresh() {
        // Ceiling division: 12 members gives 12 % 5 = 2, so 12/5 + 1 = 3 pages. 10 members gives
        // 2. An empty list gives 0.
        MaxNum = guildController.MyGuildMemberList.Count % PageCount == 0 ? guildController.MyGuildMemberList.Count / PageCount : guildController.MyGuildMemberList.Count / PageCount + 1;
        List<GuildPlayer> list = GetList(NowNum-1);
        for (int i = 0; i < PlayerItem_list.Count; i++) {
            PlayerItem_list[i].SetItemValue(list[i]);
        }
        PageNum.text = NowNum.ToString()+"/"+MaxNum.ToString();
    }

    public void Init()
    {
        instance = this;
        // The table's starting position is kept so paging can put the scrolled table back. `Init`
        // therefore has to run before any page change.
        pos = table.transform.localPosition;
    }

    /// <summary>
    /// The tweens of rows on the old page are reset first. Position and clip offset are cleared
    /// before `Refresh`, and the scroll view is reset after the new rows are set.
    /// </summary>
    public void NextPage() {
        if (NowNum < MaxNum) {
            ResetTween();
            NowNum = NowNum + 1;
            table.transform.localPosition = pos;
            table.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
            Refresh();
            table.GetComponent<UIScrollView>().ResetPosition();
        }
    }


    /// <summary>
    /// Jumps to the first page. Unlike next and previous, it neither resets row tweens nor resets
    /// the scroll view.
    /// </summary>
    public void TopLeft()
    {
        NowNum = 1;
        table.transform.localPosition = pos;
        table.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
        Refresh();
    }


    public void TopRight()
    {
        NowNum = MaxNum;
        table.transform.localPosition = pos;
        table.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
        Refresh();
    }

    public void LastPage() {
        if (NowNum > 1) {
            ResetTween();
            NowNum = NowNum - 1;
            table.transform.localPosition = pos;
            table.GetComponent<UIPanel>().clipOffset = new Vector2(0, 0);
            Refresh();
            table.GetComponent<UIScrollView>().ResetPosition();
        }
    }

    /// <summary>
    /// Plays forward the tween of each row whose tween target is currently active.
    /// </summary>
    public void ResetTween()
    {
        foreach (GuildPlayerItem item in PlayerItem_list)
        {
            if (item.tween.tweenTarget.activeSelf)
            {
                item.tween.Play(true);
            }
        }
    }

    /// <summary>
    /// Returns exactly `PageCount` entries and pads missing members with null, so every row gets a
    /// value. With 12 members and index 2, slots 10 to 14 give two members and three nulls. The
    /// controller's list is sorted in place on every call.
    /// </summary>
    public List<GuildPlayer> GetList(int page) {
        List<GuildPlayer> list = new List<GuildPlayer>();
        guildController.MyGuildMemberList.Sort();
        for (int i = page * PageCount; i < (page+1)*PageCount; i++) {
            if (i < guildController.MyGuildMemberList.Count) {
                list.Add(guildController.MyGuildMemberList[i]);
            } else {
                list.Add(null);
            }

        }
        return list;
    }

    /// <summary>
    /// Each sort handler keeps the current page number, so the view stays on the same page under
    /// the new order.
    /// </summary>
    public void LvSort() {
        guildController.sortType = GuildSortType.LV;
        guildController.MyGuildMemberList.Sort();
        Refresh();
    }
    public void EverySort() {
        guildController.sortType = GuildSortType.ContrbuitionToday;
        guildController.MyGuildMemberList.Sort();
        Refresh();
    }
    public void ContrbuitionSort() {
        guildController.sortType = GuildSortType.Contrbuition;
        guildController.MyGuildMemberList.Sort();
        Refresh();
    }
    public void CombatSort() {
        guildController.sortType = GuildSortType.Combat;
        guildController.MyGuildMemberList.Sort();
        Refresh();
    }
    public void PosSort() {
        guildController.sortType = GuildSortType.Pos;
        guildController.MyGuildMemberList.Sort();
        Refresh();
    }
}
