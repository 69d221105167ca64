/*
 * Holds the purchase lottery tiers and picks one by its money value; curGradeMoney selects the
 * current tier, which GetCurGrade resolves through GetGrade.
 */
using System.Collections.Generic;

public class PurchaseLotteryManager
{
    public List<PurchaseLotteryGrade> gradeList = new List<PurchaseLotteryGrade>();

    public int curGradeMoney;

    /// <summary>
    /// Linear search that returns the first tier whose money equals the argument, or null when
    /// nothing matches or the list is empty.
    /// </summary>
    public PurchaseLotteryGrade GetGrade(int money)
    {
        foreach (PurchaseLotteryGrade grade in gradeList)
        {
            if (grade.money == money)
            {
                return grade;
            }
        }
        return null;
    }

    public PurchaseLotteryGrade GetCurGrade()
    {
        return GetGrade(curGradeMoney);
    }

    /// <summary>
    /// Returns true as soon as any tier can be claimed; an empty list gives false.
    /// </summary>
    public bool IsCanClaim()
    {
        foreach (PurchaseLotteryGrade grade in gradeList)
        {
            if (grade.IsCanClaim())
            {
                return true;
            }
        }
        return false;
    }
}
