/*
 * Shows the per-player defense list of the record in `GuildWarManager.curGuildWarGTGRecord`, seven
 * players per page. `Show` and the page buttons each request the current page from the server,
 * sending the page index as a byte. `Refresh` redraws the pooled rows from the record's
 * `guildWarPDefenseRecordList` and writes a one-based page label. `MaxPage` is derived from the
 * record's `playerCount`.
 */
using UnityEngine;
using System.Collections;

public class GuildWarPDefenseRecordPanel : BasePanel
{
    public UIGrid grid;
    public UILabel titleLabel;
    public UILabel pageLabel;

    private UIItemListPool itemListPool = new UIItemListPool();
    private const int PageMaxCount = 7;
    private int page;

    private GuildController guildController
    {
        get { return (GuildController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild); }
    }
    private GuildWarManager guildWarManager
    {
        get
        {
            return guildController.guildWarManager;
        }
    }
    private GuildWarGTGRecord viewGuildWarGTGRecord
    {
        get
        {
            return guildWarManager.curGuildWarGTGRecord;
        }
    }

    public override IEnumerator Init()
    {
        // The pool is created once with exactly `PageMaxCount` rows under the grid.
        itemListPool.Init(Config.GuildWarPDefenseRecordItem, PageMaxCount, grid.gameObject);
        yield break;
    }

    public override IEnumerator Show()
    {
        // Clamps a page kept from an earlier record into range. With zero players, `MaxPage` is 0,
        // and `Mathf.Max` keeps the page at 0 instead of -1.
        if (page >= MaxPage())
        {
            page = Mathf.Max(0, MaxPage() - 1);
        }

        GuildWarAction.GetInstance().ApplyGuildPlayerDefenseRecord(viewGuildWarGTGRecord.attackGuild.id, viewGuildWarGTGRecord.DefenseGuild.id, (byte)page);
        yield break;
    }

    public override void Refresh()
    {
        titleLabel.text = guildWarManager.curSelectGuild.Name + " " + Config.ConfigString[2560];
        itemListPool.Refresh(viewGuildWarGTGRecord.guildWarPDefenseRecordList, "SetItem", string.Empty);
        pageLabel.text = (page + 1) + "/" + MaxPage();
        base.Refresh();
    }

    public void PrePage()
    {
        if (page > 0)
        {
            page--;
            // Sends the new page request, then redraws at once with the new page number.
            GuildWarAction.GetInstance().ApplyGuildPlayerDefenseRecord(viewGuildWarGTGRecord.attackGuild.id, viewGuildWarGTGRecord.DefenseGuild.id, (byte)page);
            Refresh();
        }
    }

    public void NextPage()
    {
        if (page < MaxPage() - 1)
        {
            page++;
            GuildWarAction.GetInstance().ApplyGuildPlayerDefenseRecord(viewGuildWarGTGRecord.attackGuild.id, viewGuildWarGTGRecord.DefenseGuild.id, (byte)page);
            Refresh();
        }
    }

    /// <summary>
    /// Ceiling division: 15 players gives 15/7 = 2 with remainder 1, so 3 pages. 14 players gives
    /// exactly 2.
    /// </summary>
    public int MaxPage()
    {
         int count = viewGuildWarGTGRecord.playerCount/PageMaxCount;
         if (viewGuildWarGTGRecord.playerCount % PageMaxCount > 0)
         {
             count++;
         }
        return count;
    }
}
