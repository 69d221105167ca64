/*
 * Runs one guide as a chain of steps taken from the GuidePool queue for the subclass's GuideType.
 * DoGuide starts at the first step and clears GuideController.CanGuide so that no other guide
 * begins. DoStep records the step on the controller, shows it on GuidePanel (creating the panel if
 * it is missing) and waits for the subclass's Judge coroutine. DoNextStep advances CurIndex, then
 * either starts the next step or finishes the guide and sets CanGuide back to true.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 一个引导: walks the steps of its queue (Data/GuideQueue, id = its GuideType), showing each step on the GuidePanel
/// </summary>
public abstract class AbsGuide
{
    /// <summary>当前步骤在队列中的序号</summary>
    public int CurIndex;

    public AbsGuide()
    {
    }

    protected GuideController guideController
    {
        get { return (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE); }
    }

    public GuideQueueInfo QueueInfo
    {
        get { return GuidePool.GetQueueInfo((int)GetGuideType()); }
    }

    public abstract GuideType GetGuideType();

    /// <summary>每步显示后的处理</summary>
    public abstract IEnumerator Judge(int step);

    /// <summary>从队列第一步开始</summary>
    public virtual void DoGuide(GuideType type)
    {
        // A mismatched type or an empty queue returns here, and CanGuide is left as it was.
        if (type != GetGuideType() || QueueInfo == null || QueueInfo.steps.Count == 0)
            return;
        CurIndex = 0;
        guideController.CanGuide = false;
        GameManager.GetInstance().StartCoroutine(DoStep(QueueInfo.steps[0]));
    }

    public IEnumerator DoStep(int step)
    {
        GuideController controller = guideController;
        controller.CurGuide = this;
        controller.guidestep = step;
        controller.NeedWaitingMsg = false;
        GuidePool.GuideItemInfo info = GuidePool.GetGuideInfo(step);
        if (info != null)
        {
            if (GuidePanel.GetInstance() == null)
            {
                GameObject res = ResManager.LoadExist(Config.PanelPath + Config.GuidePanel) as GameObject;
                NGUITools.AddChild(PanelManager.GetInstance().gameObject, res);
            }
            GuidePanel.GetInstance().gameObject.SetActive(true);
            GuidePanel.GetInstance().Show(info, info.type, info.panelName, info.buttonName);
        }
        // Reaching EndStepServer reports the guide as finished to the server, while later client
        // steps can still run.
        if (QueueInfo != null && step == QueueInfo.EndStepServer)
        {
            controller.FinishGuideOnServer(GetGuideType());
        }
        yield return GameManager.GetInstance().StartCoroutine(Judge(step));
    }

    /// <summary>进入下一步, 队列走完则结束引导</summary>
    public void DoNextStep()
    {
        CurIndex++;
        GuideQueueInfo queue = QueueInfo;
        // The guide ends when the queue runs out or the step just shown was EndStepClient. With
        // steps 10, 11, 12 and EndStepClient 11, the call after step 11 finishes the guide instead
        // of showing 12.
        if (queue != null && CurIndex < queue.steps.Count && guideController.guidestep != queue.EndStepClient)
        {
            GameManager.GetInstance().StartCoroutine(DoStep(queue.steps[CurIndex]));
        }
        else
        {
            guideController.FinishGuide(GetGuideType());
            guideController.CanGuide = true;
        }
    }
}
