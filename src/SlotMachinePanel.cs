/*
 * Wraps a SlotMachineItemGroup, passing Init and Refresh on to it and hiding the player title
 * before the base panel is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlotMachinePanel : BasePanel
{
    public SlotMachineItemGroup slotMachineItemGroup;

    public override IEnumerator Init()
    {
        slotMachineItemGroup.Init();

        return base.Init();
    }

    public override IEnumerator Show()
    {
        PlayerTitle.GetInstance().HidePlayerTitle();

        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();

        slotMachineItemGroup.Refresh();
    }
}
