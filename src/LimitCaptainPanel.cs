/*
 * Shows the limited-time captain activity from LimitCaptainController. Refresh fills the labels,
 * the end marker and the ranking rows from Data, and Update rewrites the countdown every frame.
 * Data and TargetName are virtual, so a subclass can show another LimitShipData and resolve its id
 * differently. Init must run before Refresh so that the rank pool has its item prefab and grid.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 限时军官活动面板 (Config.LimitCaptainPanel): 活动的军官, 时间, 自己的名次和积分, 免费次数, 1/10次价格, 积分排行
/// (LimitCaptainController.limitCaptainData, 由 LimitCaptainAction 9751/9752 得到)
/// </summary>
public class LimitCaptainPanel : BasePanel
{
    public UILabel nameLabel;
    public UILabel timeLabel;
    public UILabel leftTimeLabel;
    public UILabel rankLabel;
    public UILabel scoreLabel;
    public UILabel freeLabel;
    public UILabel oneCostLabel;
    public UILabel tenCostLabel;
    public GameObject endObj;
    public UIGrid rankGrid;

    private UIItemListPool rankPool = new UIItemListPool();

    public override IEnumerator Init()
    {
        rankPool.Init(Config.LimitCaptainPlayerItem, 1, rankGrid.gameObject);
        yield break;
    }

    /// <summary>面板的活动数据</summary>
    protected virtual LimitShipData Data
    {
        get { return limitCaptainController.limitCaptainData; }
    }

    /// <summary>活动的军官名</summary>
    protected virtual string TargetName(ushort id)
    {
        OfficerInfo info = OfficerPool.GetInfo(id);
        return info != null ? info.name : string.Empty;
    }

    public override void Refresh()
    {
        LimitShipData data = Data;
        // Before the first reply Data is null, and the panel keeps whatever it showed last.
        if (data == null)
        {
            return;
        }
        nameLabel.text = TargetName(data.shipId);
        timeLabel.text = data.startTimeStr + " - " + data.endTimeStr;
        rankLabel.text = data.selfScoreRanking.ToString();
        scoreLabel.text = data.selfScore.ToString();
        freeLabel.text = data.freeUseTime.ToString();
        oneCostLabel.text = data.drawOneCostDiamond.ToString();
        tenCostLabel.text = data.drawTenCostDiamond.ToString();
        endObj.SetActive(data.IsEnd);
        rankPool.Refresh(data.GetLimitCaptainRankPlayerList(), "SetItem", string.Empty);
        rankGrid.Reposition();
    }

    void Update()
    {
        LimitShipData data = Data;
        // Checked every frame because the reply may not have arrived yet; the double seconds are
        // truncated to int, e.g. 59.9 is shown as 59 seconds.
        if (data != null && data.leftTime != null)
        {
            leftTimeLabel.text = TimeManager.TimeToString((int)data.leftTime.currentTimeByDouble);
        }
    }

    /// <summary>
    /// Resolved through the player on each access, so it is null if that handler is of another
    /// type.
    /// </summary>
    protected LimitCaptainController limitCaptainController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LimitCaptain) as LimitCaptainController; }
    }
}
