/*
 * Shows a countdown, its diamond price to finish at once, and the count of speed-up cards held,
 * and finishes either by card or by diamonds. SetTimeTip must run first: it registers the static
 * instance, stores the timer, callback and card parameters, and calls Refresh. Update redraws time
 * and price every frame. PayDim spends the diamonds, then sends backFunctionName to backObj and
 * destroys the tip.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 加速: the time left, its price in diamonds, and the speed-up cards the player has
/// </summary>
public class TimeToDimTip : MonoBehaviour
{
    private static TimeToDimTip instance;

    public UILabel labTime;
    public UILabel labDim;
    public UILabel labCardCount;
    public GameObject useCardButton;

    private MyTime myTime;
    private GameObject backObj;
    private string backFunctionName;
    private string speedUpCardParameters;

    public static TimeToDimTip GetInstance()
    {
        return instance;
    }

    CurrencyController currencyController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController; }
    }

    BackpackController backpackController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack) as BackpackController; }
    }

    public void SetTimeTip(MyTime time, GameObject tBackObj, string tBackFunctionName, string SpeedUpCardParameters)
    {
        instance = this;
        myTime = time;
        backObj = tBackObj;
        backFunctionName = tBackFunctionName;
        speedUpCardParameters = SpeedUpCardParameters;
        Refresh();
    }

    void Update()
    {
        if (myTime != null)
        {
            labTime.text = TimeManager.TimeToString((int)myTime.currentTime);
            labDim.text = currencyController.CostNeedDiamond(myTime.currentTime).ToString();
        }
    }

    List<BackpackData> GetCards()
    {
        return backpackController.GetBackpackDataListByPropType(PropType.SPEED_UP_CARD);
    }

    public void Refresh()
    {
        int count = 0;
        // Sums num over every speed-up card stack, so stacks of 3 and 2 show 5 and enable the
        // button.
        foreach (BackpackData card in GetCards())
            count += card.num;
        labCardCount.text = count.ToString();
        useCardButton.SetActive(count > 0);
        Update();
    }

    /// <summary>使用一张加速卡</summary>
    public void UseCard()
    {
        // Only the first stack is used, one card per call, with the parameters stored by
        // SetTimeTip.
        List<BackpackData> cards = GetCards();
        if (cards.Count > 0)
            BackpackAction.GetInstance().UseSpeedUpCard(cards[0].id, 1, speedUpCardParameters);
    }

    /// <summary>用钻石立即完成</summary>
    public void PayDim()
    {
        // The callback and close run only if UseCurrency succeeds; when diamonds are short the tip
        // stays open.
        if (currencyController.UseCurrency(Currency.CURRENCY_TYPE.DIAMOND, currencyController.CostNeedDiamond(myTime.currentTime)))
        {
            if (backObj != null)
                backObj.SendMessage(backFunctionName);
            OnClick();
        }
    }

    public void OnClick()
    {
        NGUITools.Destroy(gameObject);
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }
}
