/*
 * A table row for one month of check-in rewards: an id, thirty string columns No1 to No30, and
 * DataList of MonthCheckData slots that MonthCheckGroup flags and passes to its pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonthCheckInfo 
{
    public byte id;
    public string No1;
    public string No2;
    public string No3;
    public string No4;
    public string No5;
    public string No6;
    public string No7;
    public string No8;
    public string No9;
    public string No10;
    public string No11;
    public string No12;
    public string No13;
    public string No14;
    public string No15;
    public string No16;
    public string No17;
    public string No18;
    public string No19;
    public string No20;
    public string No21;
    public string No22;
    public string No23;
    public string No24;
    public string No25;
    public string No26;
    public string No27;
    public string No28;
    public string No29;
    public string No30;

    /// <summary>
    /// Starts empty rather than null, so the group's loop just shows nothing when no slots were
    /// added.
    /// </summary>
    public List<MonthCheckData> DataList = new List<MonthCheckData>();
}
