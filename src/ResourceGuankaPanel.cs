/*
 * Shows one resource level at a time from the ResourceGuankaController's InfoList for its current
 * type, and OnNext and OnLast step through that list. selectIndex is the only state this panel
 * keeps. SelectInfo clamps it into the list on every read, and Refresh, OnFight and OnSweep all go
 * through SelectInfo. Fighting and sweeping both store the chosen info as the controller's CurInfo
 * before sending the matching ResourceGuankaAction request.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 资源关卡界面 (Config.ResourceGuankaPanel)：当前类型的关卡（按品质）、所需等级、体力和剩余次数，挑战或扫荡所选关卡
/// </summary>
public class ResourceGuankaPanel : BasePanel
{
    public UILabel labTitle;
    public UILabel labName;
    public UILabel labNeedLv;
    public UILabel labEnergy;
    public UILabel labTimes;
    /// <summary>
    /// This is an index into InfoList. OnNext may push it past the end until SelectInfo clamps it
    /// and stores the clamped value back.
    /// </summary>
    private int selectIndex;

    private ResourceGuankaController resourceGuankaController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ResourceGuanka) as ResourceGuankaController; }
    }

    private ResourceGuankaInfo SelectInfo
    {
        get
        {
            List<ResourceGuankaInfo> list = resourceGuankaController.InfoList;
            // An empty list gives null, and every caller checks for null before using the result.
            if (list.Count == 0)
            {
                return null;
            }
            // Clamping writes back: with 3 levels and selectIndex 5, it becomes 2, so pressing
            // OnNext at the last level stays there.
            selectIndex = Mathf.Clamp(selectIndex, 0, list.Count - 1);
            return list[selectIndex];
        }
    }

    public override void Refresh()
    {
        labTitle.text = resourceGuankaController.GetGuankaName(resourceGuankaController.CurType);
        ResourceGuankaInfo info = SelectInfo;
        if (info == null)
        {
            // With no levels, every detail label is blanked, but the title still shows the type's
            // name.
            labName.text = labNeedLv.text = labEnergy.text = labTimes.text = string.Empty;
            return;
        }
        labName.text = info.name;
        labNeedLv.text = info.needLv.ToString();
        labEnergy.text = info.needEnergy.ToString();
        labTimes.text = info.times.ToString();
    }

    public void OnNext()
    {
        selectIndex++;
        Refresh();
    }

    public void OnLast()
    {
        // The index is floored at 0, so pressing OnLast at the first level stays there.
        selectIndex = Mathf.Max(0, selectIndex - 1);
        Refresh();
    }

    /// <summary>
    /// 挑战所选关卡：等级不足时提示
    /// </summary>
    public void OnFight()
    {
        ResourceGuankaInfo info = SelectInfo;
        if (info == null)
        {
            return;
        }
        // A player level below needLv shows tip 778 with {a} replaced by needLv. For example,
        // needLv 30 at level 25 blocks the fight and sends nothing.
        if (GameManager.GetInstance().GetPlayer().level < info.needLv)
        {
            TipManager.GetInstance().ShowFloatTip(Config.ConfigString[778].Replace("{a}", info.needLv.ToString()));
            return;
        }
        // CurInfo already holds this level when ApplyStartBattle sends the request.
        resourceGuankaController.CurInfo = info;
        ResourceGuankaAction.GetInstance().ApplyStartBattle(info.type, info.id);
    }

    /// <summary>
    /// 扫荡所选关卡的剩余次数：VIP5且通关过才可扫荡
    /// </summary>
    public void OnSweep()
    {
        ResourceGuankaInfo info = SelectInfo;
        if (info == null)
        {
            return;
        }
        // CanSweep decides; a refusal shows tip 50011 and sends no sweep request.
        if (!resourceGuankaController.CanSweep(info))
        {
            TipManager.GetInstance().ShowTip(50011);
            return;
        }
        resourceGuankaController.CurInfo = info;
        ResourceGuankaAction.GetInstance().ApplySweep(info.type, info.id);
    }
}
