/*
 * Fills one row of a guild-versus-guild war record list: the time, both guild names, a coloured
 * win or loss text, and the nation icons of both guilds. `View` stores the row's record in the
 * shared `GuildWarManager` as `curGuildWarGTGRecord` and then opens the player defense record
 * panel. That panel, and the defense rows it shows, read the guild ids from this stored record, so
 * `View` has to set the record before the panel is shown.
 */
using UnityEngine;

public class GuildWarGTGRecordItem : MonoBehaviour
{
    public UILabel timeLabel;
    public UILabel attackNameLabel;
    public UILabel defenseNameLabel;
    public UILabel resultLabel;
    public UIIcon attackNationIcon;
    public UIIcon defenseNationIcon;

    private GuildWarGTGRecord data;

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

    public void SetItem(GuildWarGTGRecord tData)
    {
        data = tData;
        timeLabel.text = data.time;
        attackNameLabel.text = data.attackGuild.Name;
        defenseNameLabel.text = data.DefenseGuild.Name;

        // The result uses NGUI colour markup in front of a config string: green when `isWin` is
        // true, grey otherwise.
        if (data.isWin)
        {
            resultLabel.text = "[00ff00]" + Config.ConfigString[2563];
        }
        else
        {
            resultLabel.text = "[888888]" + Config.ConfigString[2564];
        }

        FunctionShieldState guildNation = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.GuildNation);
        // Nation icons only appear when the guild nation feature is open. A guild whose `nation`
        // is null gets its icon hidden rather than left showing a previous row's nation.
        if (guildNation == FunctionShieldState.Open)
        {
            if (attackNationIcon != null && data.attackGuild.nation != null)
            {
                attackNationIcon.gameObject.SetActive(true);
                attackNationIcon.SetIcon(data.attackGuild.nation);
            }
            else if (attackNationIcon != null)
            {
                attackNationIcon.gameObject.SetActive(false);
            }

            if (defenseNationIcon != null && data.DefenseGuild.nation != null)
            {
                defenseNationIcon.gameObject.SetActive(true);
                defenseNationIcon.SetIcon(data.DefenseGuild.nation);
            }
            else if (defenseNationIcon != null)
            {
                defenseNationIcon.gameObject.SetActive(false);
            }
        }
        else
        {
            attackNationIcon.gameObject.SetActive(false);
            defenseNationIcon.gameObject.SetActive(false);
        }
    }

    public void View()
    {
        // Must be set before `ShowPanel`, because the defense record panel's `Show` reads this
        // record at once to request its first page.
        guildWarManager.curGuildWarGTGRecord = data;
        PanelManager.GetInstance().ShowPanel(Config.GuildWarPDefenseRecordPanel);
    }
}
