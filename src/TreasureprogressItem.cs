/*
 * Shows one lucky-treasure entry: InitData stores the info, lets it derive its fields with
 * SetDataInfo, then fills icon, name, progress, own share count, winner and price. OnBuy spends
 * price times count diamonds and sends the purchase only after that succeeds. OnCheckNum and
 * OnOtherStage ask the server for the player's numbers and for other stages. OnClose hides the
 * item rather than destroying it.
 */
using UnityEngine;

/// <summary>
/// 夺宝进度: an entry's prize, how many shares are taken, the winner, and buying shares
/// </summary>
public class TreasureprogressItem : MonoBehaviour
{
    public UIIcon icon;
    public UILabel labName;
    public UILabel labProgress;
    public UILabel labMyCount;
    public UILabel labWin;
    public UILabel labPrice;
    public UIInput countInput;

    private LuckyTreasureInfo data;

    LuckyTreasureController luckTreasureController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LuckyTreasure) as LuckyTreasureController; }
    }

    public void InitData(LuckyTreasureInfo info)
    {
        data = info;
        data.SetDataInfo();
        icon.SetIcon<object>(data.rewarData.GetRewardInfo());
        labName.text = data.rewarData.GetRewardName();
        // Progress is per stage: MaxCount 100 over MaxStage 4 gives 25, and 100 over 3 gives 33 by
        // integer division; a MaxStage of 0 avoids dividing by zero and shows the whole MaxCount.
        int stageCount = data.MaxStage > 0 ? data.MaxCount / data.MaxStage : data.MaxCount;
        labProgress.text = data.Currentcount + "/" + stageCount;
        labMyCount.text = data.MyCount.ToString();
        // The winner line appears only once WinNum is set.
        labWin.text = string.IsNullOrEmpty(data.WinNum) ? string.Empty : data.OtherRolleName + " " + data.WinNum;
        labPrice.text = data.price.ToString();
        // Defaults the amount to 1 only when empty, so an amount already typed survives a refresh.
        if (countInput != null && string.IsNullOrEmpty(countInput.value))
            countInput.value = "1";
    }

    /// <summary>购买份数</summary>
    public void OnBuy()
    {
        int count;
        if (data == null || !int.TryParse(countInput.value, out count) || count <= 0)
            return;
        CurrencyController currency = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        if (currency.UseCurrency(Currency.CURRENCY_TYPE.DIAMOND, data.price * count))
            LuckyTreasureAction.GetInstance().ApplayTreasurePay(data.key, count, data.StageID);
    }

    /// <summary>查看自己的号码</summary>
    public void OnCheckNum()
    {
        if (data != null)
            LuckyTreasureAction.GetInstance().ApplayCheckNum(data.StageID, data.key, (int)luckTreasureController.player.id, luckTreasureController.PageSize, 1);
    }

    /// <summary>查看往期</summary>
    public void OnOtherStage()
    {
        if (data != null)
            LuckyTreasureAction.GetInstance().ApplayOtherStageNum(data.StageID, data.ItemID);
    }

    public void OnClose()
    {
        NGUITools.SetActive(gameObject, false);
    }
}
