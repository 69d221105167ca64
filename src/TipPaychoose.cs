/*
 * Lets the player pick a payment route for one recharge entry: SetVaule records the entry index,
 * also into ChongZhiController.choosenum, and shows its price. Each choice starts its purchase and
 * then closes the box.
 */
using UnityEngine;

/// <summary>
/// 充值方式选择：Google Play 或 MyCard
/// </summary>
public class TipPaychoose : MonoBehaviour
{
    public UILabel moneyLabel;

    private int index;

    public void SetVaule(int index)
    {
        this.index = index;
        ChongZhiController.choosenum = index;
        ChongZhiInfo info = RechargePool.GetChongZhiInfo(index);
        moneyLabel.text = info != null ? info.fuhao + info.money : string.Empty;
    }

    public void OnChooseGooglePlay()
    {
        ChongZhiController.InitiatePurchase(index);
        Close();
    }

    public void OnChooseMyCard()
    {
        GameManager.GetInstance().StartCoroutine(BravoVel.GetInstance().ToMyCard());
        Close();
    }

    public void Close()
    {
        NGUITools.Destroy(gameObject);
    }
}
