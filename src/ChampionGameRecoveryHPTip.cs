/*
 * Shows one champion serum's heal percent, price and count, keeping the item it was given; OnClose
 * destroys the tip.
 */
using UnityEngine;

/// <summary>
/// 使用战神血清
/// </summary>
public class ChampionGameRecoveryHPTip : MonoBehaviour
{
    public UILabel labHp;
    public UILabel labCost;
    public UILabel labCount;
    ChampionGameRecoveryHP item;

    public void Show(ChampionGameRecoveryHP tItem)
    {
        item = tItem;
        // hp is shown as a percent, e.g. 50 becomes "50%".
        labHp.text = item.hp + "%";
        labCost.text = item.currency.restAmount.ToString();
        labCount.text = item.count.ToString();
    }

    public void OnClose()
    {
        Destroy(gameObject);
    }
}
