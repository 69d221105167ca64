/*
 * Holds one row of warship reform data: level, next row id, cost and stat gains. The cost
 * currencies are kept as parallel lists of ids and amounts, filled through the Add methods. Attack
 * and health gains are read from one '$'-separated string. Two flag bytes answer whether the step
 * is an advanced reform and whether the ship counts as super.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 战船改装信息
/// </summary>
public class WarshipReformInfo
{
    /// <summary>
    /// 改装ID
    /// </summary>
    public int id;

    /// <summary>
    /// 下一个改装ID
    /// </summary>
    public int nextId;

    /// <summary>
    /// 改装等级
    /// </summary>
    public byte level;

    /// <summary>
    /// 船只星级
    /// </summary>
    public byte warshipStar;

    /// <summary>
    /// 需要消耗的货币ID
    /// </summary>
    public string needCurrencyIds;

    /// <summary>
    /// 需要消耗的货币数量
    /// </summary>
    public string needCurrencyNums;

    /// <summary>
    /// 攻击、生命增加
    /// </summary>
    public string addAtkHp;

    /// <summary>
    /// 特殊属性增加
    /// </summary>
    public int addSpecialProperty;

    /// <summary>
    /// 棋子数量
    /// </summary>
    public int needPageNum;

    /// <summary>
    /// 是否进阶改造
    /// </summary>
    public byte isAdvanced;

    /// <summary>
    /// 进阶等级
    /// </summary>
    public byte promoteLv;

    //货币ID列表
    private List<byte> currencyIdList = new List<byte>();

    //货币消耗数量
    private List<int> currencyNumList = new List<int>();

    public WarshipReformInfo()
    {
    }

    /// <summary>
    /// Ids are deduplicated but amounts are not, so the two lists stay index-aligned only if each
    /// id is added once.
    /// </summary>
    public void AddCurrencyId(byte id)
    {
        if (!currencyIdList.Contains(id))
        {
            currencyIdList.Add(id);
        }
    }

    public List<byte> GetCurrencyIdList()
    {
        return currencyIdList;
    }

    public void AddCurrencyNum(int num)
    {
        currencyNumList.Add(num);
    }

    public List<int> GetCurrencyNumList()
    {
        return currencyNumList;
    }

    public int addAtk
    {
        get
        {
            // For addAtkHp "120$800" this returns 120; a string without '$' gives 0, and a
            // non-numeric part makes int.Parse throw.
            String[] spl = addAtkHp.Split('$');
            if (spl.Length > 1)
            {
                return int.Parse(spl[0]);
            }

            return 0;
        }
    }

    public int addHp
    {
        get
        {
            String[] spl = addAtkHp.Split('$');
            if (spl.Length > 1)
            {
                // Second field of the same split, 800 in that example.
                return int.Parse(spl[1]);
            }

            return 0;
        }
    }

    /// <summary>
    /// 是否进阶改装
    /// </summary>
    public bool IsPromotEnabled
    {
        get
        {
            // Only the value 1 counts as enabled.
            if (isAdvanced == 1)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 是否为超级战舰
    /// </summary>
    public bool IsSuperShip()
    {
        if (promoteLv > 0)
        {
            return true;
        }

        return false;
    }
}
