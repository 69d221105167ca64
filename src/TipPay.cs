/*
 * Confirms spending diamonds: SetContents stores the cost and fills the description, cost and
 * held-diamond labels. OnSure compares held diamonds with the cost, opens the recharge tip when
 * short, otherwise asks the shop to buy energy, and closes either way.
 */
using UnityEngine;

/// <summary>
/// 花费钻石确认框（如钻石兑换体力）：显示说明、花费和现有钻石，确认后购买
/// </summary>
public class TipPay : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy only if it still points here, so destroying an older
    /// tip does not unset a newer one.
    /// </summary>
    private static TipPay instance;

    public UILabel desLabel;
    public UILabel gemLabel;
    public UILabel haveLabel;

    private int gemNum;

    public static TipPay GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    public void SetContents(string desStr, int gemNum)
    {
        this.gemNum = gemNum;
        desLabel.text = desStr;
        gemLabel.text = gemNum.ToString();
        RefreshItem();
    }

    /// <summary>
    /// 使用物品或购买后刷新现有钻石
    /// </summary>
    public void RefreshItem()
    {
        haveLabel.text = GameManager.GetInstance().GetPlayer().Diamond.ToString();
    }

    public void OnSure()
    {
        if (GameManager.GetInstance().GetPlayer().Diamond < gemNum)
        {
            TipManager.GetInstance().ShowRechargeTip();
        }
        else
        {
            ShopAction.GetInstance().BuyEnergy();
        }
        Close();
    }

    public void Close()
    {
        NGUITools.Destroy(gameObject);
    }
}
