/*
 * One selectable climbing buff row. SetItemValue shows its index, star cost and value. OnClick
 * records this row's info as the controller's chosen buff and moves a shared tip object under this
 * row. SetTipObj must be called before any click.
 */
using UnityEngine;

/// <summary>
/// 可选的福将加成
/// </summary>
public class ClimbingBuffItem : MonoBehaviour
{
    public UILabel labIndex;
    public UILabel labCost;
    public UILabel labValue;
    GameObject tipObj;
    ClimbingBuffInfo info;

    public void SetTipObj(GameObject obj)
    {
        tipObj = obj;
    }

    public void SetItemValue(ClimbingBuffInfo tInfo)
    {
        info = tInfo;
        labIndex.text = info.index.ToString();
        labCost.text = info.costStar.ToString();
        // The value is in ten-thousandths, and integer division by 100 gives a whole percent. For
        // example, 1550 shows as 15%.
        labValue.text = info.value / 100 + "%";
    }

    /// <summary>
    /// 选中这个加成
    /// </summary>
    public void OnClick()
    {
        ClimbingController climbingController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController;
        climbingController.checkClimbingBuffInfo = info;
        tipObj.transform.parent = transform;
        tipObj.SetActive(true);
    }
}
