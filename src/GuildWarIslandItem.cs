/*
 * One island on the guild war map, filled from a Guild and used to pick that guild. SetItem sets
 * the name, a level-based icon, the rank badge, the attack index, the state marker, the own-guild
 * marker and the nation icon. SelectGuild writes the guild to the manager's shared selection and
 * asks the open GuildWarPanel to show its tip.
 */
using UnityEngine;

public class GuildWarIslandItem : MonoBehaviour
{
    public UILabel nameLabel;
    public UIIcon icon;
    public UILabel rankLabel;
    public GameObject attackIndexObj;
    public UILabel attackIndexLabel;
    public UISprite stateSprite;
    public UISprite rankSprite;
    public GameObject rank1;
    public GameObject rank2;
    public GameObject rank3;
    public GameObject self;
    public UIIcon nationIcon;



    private Guild guild;//guild信息

    const string guildIcon = "lianmeng_z_dao";

    public void SetItem(Guild tGuild)
    {
        guild = tGuild;
        nameLabel.text = guild.Name;
        // The icon level caps at 6, so a level 9 guild uses the sprite ending in 6.
        int guildIconLevel = guild.Level;
        if (guildIconLevel > 6)
        {
            guildIconLevel = 6;
        }
        icon.SetIcon(Config.GuildWarIconPath + guildIcon + guildIconLevel.ToString());
        rankLabel.text = guild.Rank.ToString();
        // Zero means no attack index, and the marker is hidden.
        if (guild.attackIndex != 0)
        {
            attackIndexObj.SetActive(true);
            attackIndexLabel.text = guild.attackIndex.ToString();
        }
        else
        {
            attackIndexObj.SetActive(false);
        }
        if (guild.guildWarState == GuildWarGuildState.None)
        {
            stateSprite.gameObject.SetActive(false);
        }
        else
        {
            stateSprite.gameObject.SetActive(true);
        }
        // Ranks 1 to 3 get their own badge sprite; every other rank uses the fourth.
        if (guild.Rank < 4)
        {
            rankSprite.spriteName = "lianmeng_z_pmd" + guild.Rank.ToString();
        }
        else
        {
            rankSprite.spriteName = "lianmeng_z_pmd4";
        }

        // Only rank1 can ever show; rank2 and rank3 are hidden in both branches.
        if (guild.Rank == 1)
        {
            rank1.SetActive(true);
            rank2.SetActive(false);
            rank3.SetActive(false);
        }
        else
        {
            rank1.SetActive(false);
            rank2.SetActive(false);
            rank3.SetActive(false);
        }

        // Needs the player to have a guild in MyGuild.
        if (guild.id == guildController.MyGuild.id)
        {
            self.SetActive(true);
        }
        else
        {
            self.SetActive(false);
        }


        FunctionShieldState iSOpen = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.GuildNation);
        if (iSOpen == FunctionShieldState.Open)
        {
            // Reads the nation stored on the Guild, while the detail panel looks it up through
            // NationManager.
            if (guild.nation != null)
            {
                nationIcon.gameObject.SetActive(true);
                nationIcon.SetIcon(guild.nation);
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

    public void SelectGuild()//选中公会
    {
        guildWarManager.curSelectGuild = guild;
        GuildWarPanel panel = (GuildWarPanel)PanelManager.GetInstance().GetPanel(Config.GuildWarPanel);
        // Nothing happens if the war panel isn't found.
        if (panel != null)
        {
            panel.ShowSelectGuild();
        }
    }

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
}
