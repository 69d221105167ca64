/*
 * A help panel with three tab toggles. Refresh shows only the page whose toggle is on, checking
 * plunder, then reward, then protected, and OnCheckToggle re-runs it on toggle changes. Init hides
 * all pages first, so if no toggle is on they all stay hidden. MilitaryRankInfo is a plain record
 * for one rank: name, icon, level and exploit requirements, next rank id, and prices.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MilitaryRankHelpPanel : BasePanel
{
    public UIToggle togglePlunder;
    public UIToggle toggleReward;
    public UIToggle toggleProtected;

    public GameObject plunderObj;
    public GameObject rewardObj;
    public GameObject protectedObj;

    public override IEnumerator Init()
    {
        NGUITools.SetActive(plunderObj, false);
        NGUITools.SetActive(rewardObj, false);
        NGUITools.SetActive(protectedObj, false);
        return base.Init();
    }

    public override void Refresh()
    {
        base.Refresh();
        // If several toggles are on, the earliest in this chain wins.
        if (togglePlunder.value)
        {
            NGUITools.SetActive(rewardObj, false);
            NGUITools.SetActive(protectedObj, false);
            NGUITools.SetActive(plunderObj, true);
        }
        else if (toggleReward.value)
        {
            NGUITools.SetActive(plunderObj, false);
            NGUITools.SetActive(protectedObj, false);
            NGUITools.SetActive(rewardObj, true);
        }
        else if (toggleProtected.value)
        {
            NGUITools.SetActive(plunderObj, false);
            NGUITools.SetActive(rewardObj, false);
            NGUITools.SetActive(protectedObj, true);
        }
    }

    public void OnCheckToggle()
    {
        Refresh();
    }

    public void OnReturnBack()
    {
        PanelManager.GetInstance().ShowPreviousWindow();
    }

}
/// <summary>
/// MilitaryRankPanel treats nextId 0 as the top rank and needMilitaryExploit 0 as "MAX".
/// </summary>
public class MilitaryRankInfo
{
    public ushort id;
    public string militaryName;
    public string icon;
    public byte needPlayerLv;
    public int needMilitaryExploit;
    public int award;
    public ushort nextId;
    public int fightPower;
    public int refreshPrice;
    public int searchPrice;
}
