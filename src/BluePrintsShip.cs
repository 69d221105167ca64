/// <summary>
/// 图纸中的一艘船：研发状态与研发倒计时，倒计时结束时申请完成研发
/// </summary>
public class BluePrintsShip : BluePrintStateItem
{
    public MyTime time;

    /// <summary>
    /// Looked up by id on every read.
    /// </summary>
    public WarshipInfo GetShipInfo { get { return WarshipPool.GetWarshipInfo(id); } }

    public ShipBluePrintsInfo GetBluePrintsInfo { get { return ShipBluePrintsPool.GetBluePrintsInfo(id); } }

    /// <summary>
    /// Detaches SendFinish from the old timer, then attaches it to the new one. Removing it before
    /// adding keeps it subscribed once even when the same timer is passed again. A null timer just
    /// detaches.
    /// </summary>
    public void SetTime(MyTime t)
    {
        if (time != null)
        {
            time.onFinish -= SendFinish;
        }
        time = t;
        if (time != null)
        {
            time.onFinish -= SendFinish;
            time.onFinish += SendFinish;
        }
    }

    /// <summary>
    /// 研发时间到，申请完成研发
    /// </summary>
    public void SendFinish()
    {
        // Only a ship still DEVELOPING sends the request, so a timer ending after the state
        // changed sends nothing.
        if (state == BluePrintState.DEVELOPING)
        {
            ShipBluePrintsAction.GetInstance().ApplyFinishDev(0);
        }
    }
}
