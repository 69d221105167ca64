/*
 * One row in the member list of the selected guild. SetItem colors the row from the player's war
 * state and picks which of the fight button, dead marker and fighting marker shows. Fight records
 * the target id and requests that player's team.
 */
using UnityEngine;

public class GuildWarPlayerItem : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel posLabel;
    public UILabel levelLabel;
    public UILabel fightPowerLabel;
    public UILabel hpLabel;

    public GameObject fightBtn;
    public GameObject deadObj;
    public GameObject fightingObj;

    GuildPlayer player;

    GuildWarManager guildWarManager
    {
        get
        {
            GuildController guildController = (GuildController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild);
            return guildController.guildWarManager;
        }
    }

    public void SetItem(GuildPlayer tPlayer)
    {
        player = tPlayer;
        // While isCanFight is false, the button can't be clicked because its collider is off.
        if (guildWarManager.isCanFight)
        {
            fightBtn.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            fightBtn.GetComponent<BoxCollider>().enabled = false;
        }
        //重置状态
        fightBtn.SetActive(false);
        fightBtn.SetActive(true);
        // hpPercent is a fraction, so 0.456 shows as 46%.
        if (player.guildWarPlayerState == GuildWarPlayerState.Normal)
        {
            nameLabel.text = "[ffff00]" + player.Name;
            posLabel.text = player.GetPosName();
            levelLabel.text = player.Level.ToString();
            fightPowerLabel.text = player.Combat.ToString();
            hpLabel.text = "[ff0000]" + (player.hpPercent*100).ToString("f0")+"%";

            fightBtn.SetActive(true);
            deadObj.SetActive(false);
            fightingObj.SetActive(false);
        }
        else if (player.guildWarPlayerState == GuildWarPlayerState.Dead)
        {
            // Dead players are shown in grey with the dead marker and no fight button.
            nameLabel.text = "[999999]" + player.Name;
            posLabel.text = "[999999]" + player.GetPosName();
            levelLabel.text = "[999999]" + player.Level.ToString();
            fightPowerLabel.text = "[999999]" + player.Combat.ToString();
            hpLabel.text = "[999999]" + (player.hpPercent*100).ToString("f0") + "%";

            fightBtn.SetActive(false);
            deadObj.SetActive(true);
            fightingObj.SetActive(false);
        }
        else if (player.guildWarPlayerState == GuildWarPlayerState.Fighting)
        {
            // Uses the same colors as Normal, but the fighting marker replaces the button.
            nameLabel.text = "[ffff00]" + player.Name;
            posLabel.text = player.GetPosName();
            levelLabel.text = player.Level.ToString();
            fightPowerLabel.text = player.Combat.ToString();
            hpLabel.text = "[ff0000]" + (player.hpPercent * 100).ToString("f0") + "%";

            fightBtn.SetActive(false);
            deadObj.SetActive(false);
            fightingObj.SetActive(true);
        }

    }

    public void Fight()
    {
        // The enemy id is stored on the shell handler as a string before the team request goes
        // out, using the manager's current guild as the target guild.
        advancedShellController.enemyID = player.id.ToString();
        GuildWarAction.GetInstance().ApplyGuildPlayerTeam(guildWarManager.curSelectGuild.id, player.id);
    }

    AdvancedShellController advancedShellController
    {
        get
        {
            return (AdvancedShellController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AdvancedShell);
        }
    }
}
