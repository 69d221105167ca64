/*
 * Shows an opponent's two fleets and their medal names for the peak arena, and on request the
 * captain and sailors of one ship. SetValue reads both teams from the PeakArenaController handler,
 * fills one pooled grid per team and joins the medal names into a label. CheckCapAndSailor fills a
 * separate pooled sailor grid. Each pool is created on first use and reused afterwards, so
 * repeated calls only re-fill items. A static instance, set in Awake and cleared in OnDestroy,
 * lets other code reach the live panel.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 巅峰竞技场查看对手的两支舰队与勋章，点击战舰看舰长与水手
/// </summary>
public class CheckFleetTeam : MonoBehaviour
{
    public UIGrid team1Grid;
    public UIGrid team2Grid;
    public UIGrid sailorGrid;
    public UILabel labMedal;
    public UIIcon captainIcon;
    public UILabel labCaptain;
    private UIItemListPool team1Pool;
    private UIItemListPool team2Pool;
    private UIItemListPool sailorPool;
    private static CheckFleetTeam instance;

    public static CheckFleetTeam GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        // The instance is cleared only while it still points at this object, so destroying an
        // older panel does not wipe a newer one's instance.
        if (instance == this)
        {
            instance = null;
        }
    }

    public void SetValue(List<MedalInfo> medalInfoList)
    {
        PeakArenaController peakArenaController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PeakArena) as PeakArenaController;
        // Both team pools are created together, so checking team1Pool alone is enough to know that
        // team2Pool exists too.
        if (team1Pool == null)
        {
            team1Pool = new UIItemListPool();
            team1Pool.Init("ShipItemForCheckPlayer", 0, team1Grid.gameObject);
            team2Pool = new UIItemListPool();
            team2Pool.Init("ShipItemForCheckPlayer", 0, team2Grid.gameObject);
        }
        FillTeam(team1Pool, peakArenaController.checkTeam1, 0);
        // Team 2 numbering continues after team 1. For example, with 3 ships in team 1, the first
        // team 2 item gets index 3.
        FillTeam(team2Pool, peakArenaController.checkTeam2, peakArenaController.checkTeam1.Count);
        team1Grid.Reposition();
        team2Grid.Reposition();
        List<string> names = new List<string>();
        foreach (MedalInfo info in medalInfoList)
        {
            names.Add(info.name);
        }
        // Names are joined with single spaces, and an empty medal list leaves the label empty.
        labMedal.text = string.Join(" ", names.ToArray());
    }

    private void FillTeam(UIItemListPool pool, List<AbsWarship> team, int startIndex)
    {
        // The loop assumes Refresh returns at least team.Count objects; items without a
        // ShipItemForCheckPlayer component are skipped rather than throwing.
        List<GameObject> items = pool.Refresh(team.Count);
        for (int i = 0; i < team.Count; i++)
        {
            ShipItemForCheckPlayer item = items[i].GetComponent<ShipItemForCheckPlayer>();
            if (item != null)
            {
                item.SetValue(team[i], startIndex + i);
            }
        }
    }

    public void CheckCapAndSailor(Officer captain, List<SailorData> list)
    {
        captainIcon.SetIcon<Officer>(captain);
        // A null captain or missing officerInfo gives an empty name instead of an exception.
        labCaptain.text = captain != null && captain.officerInfo != null ? captain.officerInfo.name : string.Empty;
        if (sailorPool == null)
        {
            sailorPool = new UIItemListPool();
            sailorPool.Init("SailorItemForCheckPlayer", 0, sailorGrid.gameObject);
        }
        List<GameObject> items = sailorPool.Refresh(list.Count);
        for (int i = 0; i < list.Count; i++)
        {
            SailorItemForCheckPlayer item = items[i].GetComponent<SailorItemForCheckPlayer>();
            if (item != null)
            {
                item.SetValue(list[i]);
            }
        }
        // The sailor grid is repositioned after every fill, because the item count can change
        // between ships.
        sailorGrid.Reposition();
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
