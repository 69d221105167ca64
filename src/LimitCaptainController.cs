/// <summary>
/// 限时军官/限时战舰活动的数据
/// </summary>
public class LimitCaptainController : IHandler
{
    public LimitShipData limitCaptainData;
    public LimitShipData limitShipData;

    public HandlerType GetHanderType()
    {
        return HandlerType.LimitCaptain;
    }

    /// <summary>
    /// Clears both results, so panels see null until the first reply arrives.
    /// </summary>
    public void Init(Player oPlayer)
    {
        limitCaptainData = null;
        limitShipData = null;
    }

    public bool IsEnd()
    {
        // Reports ready at once; the activity data arrives only when requested.
        return true;
    }

    public void ApplyLimitCaptainData()
    {
        // Only sends the request; the reply fills limitCaptainData later through
        // LimitCaptainAction.
        LimitCaptainAction.GetInstance().ApplyLimitCaptain();
    }

    public void ApplyLimitShipData()
    {
        LimitCaptainAction.GetInstance().ApplyLimitShip();
    }
}
