/*
 * Paged list of guild-versus-guild defence records for the guild selected in GuildWarManager. Show
 * resets to the first page and requests it. The paging buttons change the page and request again.
 * Refresh draws whatever the selected guild's record holds, with the page count taken from its
 * guildCount.
 */
using System.Collections;

/// <summary>
/// 公会防守战报：进攻过所选公会的公会，每页7条
/// </summary>
public class GuildWarGDefenseRecordPanel : BasePanel
{
    public UIGrid grid;
    public UILabel titleLabel;
    public UILabel pageLabel;

    private UIItemListPool itemListPool = new UIItemListPool();
    private const int PageMaxCount = 7;
    private int page;

    private GuildWarManager guildWarManager
    {
        get { return ((GuildController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild)).guildWarManager; }
    }

    private Guild guild
    {
        get { return guildWarManager.curSelectGuild; }
    }

    public override IEnumerator Init()
    {
        itemListPool.Init(Config.GuildWarGTGRecordItem, PageMaxCount, grid.gameObject);
        yield break;
    }

    public override IEnumerator Show()
    {
        page = 0;
        GuildWarAction.GetInstance().ApplyGuildDefenseRecord(guild.id, (byte)page);
        yield break;
    }

    public override void Refresh()
    {
        titleLabel.text = guild.Name + " " + Config.ConfigString[2560];
        itemListPool.Refresh(guild.guildWarGDefenseRecord.guildWarGTGRecordList, "SetItem", string.Empty);
        pageLabel.text = (page + 1) + "/" + MaxPage();
        grid.Reposition();
    }

    public void PrePage()
    {
        if (page > 0)
        {
            page--;
            GuildWarAction.GetInstance().ApplyGuildDefenseRecord(guild.id, (byte)page);
        }
    }

    public void NextPage()
    {
        // Example: guildCount 15 gives 3 pages, so NextPage stops at page index 2.
        if (page < MaxPage() - 1)
        {
            page++;
            GuildWarAction.GetInstance().ApplyGuildDefenseRecord(guild.id, (byte)page);
        }
    }

    public int MaxPage()
    {
        // Rounds the division up. 15 / 7 is 2 with remainder 1, giving 3 pages; 14 gives 2 pages;
        // 0 gives 0 pages, which shows as 1/0.
        int count = guild.guildWarGDefenseRecord.guildCount / PageMaxCount;
        if (guild.guildWarGDefenseRecord.guildCount % PageMaxCount > 0)
        {
            count++;
        }
        return count;
    }
}
