/*
 * Builds one text block for the selected player defence record. For each fight it writes a header
 * with both team names and a win or loss string, then one line for each ship in my team and in the
 * enemy team.
 */
using System.Collections;
using System.Text;

/// <summary>
/// 玩家战报详情：对所选防守玩家的每一战，双方战船战前与战后的血量
/// </summary>
public class GuildWarFightRecordPanel : BasePanel
{
    public UILabel titleLabel;
    public UILabel recordLabel;

    private GuildWarManager guildWarManager
    {
        get { return ((GuildController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Guild)).guildWarManager; }
    }

    public override void Refresh()
    {
        GuildWarPDefenseRecord record = guildWarManager.curGuildWarPDefenseRecord;
        titleLabel.text = record.defensePlayer.Name;
        StringBuilder sb = new StringBuilder();
        foreach (GuildWarPTPRecord fight in record.recordList)
        {
            sb.AppendLine(fight.myTeam.name + " - " + fight.enemyTeam.name + " " + Config.ConfigString[fight.isWin == 1 ? 2563 : 2564]);
            AppendTeam(sb, fight.myTeam);
            AppendTeam(sb, fight.enemyTeam);
        }
        recordLabel.text = sb.ToString();
    }

    /// <summary>
    /// 每艘船：名称 战力 战前血量% > 战后血量%
    /// </summary>
    void AppendTeam(StringBuilder sb, GuildWarTeam team)
    {
        foreach (GuildWarShip ship in team.shipList)
        {
            WarshipInfo info = WarshipPool.GetWarshipInfo(ship.infoId);
            // hp values use integer division by 100, so 7550 shows as 75%. Ships missing from the
            // warship table show their info id instead of a name.
            sb.AppendLine((info != null ? info.chineseName : ship.infoId.ToString()) + " " + ship.mFightPower + " " + ship.hp / 100 + "% > " + ship.hp2 / 100 + "%");
        }
    }
}
