/*
 * Shows one ship-factory level at a time from the controller's data list: its enemy ships, drops,
 * remaining tries and lock state. The next and last buttons move selectIndex, and it is clamped
 * back into range whenever SelectData is read. Refresh stores the chosen data in the controller's
 * selectFactoryData, so fight and sweep requests act on that same level. Show hides the sweep
 * result and requests factory data. StartSaoDang fills the sweep result list from the controller's
 * ResultList, then refreshes the level. Fighting and sweeping both must pass CanFight first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战舰工厂界面：选择关卡等级，查看敌舰与掉落，挑战或扫荡
/// </summary>
public class BattleShipFactoryPanel : BasePanel
{
    public UILabel labLevel;
    public UILabel labFightTime;
    public UILabel labDrop;
    public UIGrid enemyGrid;
    public UIGrid sweepGrid;
    public GameObject sweepObj;
    public GameObject lockObj;

    private UIItemListPool enemyPool = new UIItemListPool();
    private UIItemListPool sweepPool = new UIItemListPool();
    private int selectIndex;

    private ShipFactoryController shipFactoryController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipFactory) as ShipFactoryController; }
    }

    public override IEnumerator Init()
    {
        enemyPool.Init("FactoryShipItem", 5, enemyGrid.gameObject);
        sweepPool.Init(Config.FactorySweepItem, 0, sweepGrid.gameObject);
        // The two item pools are set up before the base Init runs.
        yield return StartCoroutine(base.Init());
    }

    public override IEnumerator Show()
    {
        sweepObj.SetActive(false);
        // The panel only shows level data once Refresh is called after this request.
        ShipFactoryAction.GetInstance().ApplyShipFactoryData();
        yield break;
    }

    private BattleShipFactoryData SelectData
    {
        get
        {
            List<BattleShipFactoryData> list = shipFactoryController.GetShipFactoryDataList();
            // An empty list gives null, and Refresh then clears the labels and the enemy list.
            if (list.Count == 0)
            {
                return null;
            }
            // The clamped value is written back to selectIndex. For example, with 3 levels and
            // selectIndex 2, OnNextLevel raises it to 3 and this sets it back to 2, so the last
            // level stays selected.
            selectIndex = Mathf.Clamp(selectIndex, 0, list.Count - 1);
            return list[selectIndex];
        }
    }

    public override void Refresh()
    {
        BattleShipFactoryData data = SelectData;
        // Set even when null, so later fight or sweep calls never act on a level that is no longer
        // shown.
        shipFactoryController.selectFactoryData = data;
        BattleShipFactoryInfo info = data != null ? data.battleShipFactoryInfo : null;
        if (info == null)
        {
            labLevel.text = labFightTime.text = labDrop.text = string.Empty;
            enemyPool.Refresh(0);
            return;
        }
        // A row with no name shows "Lv" plus the level, e.g. "Lv3".
        labLevel.text = string.IsNullOrEmpty(info.name) ? "Lv" + info.level : info.name;
        labFightTime.text = data.fightTime.ToString();
        lockObj.SetActive(!data.IsOpen);
        List<ushort> enemyIds = info.GetEnemyShipIdList();
        // The pool is resized to the enemy count first, so objList has at least one object per id.
        List<GameObject> objList = enemyPool.Refresh(enemyIds.Count);
        for (int i = 0; i < enemyIds.Count; i++)
        {
            FactoryShipItem item = objList[i].GetComponent<FactoryShipItem>();
            if (item != null)
            {
                item.SetItemValue(WarshipPool.GetWarshipInfo(enemyIds[i]));
            }
        }
        enemyGrid.Reposition();
        string drop = string.Empty;
        foreach (ushort id in info.GetDropItemIdList())
        {
            BackpackInfo item = ItemPool.GetBackPackInfo(id);
            // Each drop is the item's name followed by a space. An id with no backpack entry is
            // shown as its number.
            drop += (item != null ? item.name : id.ToString()) + " ";
        }
        labDrop.text = drop;
    }

    public void OnNextLevel()
    {
        // No upper bound here; SelectData clamps the index when Refresh reads it.
        selectIndex++;
        Refresh();
    }

    public void OnLastLevel()
    {
        selectIndex = Mathf.Max(0, selectIndex - 1);
        Refresh();
    }

    /// <summary>
    /// 挑战：未开放或次数用完时提示
    /// </summary>
    public void OnFight()
    {
        BattleShipFactoryData data = SelectData;
        if (!CanFight(data))
        {
            return;
        }
        // Set again because the player may fight without Refresh having run since the index last
        // changed.
        shipFactoryController.selectFactoryData = data;
        shipFactoryController.ApplyFactoryFight();
    }

    /// <summary>
    /// 扫荡剩余次数（已通关的关卡）
    /// </summary>
    public void OnSaoDang()
    {
        BattleShipFactoryData data = SelectData;
        if (!CanFight(data))
        {
            return;
        }
        // Sweeping needs a PlayerPrefs key of player id, "BattleShipFactory" and level joined
        // together; for example, id 1001 and level 3 give "1001BattleShipFactory3". Without that
        // key a tip is shown and nothing is sent.
        if (!PlayerPrefs.HasKey(GameManager.GetInstance().GetPlayer().id + "BattleShipFactory" + data.level))
        {
            TipManager.GetInstance().ShowOperationResultTip(Config.ConfigString[12042]);
            return;
        }
        shipFactoryController.selectFactoryData = data;
        // Sends all remaining tries at once.
        ShipFactoryAction.GetInstance().ApplySaoDang(data.level, data.fightTime);
    }

    private bool CanFight(BattleShipFactoryData data)
    {
        // A missing or closed level is checked before the try count, so a closed level with tries
        // left still gets the closed-level tip.
        if (data == null || !data.IsOpen)
        {
            TipManager.GetInstance().ShowOperationResultTip(Config.ConfigString[12043]);
            return false;
        }
        if (data.fightTime <= 0)
        {
            TipManager.GetInstance().ShowOperationResultTip(Config.ConfigString[12041]);
            return false;
        }
        return true;
    }

    /// <summary>
    /// 显示扫荡结果
    /// </summary>
    public void StartSaoDang()
    {
        sweepObj.SetActive(true);
        List<FactoryFightResult> results = shipFactoryController.ResultList;
        // One pooled item is filled per result, and any items left over by the pool are not
        // touched here.
        List<GameObject> objList = sweepPool.Refresh(results.Count);
        for (int i = 0; i < results.Count; i++)
        {
            FactorySweepItem item = objList[i].GetComponent<FactorySweepItem>();
            if (item != null)
            {
                item.Refresh(results[i]);
            }
        }
        sweepGrid.Reposition();
        // Refreshes the level afterwards so the label shows the remaining tries after the sweep.
        Refresh();
    }

    public void OnCloseSweep()
    {
        sweepObj.SetActive(false);
    }

    public void OnClose()
    {
        ReturnBack();
    }

    public void OnDrawMap()
    {
        PanelManager.GetInstance().ShowPanel(Config.DrawBlueMapPanel, false, false);
    }

    public void OnShowMapConver()
    {
        // The list is requested before the panel opens.
        shipFactoryController.ApplyPlayerBlueMapList();
        PanelManager.GetInstance().ShowPanel(Config.ManagerBlueMapPanel, false, false);
    }
}
