/*
 * Shows one guild's details and its members five per page, for the guild stored as the manager's
 * current selection. Show clamps the saved page and asks GuildWarAction for the guild info and
 * that page of players. Refresh then only copies what the Guild object holds into the labels. The
 * page number is stored on the Guild itself, so it is kept between openings of the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuildWarDetailPanel : BasePanel
{
    public UIGrid grid;
    public UILabel titleLabel;
    public UILabel nameLabel;
    public UILabel rankLabel;
    public UILabel scoreLabel;
    public UILabel masterLabel;
    public UILabel levelLabel;
    public UILabel countLabel;

    public UILabel pageLabel;

    public UIIcon nationIcon;

    UIItemListPool itemListPool = new UIItemListPool();

    private const int PageMaxCount = 5;

    GuildController guildController
    {
        get
        {
            return (GuildController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild);
        }
    }

    GuildWarManager guildWarManager
    {
        get
        {
            return guildController.guildWarManager;
        }
    }

    public override IEnumerator Init()
    {
        itemListPool.Init(Config.GuildWarPlayerItem, PageMaxCount, grid.gameObject);
        yield break;
    }

    public override IEnumerator Show()
    {
        Guild guild = guildWarManager.curSelectGuild;
        // A guild with no members has MaxPage 0, so the page falls back to 0.
        if (guild.playerPage >= MaxPage())
        {
            guild.playerPage = Mathf.Max(0, MaxPage() - 1);
        }
        GuildWarAction.GetInstance().ApplyGuildInfo(guildWarManager.curSelectGuild.id);
        // The page is sent as a byte, so a page above 255 would wrap.
        GuildWarAction.GetInstance().ApplyGuildPlayerList(guildWarManager.curSelectGuild.id, (byte)guild.playerPage);
        yield break;
    }

    public override void Refresh()
    {
        Guild guild = guildWarManager.curSelectGuild;
        // The pool holds five items, matching PageMaxCount.
        itemListPool.Refresh(guildWarManager.curSelectGuild.GetPlayerList(), "SetItem");
        titleLabel.text = guild.Name;
        nameLabel.text = guild.Name;
        rankLabel.text = guild.Rank.ToString();
        scoreLabel.text = guild.score.ToString();
        masterLabel.text = guild.PresidentName;
        levelLabel.text = guild.Level.ToString();
        countLabel.text = guild.NowNumber + "/" + guild.MaxNumber;
        pageLabel.text = (guild.playerPage + 1).ToString() + "/" + MaxPage().ToString();
        grid.Reposition();

        // The nation icon shows only when the nation function is open for this player and
        // NationManager finds a nation for the guild id.
        FunctionShieldState iSOpen = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.GuildNation);
        if (iSOpen == FunctionShieldState.Open)
        {
            NationInfo nation = NationManager.GetInstance().GetGuildNationId(guild.id);
            if (nation != null)
            {
                nationIcon.gameObject.SetActive(true);
                nationIcon.SetIcon(nation);
            }
            else
            {
                nationIcon.gameObject.SetActive(false);
            }
        }
        else
        {
            nationIcon.gameObject.SetActive(false);
        }
    }

    public void PrePage()
    {
        Guild guild = guildWarManager.curSelectGuild;
        // Neither paging method calls Refresh; each only moves the page and requests the new
        // player list.
        if (guild.playerPage > 0)
        {
            guild.playerPage = guild.playerPage - 1;
            GuildWarAction.GetInstance().ApplyGuildPlayerList(guildWarManager.curSelectGuild.id, (byte)guild.playerPage);
        }
    }

    public void NextPage()
    {
        Guild guild = guildWarManager.curSelectGuild;
        if (guild.playerPage < MaxPage() - 1)
        {
            guild.playerPage = guild.playerPage + 1;
            GuildWarAction.GetInstance().ApplyGuildPlayerList(guildWarManager.curSelectGuild.id, (byte)guild.playerPage);
        }
    }

    public int MaxPage()
    {
        // Rounds up: 12 members give 2, then 3 pages.
        int maxPage = (int)guildWarManager.curSelectGuild.NowNumber / PageMaxCount;
        if (guildWarManager.curSelectGuild.NowNumber % PageMaxCount > 0)
        {
            maxPage++;
        }
        return maxPage;
    }
}
