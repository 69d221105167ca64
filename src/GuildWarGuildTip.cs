/*
 * Popup for the guild picked on the war map. Show stores the guild, also makes it the manager's
 * current selection, and redraws. Refresh fills the name, combat power, level, attack index and
 * score, and rebuilds the attack-index list when it is open. The detail and record buttons open
 * their panels and hide the tip, and the detail panel reads the shared selection set here.
 */
using UnityEngine;

public class GuildWarGuildTip : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel fightPowerLabel;
    public UILabel levelLabel;
    public UILabel attackIndexLabel;
    public UISprite aimSprite;
    public UILabel scoreLabel;

    public GameObject attackIndexList;
    public UIGrid indexListGrid;

    Guild guild;

    public UIItemListPool itemListPool = new UIItemListPool();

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

    public void Init()
    {
        // Six items fit the default attackIndexList, which holds attackIndexCount + 1 entries.
        itemListPool.Init(Config.GuildAttackIndexItem, 6, indexListGrid.gameObject);
    }

    public void Show(Guild tGuild)
    {
        guild = tGuild;
        guildWarManager.curSelectGuild = guild;
        Refresh();
    }

    public void Refresh()
    {
        if (guild != null)
        {
            nameLabel.text = guild.Name;
            fightPowerLabel.text = guild.Combat.ToString();
            levelLabel.text = "LV" + guild.Level.ToString();
            // The bracketed codes are NGUI color markup. A value of 0 or below hides the aim
            // sprite and uses config text 2584 instead.
            if (guild.attackIndex > 0)
            {
                aimSprite.gameObject.SetActive(true);
                attackIndexLabel.text = "[00FF00]" + guild.attackIndex.ToString() + Config.ConfigString[2588] + "[-]";
            }
            else
            {
                aimSprite.gameObject.SetActive(false);
                attackIndexLabel.text = Config.ConfigString[2584];
            }


            // The list is rebuilt only while it is visible.
            if (attackIndexList.activeSelf)
            {
                itemListPool.Refresh(guildWarManager.attackIndexList, "SetItem");
            }

            scoreLabel.text = guild.score.ToString();
            indexListGrid.Reposition();

        }
    }

    public void ShowAttackIndex()
    {
        attackIndexList.SetActive(true);
        Refresh();
    }

    public void CloseAttackIndexList()
    {
        attackIndexList.SetActive(false);
    }

    public void ShowGuildDetail()
    {
        PanelManager.GetInstance().ShowPanel(Config.GuildWarDetailPanel, false, false);
        this.gameObject.SetActive(false);
    }

    public void ShowGuildRecord()
    {
        PanelManager.GetInstance().ShowPanel(Config.GuildWarGDefenseRecordPanel, false, false);
        this.gameObject.SetActive(false);
    }

    public void CloseGuildDetail()
    {
    }
}
