/*
 * Renders one cross-nation union member as a list row and turns its button presses into union-war
 * actions. A list passes a CrossNationUnionPlayer to SetItemValue, which stores it and calls
 * Refresh to set the label text, the colours and which buttons show. OnFight, OnPlunder and
 * OnShowDetail each mark this row's player as the selected union player before acting. The two
 * controllers are looked up from the current player's handlers on every access.
 */
using System;
using System.Text;
using UnityEngine;

public class CrossNationUnionMemberItem : UnityEngine.MonoBehaviour, IItemValue
{
    /// <summary>
    /// Set only through SetItemValue; when it is null, Refresh hides the row and GetItemValue
    /// returns null.
    /// </summary>
    private CrossNationUnionPlayer crossNationUnionPlayer;
    public UILabel labName;
    public UILabel labFightPower;
    public UILabel labDuty;
    public UnityEngine.GameObject plunderButton;
    public UnityEngine.GameObject fightButton;
    public UnityEngine.GameObject protectObj;

    public CrossNationUnionMemberItem()
    {
    }

    public object GetItemValue()
    {
        return this.crossNationUnionPlayer;
    }

    /// <summary>
    /// Both the union-war selection and the shell controller's enemy ID are set before the attack
    /// request is sent.
    /// </summary>
    public void OnFight()
    {
        this.crossNationUnionWarController.selectUnionPlayer = this.crossNationUnionPlayer;
        this.advancedShellController.enemyID = this.crossNationUnionPlayer.playerId.ToString();
        CrossNationUnionWarAction.GetInstance().ApplyAttackUnionPlayer(this.crossNationUnionPlayer.playerId);
        return;
    }

    public void OnPlunder()
    {
        CrossNationIslandDetailPanel panel = PanelManager.GetInstance().GetPanel(Config.CrossNationIslandDetailPanel) as CrossNationIslandDetailPanel;
        // Unity's overloaded equality also treats a destroyed panel as null, so nothing is
        // requested or selected without a live detail panel.
        if ((UnityEngine.Object)panel != (UnityEngine.Object)null)
        {
            CrossNationUnionWarAction.GetInstance().ApplyCheckPlunderConsume(this.crossNationUnionPlayer.playerId);
            this.crossNationUnionWarController.selectUnionPlayer = this.crossNationUnionPlayer;
            panel.ShowPlunderDetail();
        }
        return;
    }

    public void OnShowDetail()
    {
        CrossNationIslandDetailPanel panel = PanelManager.GetInstance().GetPanel(Config.CrossNationIslandDetailPanel) as CrossNationIslandDetailPanel;
        if ((UnityEngine.Object)panel != (UnityEngine.Object)null)
        {
            this.crossNationUnionWarController.selectUnionPlayer = this.crossNationUnionPlayer;
            panel.ShowPlayerDetail(false);
            // An NPC gets no defender-detail request; the ship list is reset and the current panel
            // redrawn locally instead.
            if (!this.crossNationUnionPlayer.isNPC)
            {
                CrossNationUnionWarAction.GetInstance().ApplyCheckIslandDefenderDetail(this.crossNationUnionPlayer.playerId);
            }
            else
            {
                this.crossNationUnionWarController.ResetShipList();
                PanelManager.GetInstance().RefrushCurrentPanel();
            }
        }
        return;
    }

    public void Refresh()
    {
        if (this.crossNationUnionPlayer != null)
        {
            this.gameObject.SetActive(true);
            this.labName.text = this.crossNationUnionPlayer.PlayerName;
            this.labFightPower.text = this.crossNationUnionPlayer.fightPower.ToString();
            // hpPercent is in hundredths of a percent, so 10000 is full health and shows the duty
            // name instead of a percentage.
            if (this.crossNationUnionPlayer.hpPercent >= 10000)
            {
                this.labDuty.text = GuildPlayer.GetPosNameByPos(this.crossNationUnionPlayer.playerUnionDuty);
            }
            else
            {
                // Integer division drops the remainder, so 7550 shows "75%".
                this.labDuty.text = new StringBuilder().Append(this.crossNationUnionPlayer.hpPercent / 100).Append("%").ToString();
            }
            // A living player gets the fight button, with white text at full health and red text
            // when wounded.
            if (!this.crossNationUnionPlayer.isDead)
            {
                this.fightButton.SetActive(true);
                this.protectObj.SetActive(false);
                this.plunderButton.SetActive(false);
                if (this.crossNationUnionPlayer.hpPercent >= 10000)
                {
                    this.labDuty.color = Color.white;
                    this.labName.color = Color.white;
                    this.labFightPower.color = Color.white;
                }
                else
                {
                    this.labDuty.color = Color.red;
                    this.labName.color = Color.red;
                    this.labFightPower.color = Color.red;
                }
            }
            else
            {
                this.fightButton.SetActive(false);
                this.labName.color = Color.gray;
                this.labFightPower.color = Color.gray;
                this.labDuty.color = Color.gray;
                // Of the protection marker and the plunder button, a dead player shows exactly
                // one.
                if (!this.crossNationUnionPlayer.isProtecting)
                {
                    this.protectObj.SetActive(false);
                    this.plunderButton.SetActive(true);
                }
                else
                {
                    this.protectObj.SetActive(true);
                    this.plunderButton.SetActive(false);
                }
            }
        }
        else
        {
            this.gameObject.SetActive(false);
        }
        return;
    }

    /// <summary>
    /// The cast throws InvalidCastException if item is not a CrossNationUnionPlayer; null is
    /// accepted and hides the row.
    /// </summary>
    public void SetItemValue(object item)
    {
        this.crossNationUnionPlayer = ((CrossNationUnionPlayer)item);
        this.Refresh();
        return;
    }

    private AdvancedShellController advancedShellController
    {
        get
        {
            return ((AdvancedShellController)(object)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AdvancedShell));
        }
    }

    private CrossNationUnionWarController crossNationUnionWarController
    {
        get
        {
            // The "as" cast gives null if the handler is of another type.
            return (object)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossNationUnionWar) as CrossNationUnionWarController;
        }
    }
}
