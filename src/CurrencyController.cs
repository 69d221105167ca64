/*
 * Handles the currencies of one Player: it reads and writes their amounts, records which currency
 * types the player has held, restarts the energy recovery countdown, and checks costs. A cost
 * check first builds a list of shortfalls. If every short currency lies in the coverable range,
 * from GOLD through PRECISIONPART, the player is offered to pay the difference in diamonds.
 * Otherwise a recharge tip or a currency tip is shown. Items use the same path, with a diamond
 * unit price looked up in the shop list. Init must supply the Player before any other call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 货币控制器: reads and sets the player's currencies, checks costs and offers to cover what is lacking with diamonds
/// </summary>
public class CurrencyController : IHandler
{
    /// <summary>多少资源折合1钻石</summary>
    public const int ResourcePerDiamond = 100;
    /// <summary>多少秒折合1钻石</summary>
    public const int SecondPerDiamond = 60;
    /// <summary>没有商城价格的道具折合的钻石</summary>
    public const int ItemDiamond = 10;

    /// <summary>
    /// Set by Init; every read and write of an amount goes through it.
    /// </summary>
    Player player;
    /// <summary>下一点体力恢复的倒计时</summary>
    public MyTime enemyRecoveryTime;
    /// <summary>已经拥有过的货币</summary>
    public List<Currency.CURRENCY_TYPE> openCurrencyList = new List<Currency.CURRENCY_TYPE>();

    public HandlerType GetHanderType()
    {
        return HandlerType.CURRENCY;
    }

    public void Init(Player oPlayer)
    {
        player = oPlayer;
    }

    public bool IsEnd()
    {
        return true;
    }

    public int GetCurrencyAmount(Currency.CURRENCY_TYPE type)
    {
        // Reads from the Player by the type's numeric value.
        return player.GetCurrentCurrencyNum((int)type);
    }

    public void SetCurrencyAmount(Currency.CURRENCY_TYPE type, int num)
    {
        // Only the listed types are written; any other type is ignored without notice.
        switch (type)
        {
            case Currency.CURRENCY_TYPE.DIAMOND: player.Diamond = num; break;
            case Currency.CURRENCY_TYPE.GOLD: player.gold = num; break;
            case Currency.CURRENCY_TYPE.STEEL: player.Iron = num; break;
            case Currency.CURRENCY_TYPE.OIL: player.Oil = num; break;
            case Currency.CURRENCY_TYPE.COLORMETAL: player.ColorMetal = num; break;
            case Currency.CURRENCY_TYPE.PRECISIONPART: player.PartsSpare = num; break;
            case Currency.CURRENCY_TYPE.EXP: player.exp = num; break;
            case Currency.CURRENCY_TYPE.FRIENDPOINT: player.FriendPiont = num; break;
            case Currency.CURRENCY_TYPE.FEAT: player.Feat = num; break;
            case Currency.CURRENCY_TYPE.SCORE: player.Score = num; break;
            case Currency.CURRENCY_TYPE.ENERGY: player.Energy = num; break;
            case Currency.CURRENCY_TYPE.PRESTIGE: player.prestige = num; break;
            case Currency.CURRENCY_TYPE.PVP_POINT: player.pvpPoint = num; break;
            case Currency.CURRENCY_TYPE.GUILD_POINT: player.guildPoint = num; break;
            case Currency.CURRENCY_TYPE.CAPTAIN_POINT: player.captainPoint = num; break;
            case Currency.CURRENCY_TYPE.UNION_OIL: player.unionOil = num; break;
            case Currency.CURRENCY_TYPE.SailorSoul: player.SailorSoul = num; break;
        }
    }

    /// <summary>判断功能开启: 第一次拥有该货币时记下并刷新标题栏</summary>
    public void OpenCurrency(Currency.CURRENCY_TYPE type)
    {
        // Records a type only once its amount is above zero and it is not yet listed, so the title
        // bar refreshes once per type.
        if (GetCurrencyAmount(type) > 0 && !openCurrencyList.Contains(type))
        {
            openCurrencyList.Add(type);
            PanelManager.GetInstance().RefrushTitlePanel();
        }
    }

    /// <summary>体力恢复: 当前体力, 未满时开始下一点的倒计时</summary>
    public void OnApplyRecoverJingLi(int currentJingLi)
    {
        player.Energy = currentJingLi;
        if (enemyRecoveryTime != null)
        {
            // Any running countdown is removed first, so repeated calls do not stack timers.
            TimeManager.GetInstance().RemoveTime(enemyRecoveryTime);
            enemyRecoveryTime = null;
        }
        // A new countdown of Config.EnergySecond starts only while energy is below the maximum.
        // When it finishes, it hands off to CodeAction's ApplyRecoverJingLi.
        if (player.Energy < player.MaxEnergy)
        {
            enemyRecoveryTime = TimeManager.GetInstance().AddTime(Config.EnergySecond);
            enemyRecoveryTime.onFinish = CodeAction.GetInstance().ApplyRecoverJingLi;
        }
    }

    public bool IsHaveCurrency(List<Currency> list)
    {
        // True when nothing in the list falls short, so an empty list gives true.
        return GetLackList(list).Count == 0;
    }

    /// <summary>够用返回true; 不够时提示(资源可用钻石补足, 补足后backObj收到backFunctionName)</summary>
    public bool UseCurrency(Currency.CURRENCY_TYPE type, int num, GameObject backObj = null, string backFunctionName = null)
    {
        // Wraps a single cost as a one-item list so single and multi-currency costs share
        // UseAllCurrency.
        Currency currency = new Currency();
        currency.type = type;
        currency.restAmount = num;
        return UseAllCurrency(new List<Currency> { currency }, backObj, backFunctionName);
    }

    public bool UseAllCurrency(List<Currency> list, GameObject backObj, string backFunctionName)
    {
        List<Currency> lack = GetLackList(list);
        if (lack.Count == 0)
            return true;
        // Find returns the first uncoverable shortfall in list order, or null when every shortfall
        // can be covered by diamonds.
        Currency notCoverable = lack.Find(c => !IsCoverable(c.type));
        // Every shortfall is coverable, so the diamond conversion tip is offered with the callback
        // target passed along.
        if (notCoverable == null)
            TipManager.GetInstance().ShowCurrencyToDimTip(lack, backObj, backFunctionName);
        else if (notCoverable.type == Currency.CURRENCY_TYPE.DIAMOND)
            TipManager.GetInstance().ShowRechargeTip();
        else
            TipManager.GetInstance().ShowCurrencyTip(notCoverable.type);
        // Returns false whenever anything is short, whichever tip was shown. Only the first
        // uncoverable shortfall is reported.
        return false;
    }

    /// <summary>道具不足时提示用钻石补足</summary>
    public bool UseItemCoveredDiamond(int needItemNum, int itemId, GameObject backObj, string backFunctionName)
    {
        BackpackController backpack = player.GetHandler(HandlerType.Backpack) as BackpackController;
        BackpackData data = backpack.GetData(itemId);
        // A missing backpack entry counts as zero owned.
        int have = data == null ? 0 : data.num;
        if (have >= needItemNum)
            return true;
        // Only the missing count is priced: need 5, have 2 and a price of 10 give 30 diamonds.
        TipManager.GetInstance().ShowItemToDiamondTip(itemId, (needItemNum - have) * GetItemDiamond(itemId), backObj, backFunctionName);
        return false;
    }

    /// <summary>剩余时间折合的钻石</summary>
    public int CostNeedDiamond(float seconds)
    {
        // Rounds up, so 61 seconds cost 2 diamonds and 60 seconds cost 1. Zero or negative time
        // costs nothing.
        return seconds <= 0 ? 0 : (int)Math.Ceiling(seconds / SecondPerDiamond);
    }

    /// <summary>一组资源折合的钻石</summary>
    public int GetCoveredDiamondByMulti(List<Currency> list)
    {
        int dim = 0;
        foreach (Currency c in list)
            dim += c.type == Currency.CURRENCY_TYPE.DIAMOND ? c.restAmount : (int)Math.Ceiling(c.restAmount / (float)ResourcePerDiamond);
        return dim;
    }

    List<Currency> GetLackList(List<Currency> list)
    {
        List<Currency> lack = new List<Currency>();
        foreach (Currency c in list)
        {
            int have = GetCurrencyAmount(c.type);
            // Only shortfalls are kept, holding need minus owned: need 500 and owned 320 give 180.
            if (have < c.restAmount)
            {
                Currency l = new Currency();
                l.type = c.type;
                l.restAmount = c.restAmount - have;
                lack.Add(l);
            }
        }
        return lack;
    }

    static bool IsCoverable(Currency.CURRENCY_TYPE type)
    {
        // Depends on the enum's numeric order: a type is coverable when its value lies between
        // GOLD and PRECISIONPART, both included.
        return type >= Currency.CURRENCY_TYPE.GOLD && type <= Currency.CURRENCY_TYPE.PRECISIONPART;
    }

    int GetItemDiamond(int itemId)
    {
        foreach (MallGoodsInfo info in ShopGoodsPool.GetAllInfo())
        {
            // Uses the first shop entry that sells this item for diamonds with a positive
            // quantity. The quantity check also keeps the division from dividing by zero.
            if (info.goodIds == itemId && info.currencyTypeId == (int)Currency.CURRENCY_TYPE.DIAMOND && info.goodNums > 0)
                return Math.Max(1, info.normalBuyPrice / info.goodNums);
        }
        // With no diamond listing, each item costs ItemDiamond.
        return ItemDiamond;
    }
}
