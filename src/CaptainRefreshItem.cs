/*
 * Registers itself as SchoolHandler.RefreshItem while enabled and clears that slot when disabled.
 * The disable check compares against this, so an item disabled after another took the slot leaves
 * the newer one in place.
 */
using UnityEngine;

/// <summary>
/// 学院里船长刷新的动画物体：显示时登记到 SchoolHandler.RefreshItem，供 PlayRecruitAni 播放
/// </summary>
public class CaptainRefreshItem : MonoBehaviour
{
    private SchoolHandler schoolController
    {
        get
        {
            Player player = GameManager.GetInstance().GetPlayer();
            return player == null ? null : player.GetHandler(HandlerType.School) as SchoolHandler;
        }
    }

    void OnEnable()
    {
        if (schoolController != null)
        {
            schoolController.RefreshItem = this;
        }
    }

    void OnDisable()
    {
        if (schoolController != null && schoolController.RefreshItem == this)
        {
            schoolController.RefreshItem = null;
        }
    }
}
