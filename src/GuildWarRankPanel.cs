/*
 * Shows two paged rankings as text, player damage and guild score, five per page. Each is followed
 * by the player's own player entry or guild entry. Show resets both pages and requests both lists;
 * each paging button requests its own list again. Refresh redraws both from GuildWarManager. When
 * your own rank is 0 or less, a config string is shown instead of a number.
 */
using System.Collections;
using System.Text;

/// <summary>
/// 公会战排行：玩家伤害排行与公会积分排行，每页5名，及自己的名次
/// </summary>
public class GuildWarRankPanel : BasePanel
{
    public UILabel playerRankLabel;
    public UILabel selfPlayerLabel;
    public UILabel guildRankLabel;
    public UILabel selfGuildLabel;
    public UILabel playerPageLabel;
    public UILabel guildPageLabel;

    private const int PageMaxCount = 5;
    /// <summary>
    /// Page indices start at 0 and are sent to the server as they are; the labels add 1.
    /// </summary>
    short playerPage;
    short guildPage;

    private GuildWarManager guildWarManager
    {
        get { return ((GuildController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild)).guildWarManager; }
    }

    public override IEnumerator Show()
    {
        playerPage = 0;
        guildPage = 0;
        GuildWarAction.GetInstance().ApplyGuildPlayerRank(playerPage);
        GuildWarAction.GetInstance().ApplyGuildRank(guildPage);
        yield break;
    }

    public override void Refresh()
    {
        StringBuilder sb = new StringBuilder();
        foreach (GuildPlayer p in guildWarManager.guildPlayerRankList)
        {
            sb.AppendLine(p.rank + " " + p.Name + " " + p.guildName + " " + p.damage);
        }
        playerRankLabel.text = sb.ToString();
        GuildPlayer self = guildWarManager.selfRankGuildPlayer;
        selfPlayerLabel.text = self != null ? (self.rank > 0 ? self.rank.ToString() : Config.ConfigString[2584]) + " " + self.Name + " " + self.damage : string.Empty;
        playerPageLabel.text = (playerPage + 1) + "/" + MaxPage(guildWarManager.playerRankCount);

        // Resets the builder so the guild list text starts empty.
        sb.Length = 0;
        foreach (Guild g in guildWarManager.guildRankList)
        {
            sb.AppendLine(g.Rank + " " + g.Name + " " + g.Level + " " + g.score);
        }
        guildRankLabel.text = sb.ToString();
        Guild selfGuild = guildWarManager.selfRankGuild;
        selfGuildLabel.text = selfGuild != null ? (selfGuild.Rank > 0 ? selfGuild.Rank.ToString() : Config.ConfigString[2584]) + " " + selfGuild.Name + " " + selfGuild.score : string.Empty;
        guildPageLabel.text = (guildPage + 1) + "/" + MaxPage(guildWarManager.guildRankCount);
    }

    int MaxPage(int count)
    {
        // Rounds up and gives at least one page. 11 entries give (11 + 4) / 5 = 3 pages, and 0
        // entries give 1, so the label never shows 1/0.
        return System.Math.Max(1, (count + PageMaxCount - 1) / PageMaxCount);
    }

    public void PrePlayerPage()
    {
        if (playerPage > 0)
        {
            playerPage--;
            GuildWarAction.GetInstance().ApplyGuildPlayerRank(playerPage);
        }
    }

    public void NextPlayerPage()
    {
        // The upper bound uses the last count received. On the last page, for example page index 2
        // of 3 pages, no request is sent.
        if (playerPage < MaxPage(guildWarManager.playerRankCount) - 1)
        {
            playerPage++;
            GuildWarAction.GetInstance().ApplyGuildPlayerRank(playerPage);
        }
    }

    public void PreGuildPage()
    {
        if (guildPage > 0)
        {
            guildPage--;
            GuildWarAction.GetInstance().ApplyGuildRank(guildPage);
        }
    }

    public void NextGuildPage()
    {
        if (guildPage < MaxPage(guildWarManager.guildRankCount) - 1)
        {
            guildPage++;
            GuildWarAction.GetInstance().ApplyGuildRank(guildPage);
        }
    }
}
