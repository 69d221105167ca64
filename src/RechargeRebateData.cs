/*
 * Plain holder for the rebate percent, the diamond cap and the rebate earned so far.
 */
using UnityEngine;

public class RechargeRebateData
{
    public byte percent;

    public int maxDiamond;

    public int curRebateDiam;
}
