using UnityEngine;

/// <summary>
/// 一个活动的页面 (shown by ActivityPanel or LimitActivityPanel for its ActivityType)
/// </summary>
public abstract class AbsActivityItemGroup : MonoBehaviour
{
    public UIGrid grid;

    protected ActivityController activityController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController; }
    }

    /// <summary>创建后调用一次</summary>
    public virtual void Init()
    {
    }

    /// <summary>显示时和数据更新时刷新</summary>
    public virtual void Refresh()
    {
    }

    public abstract ActivityType GetActivityType();
}
