/*
 * Plain holder for the rebate percent, the diamond cap and the rebate earned so far.
 */
using Ixlarel.Config;
using UnityEngine;

public class RechargeRebateData
{
    public byte percent;

    public int maxDiamond;

    public int curRebateDiam;
}
