using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>
/// 世界BOSS面板
/// </summary>
public class WorldBossPanel : BasePanel
{
    public UILabel label_state;
    public UILabel label_time;
    public UILabel label_hp;
    public UILabel label_killer;
    public UILabel label_myDamage;
    public UILabel label_myRank;
    public UILabel label_playerRank;
    public UIGrid guildGrid;
    public UIGrid teamGrid;
    public GameObject memberWin;
    public UILabel label_member;
    UIItemListPool guildPool = new UIItemListPool();
    UIItemListPool teamPool = new UIItemListPool();
    static WorldBossPanel instance;

    WorldBossController worldBossController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WorldBoss) as WorldBossController; }
    }

    public static WorldBossPanel GetInstance()
    {
        return instance;
    }

    public override IEnumerator Init()
    {
        instance = this;
        guildPool.Init(Config.WorldBossGuildRankItem, 0, guildGrid.gameObject);
        teamPool.Init("ShipTeamForBoss", 0, teamGrid.gameObject);
        memberWin.SetActive(false);
        yield break;
    }

    public override void Refresh()
    {
        WorldBossController c = worldBossController;
        bool isFight = c.State == WorldBossController.BossState.Fight;
        MyTime time = isFight ? c.AliveTime : c.StartTime;
        label_state.text = c.State.ToString();
        label_time.text = time != null ? TimeManager.ToStringTime((int)time.currentTime) : string.Empty;
        label_hp.text = c.BossHp + "%";
        label_killer.text = c.KillerName;
        label_myDamage.text = c.MySelf.DamageNum.ToString();
        label_myRank.text = c.MySelf.Rank.ToString();
        StringBuilder sb = new StringBuilder();
        foreach (WorldBossPlayer p in c.MainPlayerList)
        {
            sb.AppendLine(p.Rank + " " + p.Name + " " + p.DamageNum);
        }
        label_playerRank.text = sb.ToString();
        guildPool.Refresh(c.MainGuildList, "SetItemValue");
        teamPool.Refresh(c.ShipOnTeamList.FindAll(s => s != null), "SetItemValue");
        if (memberWin.activeSelf)
        {
            sb.Length = 0;
            foreach (WorldBossPlayer p in c.MemberList)
            {
                sb.AppendLine(p.Rank + " " + p.Name + " " + p.PosToString + " " + p.DamageNum);
            }
            label_member.text = sb.ToString();
        }
    }

    /// <summary>
    /// 挑战BOSS
    /// </summary>
    public void Challenge()
    {
        WorldBossAction.GetInstance().StartBattleForBoss();
    }

    /// <summary>
    /// 显示所选公会的成员伤害
    /// </summary>
    public void ShowMember()
    {
        memberWin.SetActive(true);
        Refresh();
    }

    public void CloseMember()
    {
        memberWin.SetActive(false);
    }
}
