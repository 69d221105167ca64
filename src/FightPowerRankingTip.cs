/*
 * Fills a ranking popup and anchors it to the given object. Ranking and fight power are shown as
 * plain numbers, and the surpass figure is inserted into a configured template. OnClose destroys
 * the popup.
 */
using System;
using UnityEngine;

public class FightPowerRankingTip : MonoBehaviour
{
    public UILabel labRanking;
    public UILabel labFightPower;
    public UILabel labSurpassPlayer;

    public void SetContents(int ranking,int fightPower,UInt16 surpassPlayer,GameObject anchorObj)
    {
        GetComponent<UIAnchor>().container = anchorObj;
        GetComponent<UIAnchor>().enabled = true;
        labRanking.text = ranking.ToString();
        labFightPower.text = fightPower.ToString();
        string tempString = Config.ConfigString[1699];
        // The "{a}" placeholder becomes the value followed by a percent sign, wrapped in NGUI
        // color markup that "[-]" closes.
        labSurpassPlayer.text = tempString.Replace("{a}", "[40E0D0]" + surpassPlayer.ToString() + "%[-]");
    }

    public void OnClose()
    {
        NGUITools.Destroy(gameObject);
    }
}
