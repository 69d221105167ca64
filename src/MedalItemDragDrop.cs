/*
 * Handles drag-and-drop of medals between the medal grid and the wearing slots, and turns each
 * drop into a wear, swap, replace or take-off edit on MedalController's wearing list. The source
 * is the MedalDragItem on orgGameObject and the target is the MedalDragItem on the release
 * surface. Two things pick the case: whether each end is a WearingMedalItem or a MedalItem, and
 * whether each medal is already worn. Each branch that edits the list passes
 * GetWearingMedalsList() to ApplySaveWearingMedal, and base.OnDragDropRelease runs last on every
 * path.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 勋章拖拽动作类，负责勋章的穿戴，替换等操作
/// </summary>
public class MedalItemDragDrop : CommonDragDropItem
{
    /// <summary>
    /// 拖拽开始时启用拖拽滑动组件
    /// </summary>
    protected override void OnDragDropStart()
    {
        // The base start logic runs first. Then the scroll-view drag component on this object, if
        // there is one, is enabled for the drag.
        base.OnDragDropStart();

        UIDragScrollView dragScrollView = GetComponent<UIDragScrollView>();
        if (dragScrollView)
        {
            dragScrollView.enabled = true;
        }
    }

    /// <summary>
    /// 拖拽结束并松手时，进行对勋章进行穿戴，替换，脱下等操作
    /// </summary>
    protected override void OnDragDropRelease(GameObject surface)
    {
        Debug.Log("surface: " + surface);

        // A null surface means the drop hit nothing, so only the base release runs.
        if (surface != null)
        {
            MedalDragItem from = orgGameObject.GetComponent<MedalDragItem>();
            MedalDragItem to = surface.GetComponent<MedalDragItem>();

            // A source with no medal is ignored.
            if (from != null && from.GetMedal() != null)
            {
                // With a target MedalDragItem the drop is a wear, swap or take-off. Without one
                // (the else branch below), a medal dragged out of a wearing slot is taken off.
                if (to != null)
                {
                    Medals fromMedal = from.GetMedal();
                    Medals toMedal = to.GetMedal();

                    //对相同的勋章不进行处理
                    if (fromMedal != null && fromMedal.IsUnlockMedal && fromMedal != toMedal)
                    {
                        // The source medal must be unlocked and must be a different object from
                        // the target medal (a reference comparison). list is the wearing slot
                        // list, and its entries' ids are edited directly.
                        List<MedalLimitData> list = medalController.GetWearingMedalsList();

                        if (toMedal != null)
                        {
                            int fromIndex = 0;
                            int toIndex = 0;

                            //处理将勋章对穿在面板上已经穿戴的勋章
                            if (fromMedal.IsWearingMedal && toMedal.IsWearingMedal)
                            {
                                // Finds both slots; the else-if means one entry sets at most one
                                // index. Example: slot 0 holds 101 and slot 2 holds 205. Dragging
                                // 101 onto 205 gives fromIndex 0 and toIndex 2, and the swap below
                                // leaves slot 0 = 205 and slot 2 = 101.
                                for (int i = 0; i < list.Count; i++)
                                {
                                    if (list[i].wearingMedalId == fromMedal.id)
                                    {
                                        fromIndex = i;
                                    }
                                    else if (list[i].wearingMedalId == toMedal.id)
                                    {
                                        toIndex = i;
                                    }
                                }

                                //将勋章拖回原面板则脱下该勋章
                                if (fromMedal.id == toMedal.id)
                                {
                                    list[fromIndex].wearingMedalId = 0;
                                }

                                //将勋章拖至WearingMedalGrid，再到MedalGrid则做脱下操作
                                else if (from.GetComponent<WearingMedalItem>() != null && to.GetComponent<MedalItem>() != null)
                                {
                                    // Dragging from a wearing slot onto a grid item empties the
                                    // source slot instead of swapping.
                                    list[fromIndex].wearingMedalId = 0;
                                }
                                else
                                {
                                    list[fromIndex].wearingMedalId = toMedal.id;
                                    list[toIndex].wearingMedalId = fromMedal.id;
                                }

                                //保存穿戴勋章数据
                                medalController.ApplySaveWearingMedal(medalController.GetWearingMedalsList());
                            }

                            //处理将穿在面板上的勋章对穿没穿在面板上的勋章
                            else if (fromMedal.IsWearingMedal && !toMedal.IsWearingMedal)
                            {
                                // Only the source slot is needed, because the target medal is not
                                // worn.
                                for (int i = 0; i < list.Count; i++)
                                {
                                    if (list[i].wearingMedalId == fromMedal.id)
                                    {
                                        fromIndex = i;
                                        break;
                                    }
                                }

                                // Only a wearing-slot-to-grid drop empties the source slot; any
                                // other pairing saves the list unchanged.
                                if (from.GetComponent<WearingMedalItem>() != null && to.GetComponent<MedalItem>() != null)
                                {
                                    list[fromIndex].wearingMedalId = 0;
                                }

                                medalController.ApplySaveWearingMedal(medalController.GetWearingMedalsList());
                            }

                            //处理将没穿在面板上的勋章对穿在面板上的勋章
                            else if (!fromMedal.IsWearingMedal && toMedal.IsWearingMedal)
                            {
                                for (int i = 0; i < list.Count; i++)
                                {
                                    if (list[i].wearingMedalId == toMedal.id)
                                    {
                                        toIndex = i;
                                        break;
                                    }
                                }

                                // Only a grid-to-wearing-slot drop writes the source medal into
                                // the target's slot, replacing the medal that was there.
                                if (from.GetComponent<MedalItem>() != null && to.GetComponent<WearingMedalItem>() != null)
                                {
                                    list[toIndex].wearingMedalId = fromMedal.id;
                                }

                                //保存穿戴勋章数据
                                medalController.ApplySaveWearingMedal(medalController.GetWearingMedalsList());
                            }
                        }

                        //处理勋章对穿在面板上的空白图标
                        else
                        {
                            // The target has no medal, so it is handled as an empty wearing slot.
                            // A target that is not a WearingMedalItem, or has no slot data, is
                            // ignored.
                            WearingMedalItem wearingItem = to.GetComponent<WearingMedalItem>();

                            if (wearingItem != null && wearingItem.GetItemValue() != null)
                            {
                                bool isContainMedal = false;
                                // Scans every slot without stopping early, so a medal already worn
                                // anywhere is not put on a second time.
                                for (int i = 0; i < medalController.GetWearingMedalsList().Count; i++)
                                {
                                    if (medalController.GetWearingMedalsList()[i].wearingMedalId == fromMedal.id)
                                    {
                                        isContainMedal = true;
                                    }
                                }

                                if (!isContainMedal)
                                {
                                    // mlData is the slot entry that MedalPanel.Refresh passed to
                                    // this item, so setting its id edits that wearing-list entry
                                    // before the save. A locked slot (openSign not 1) is left
                                    // unchanged.
                                    MedalLimitData mlData = (MedalLimitData)wearingItem.GetItemValue();
                                    //空白穿戴位开启时，可以穿戴
                                    if (mlData.IsOpen)
                                    {
                                        mlData.wearingMedalId = fromMedal.id;

                                        //保存穿戴勋章数据
                                        medalController.ApplySaveWearingMedal(medalController.GetWearingMedalsList());
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    //处理勋章穿在面板上，拖至MedalGrid的处理
                    Medals fromMedal = from.GetMedal();
                    WearingMedalItem wearingItem = from.GetComponent<WearingMedalItem>();

                    // The surface has no MedalDragItem. Only a worn medal dragged from a wearing
                    // slot is handled, by zeroing its slot.
                    if (fromMedal != null && fromMedal.IsWearingMedal && wearingItem != null)
                    {
                        int index = 0;

                        List<MedalLimitData> list = medalController.GetWearingMedalsList();
                        for (int i = 0; i < list.Count; i++)
                        {
                            if (list[i].wearingMedalId == fromMedal.id)
                            {
                                index = i;
                            }
                        }
                        list[index].wearingMedalId = 0;

                        //保存穿戴勋章数据
                        medalController.ApplySaveWearingMedal(medalController.GetWearingMedalsList());
                    }
                }
            }
        }

        // Runs on every path, after any wearing-list change and save.
        base.OnDragDropRelease(surface);
    }

    /// <summary>
    /// Fetched from the player's handlers on each access rather than cached.
    /// </summary>
    private MedalController medalController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Medal) as MedalController; }
    }
}
