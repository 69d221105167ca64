/*
 * Runs the purchase lottery: grade buttons pick a spend tier, and a ring of reward slots, whose
 * positions wrap at 12, spins to the won slot. Init spawns one slot per posList entry and selects
 * the first grade. Refresh redraws grades, slots and claim state from the controller's
 * purchaseLotteryManager. OnGetReward starts PlayGetReward, which moves the highlight around the
 * ring, plays the won slot's animation and hands the reward to ActivityController. The manager's
 * curGradeMoney is the shared selection that grade items set and this group reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PurchaseLotteryActivityItemGroup : AbsActivityItemGroup
{
    public UIGrid gradeItemGrid;

    public List<GameObject> posList;

    public GameObject canObj;

    public GameObject noObj;
    public UILabel infoLabel;

    /// <summary>
    /// Slot currently highlighted; PlayGetReward advances it and wraps it at 12.
    /// </summary>
    private byte curPos = 0;

    public GameObject chongzhiBtn;

    public GameObject fgObj;


    /// <summary>
    /// Loaded once in Init and cloned under each posList entry.
    /// </summary>
    private GameObject purchaseLotteryDataItemPrb;

    private UIItemListPool gradePool = new UIItemListPool();
    private List<PurchaseLotteryDataItem> itemList = new List<PurchaseLotteryDataItem>();

    public override void Init()
    {
        gradePool.Init(Config.PurchaseLotteryGradeItem, 3, gradeItemGrid.gameObject);

     purchaseLotteryDataItemPrb = ResManager.LoadExist(Config.ComponentItemPath + 
            Config.PurchaseLotteryDataItem) as GameObject;
        
        for (int i = 0; i < posList.Count; ++i)
        {
            // Clone names get a four-digit suffix, e.g. index 3 gives the prefab name + "0003".
            GameObject obj = NGUITools.AddChild(posList[i], purchaseLotteryDataItemPrb);
            obj.name = purchaseLotteryDataItemPrb.name + i.ToString("D4");
            itemList.Add(obj.GetComponent<PurchaseLotteryDataItem>());
            // SetItem runs before SetPos, so the background chosen at this point uses pos 0;
            // Refresh later calls SetItem again with the real pos.
            itemList[i].SetItem(null);
            itemList[i].SetPos((byte)i);
            // Each item is selected against its own index here, which turns every highlight on;
            // SetPos below leaves only slot 0 lit.
            itemList[i].Select((byte)i);
        }

        // Defaults the selection to the first grade's money when any grades exist.
        if (limitActivityController.purchaseLotteryManager.gradeList.Count > 0)
        {
            limitActivityController.purchaseLotteryManager.curGradeMoney = limitActivityController.purchaseLotteryManager.gradeList[0].money;
        }


        curPos = 0;

        SetPos(curPos);
        // The spin overlay stays hidden until a draw plays.
        fgObj.SetActive(false);
    }


    public override void Refresh()
    {
        // A zero selection means no grade has been chosen yet, so the first grade is taken when
        // one exists.
        if(limitActivityController.purchaseLotteryManager.curGradeMoney == 0 && limitActivityController.purchaseLotteryManager.gradeList.Count > 0)
        {
            limitActivityController.purchaseLotteryManager.curGradeMoney = limitActivityController.purchaseLotteryManager.gradeList[0].money;
        }
        

        List<PurchaseLotteryGrade> gradeList = limitActivityController.purchaseLotteryManager.gradeList;

        gradePool.Refresh(gradeList, "SetItem", string.Empty);
        gradeItemGrid.Reposition();

        PurchaseLotteryGrade grade = limitActivityController.purchaseLotteryManager.GetCurGrade();
        if (grade != null)
        {
           

            // Slot i shows data i; data beyond the number of slots is ignored, and slots beyond
            // the data keep their previous content.
            for (int i = 0; i < grade.purchaseLotteryDataList.Count; ++i)
            {
                if (i < itemList.Count)
                {
                    itemList[i].SetItem(grade.purchaseLotteryDataList[i]);
                }
                else
                {
                    break;
                }
            }
            grid.Reposition();


            // canObj or noObj shows depending on whether the grade has draws left.
            if (grade.lastCount > 0)
            {
                canObj.SetActive(true);
                noObj.SetActive(false);
            }
            else
            {
                canObj.SetActive(false);
                noObj.SetActive(true);
            }

            // Config text 2639 gets the grade's money for {A} and lastGetCount for {B}.
            string strtemp = Config.ConfigString[2639].Replace("{A}", grade.money.ToString());
            infoLabel.text = strtemp.Replace("{B}", grade.lastGetCount.ToString());

            // The button's collider is enabled only while lastGetCount is above zero; when there
            // is no grade it is left enabled.
            if (grade.lastGetCount > 0)
            {
                chongzhiBtn.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                chongzhiBtn.GetComponent<BoxCollider>().enabled = false;
            }
        }
        else
        {
            canObj.SetActive(false);
            noObj.SetActive(true);
            chongzhiBtn.GetComponent<BoxCollider>().enabled = true;
        }

        // Toggling the object off and on runs its components' OnDisable and OnEnable after the
        // collider state above is set.
        chongzhiBtn.SetActive(false);
        chongzhiBtn.SetActive(true);
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.PURCHASE_LOTTERY;
    }


    /// <summary>
    /// Starts the spin on this component; money selects the grade to show and pos is the won slot.
    /// </summary>
    public void OnGetReward(int money , byte pos)
    {
        StartCoroutine(PlayGetReward(money, pos));
    }

    public IEnumerator PlayGetReward(int money , byte pos)
    {
        fgObj.SetActive(true);
        // grade is read before curGradeMoney changes, so the reward looked up after the spin comes
        // from the grade that was current when the call began.
        PurchaseLotteryGrade grade = limitActivityController.purchaseLotteryManager.GetCurGrade();
        limitActivityController.purchaseLotteryManager.curGradeMoney = money;
        Refresh();

        // Steps needed to reach pos, plus three full laps of 12: from 3 to 7 is 4 + 36 = 40 steps;
        // from 5 to 2 is 2 + 12 - 5 + 36 = 45; pos equal to curPos gives 12 + 36 = 48.
        int count = 0;
        if (pos > curPos)
        {
            count = pos - curPos;
        }
        else
        {
            count = pos + 12 - curPos;
        }

        count += 36;

        // Delay curve: the first six steps speed up from 0.16 to 0.06 seconds, middle steps run at
        // 0.05, and the last 14 steps slow by 0.02 each, ending near 0.33.
        float cTime = 0.18f;

        for (int i = 0; i < count; ++i)
        {
            curPos++;
            if (curPos >= 12)
            {
                curPos = 0;
            }
           

            if ( i < 6 )
            {
                cTime -= 0.02f;
            }
            else if(count - i < 15)
            {
                cTime += 0.02f;
            }
            else
            {
                cTime = 0.05f;
            }

            // The highlight moves to the new slot and every other slot shows its overlay.
            SetPos(curPos);
            Trun(curPos);
            MusicManager.instance.Play(AudioConfig.TurnNext);
            yield return new WaitForSeconds(cTime);
        }

        // After count steps curPos equals pos, because the 36 extra steps are three full laps.
        PurchaseLotteryDataItem dataItem = GetItemByPos(pos);

        if (dataItem != null)
        {
            dataItem.PlayAnimation();
        }

        if (grade != null)
        {
            MusicManager.instance.Play(AudioConfig.DimAdd);
            // The grade must have an entry at pos, since GetPurchaseLotteryData returns null
            // otherwise.
            PurchaseLotteryData data = grade.GetPurchaseLotteryData(pos);
            activityController.AddTurnReward(data.rewardData);
        }
        
        // Final redraw after the reward is queued, then the spin overlay is hidden.
        Refresh();
        fgObj.SetActive(false);
    }

    /// <summary>
    /// Each slot compares pos with its own position and lights its highlight only on a match.
    /// </summary>
    public void SetPos(byte pos)
    {
        for(int i = 0; i < itemList.Count; ++i)
        {
            itemList[i].Select(pos);
        }
    }


    /// <summary>
    /// Every slot other than pos shows its overlay; the slot at pos hides it.
    /// </summary>
    public void Trun(byte pos)
    {
        for (int i = 0; i < itemList.Count; ++i)
        {
            itemList[i].Trun(pos);
        }

    }

   

    /// <summary>
    /// Linear search by the pos each slot was given in Init; null when none matches.
    /// </summary>
    public PurchaseLotteryDataItem GetItemByPos(byte pos)
    {
        for (int i = 0; i < itemList.Count; ++i)
        {
            if(itemList[i].GetPos() == pos)
            {
                return itemList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Sends a claim only when a grade is selected and it still has draws left.
    /// </summary>
    public void GetReward()
    {
        if(limitActivityController.purchaseLotteryManager.curGradeMoney != 0)
        {
            PurchaseLotteryGrade grade = limitActivityController.purchaseLotteryManager.GetCurGrade();
            if (grade != null && grade.lastCount > 0)
            {
                LimitActivityAction.GetInstance().PurchaseLotteryGetReward(limitActivityController.purchaseLotteryManager.curGradeMoney);
            }
        }
       
    }

    public void ToChongZhi()
    {
        PanelManager.GetInstance().ShowPanel(Config.ChongZhiPanel, false, false);
    }



    LimitActivityController limitActivityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LIMIT_ACTIVITY) as LimitActivityController;
        }
    }

    /// <summary>
    /// Receives won rewards through AddTurnReward at the end of the spin.
    /// </summary>
    ActivityController activityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        }
    }
}
