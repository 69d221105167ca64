/*
 * Fills one row of the per-player defense list for the guild war record stored in
 * `GuildWarManager.curGuildWarGTGRecord`. `View` drills down to that player's individual fights by
 * building on the record already chosen upstream.
 */
using UnityEngine;

public class GuildWarPDefenseRecordItem : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel posLabel;
    public UILabel fightPowerLabel;
    public UILabel defenseCountLabel;
    public UILabel killNameLabel;

    private GuildWarPDefenseRecord data;
	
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

    public void SetItem(GuildWarPDefenseRecord tData)
    {
        data = tData;
        nameLabel.text = data.defensePlayer.Name;
        posLabel.text = data.defensePlayer.GetPosName();
        fightPowerLabel.text = data.defensePlayer.Combat.ToString();
        defenseCountLabel.text = data.defenseCount.ToString();
        // A missing `killPlayer` gives an empty label instead of stale text from a reused row.
        if (data.killPlayer != null)
        {
            killNameLabel.text = data.killPlayer.Name;
        }
        else
        {
            killNameLabel.text = string.Empty;
        }
    }

    public void View()
    {
        // Players with no defenses have no fights to show, so they only get a tip. Otherwise the
        // row becomes `curGuildWarPDefenseRecord`, the detail request is sent with both guild ids
        // and the defender's id, and the fight record panel opens.
        if (data.defenseCount > 0)
        {
            guildWarManager.curGuildWarPDefenseRecord = data;
            GuildWarAction.GetInstance().ApplyGuildRecordDerail(guildWarManager.curGuildWarGTGRecord.attackGuild.id, guildWarManager.curGuildWarGTGRecord.DefenseGuild.id, data.defensePlayer.id);
            PanelManager.GetInstance().ShowPanel(Config.GuildWarFightRecordPanel);
        }
        else
        {
            TipManager.GetInstance().ShowTip(5807);
        }
    }
}
