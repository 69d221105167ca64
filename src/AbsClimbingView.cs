/*
 * Base for the views of the climbing panel. Subclasses implement Init and Refresh, and they reach
 * ClimbingController through the current player.
 */
using UnityEngine;

/// <summary>
/// 爬塔面板中的一个视图（福将、奖励）
/// </summary>
public abstract class AbsClimbingView : MonoBehaviour
{
    protected ClimbingController climbingController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController; }
    }

    public abstract void Init();

    public abstract void Refresh();
}
