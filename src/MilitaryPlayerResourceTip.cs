/*
 * Popup listing a selected player's currencies together with that player's military rank and name.
 * SetContext fills a pooled grid with one currency entry per list element. It then reads the
 * selected player from the military rank controller.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 军衔玩家资源弹出窗口
/// </summary>
public class MilitaryPlayerResourceTip:MonoBehaviour
{
    /// <summary>
    /// 军衔控制器
    /// </summary>
    private MilitaryRankController militaryRankController
    {
        get
        {
            // Looked up on each access. The as cast yields null if the handler is of another type.
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MILITARY_RANK) as MilitaryRankController;
        }
    }
    /// <summary>
    /// 货币GRID
    /// </summary>
    public UIGrid currencyGrid;
    /// <summary>
    /// 军衔name
    /// </summary>
    public UILabel labMilitaryRank;
    /// <summary>
    /// 玩家name
    /// </summary>
    public UILabel labPlayerName;
    /// <summary>
    /// 货币pool
    /// </summary>
    private UIItemListPool currencyListPool=new UIItemListPool();
    /// <summary>
    /// 设置内容
    /// </summary>
    /// <param name="list"></param>
    public void SetContext(List<Currency> list)
    {
        //初始化货币pool
        currencyListPool.Init(Config.CurrencyOrItem, 5, currencyGrid.gameObject);
        //刷新货币Pool
        currencyListPool.Refresh(list,"SetItem");
        // With no selected player, the rank and name labels keep their previous text.
        if(militaryRankController.selectPlayerData!=null)
        {
            labMilitaryRank.text = militaryRankController.selectPlayerData.militaryRankInfo.militaryName;
            labPlayerName.text = militaryRankController.selectPlayerData.playerName;
        }
        
    }
}
