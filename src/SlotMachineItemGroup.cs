/*
 * Runs a slot machine activity that spends uses on a diamond draw and animates the result. Refresh
 * shows the player's diamonds. When the controller's isLockJoy flag is set, Refresh clears it and
 * starts LuckJoy, which spins each SlotsWheelItem, slows the wheels, stops each one on a decimal
 * digit of the won amount and plays highlight effects. LuckJoy then arms a counter that Update
 * advances every frame until the label reaches the new total; Update then writes that total to the
 * player and unlocks the spin button. Start has to run before LuckJoy so that offsetYList holds
 * the stop height for each digit.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Slot machine item group.
/// </summary>
public class SlotMachineItemGroup : AbsActivityItemGroup
{
    public UILabel labCurDiamond;
    public UILabel labUseTime;
    public UILabel labCostDiamond;
    public UILabel labCostDiamond2;
    public UILabel labMaxReward;
    public Transform curDiamondTrans;
    public GameObject buttonUp;
    public GameObject buttonDown;
    public GameObject buttonMask;
    public TimeNum fadeTime;
    public GameObject effectParent;
    public GameObject helpTipObj;
    public GameObject yellowBorder;
    public GameObject buttons;
    public GameObject maxReward;
    public UILabel endTipLabel;
    public List<SlotsWheelItem> slotsWheelItemList;

    /// <summary>
    /// Stop heights indexed by digit 0 to 9, filled in Start from initHeight in steps of offset:
    /// -520, -410, -300 and so on, up to 470 for digit 9.
    /// </summary>
    List<int> offsetYList = new List<int>();
    private int offset = 110;
    private int initHeight = -520;
    /// <summary>
    /// Set by LuckJoy and cleared by Update once curDiamond reaches targetCount; while it is set,
    /// Update steps the label every frame.
    /// </summary>
    private bool isDiamondChanged = false;
    /// <summary>
    /// Per-frame step of the count, result / 99 + 1, so a non-negative result gives a step of at
    /// least 1.
    /// </summary>
    private int add;
    private int targetCount;
    private int curDiamond;
    /// <summary>
    /// Captured in Start so Update can restore the size after enlarging the label by 4 during the
    /// count.
    /// </summary>
    private int initFontSize;

    void Start()
    {
        // The spin button starts usable; its pressed state, the input mask and the highlight stay
        // hidden until a draw plays.
        buttonUp.SetActive(true);
        buttonDown.SetActive(false);
        buttonMask.SetActive(false);
        yellowBorder.SetActive(false);

        while (offsetYList.Count < 10)
        {
            if (offsetYList.Count == 0)
            {
                offsetYList.Add(initHeight);
            }
            else
            {
                int height = offsetYList[offsetYList.Count - 1];
                height += offset;
                offsetYList.Add(height);
            }
        }

        initFontSize = labCurDiamond.fontSize;
    }

    void Update()
    {
        // The fade timer is updated only while time remains, so at zero it keeps its last value.
        if (activityController.slotsFadeTime.currentTimeByDouble > 0)
        {
            fadeTime.SetTimeHour((float)activityController.slotsFadeTime.currentTimeByDouble);
        }

        if (isDiamondChanged)
        {
            // Example: a result of 250 gives add = 250 / 99 + 1 = 3, so the label climbs by 3 per
            // frame and passes the target after 84 frames, where the overshoot is clamped back to
            // targetCount.
            curDiamond += add;

            labCurDiamond.fontSize = initFontSize + 4;
            labCurDiamond.color = Color.green;

            if (curDiamond >= targetCount)
            {
                isDiamondChanged = false;
                curDiamond = targetCount;
                // The player's stored diamond count is set to the target only here, when the count
                // ends.
                GameManager.GetInstance().GetPlayer().Diamond = targetCount;
                labCurDiamond.fontSize = initFontSize;
                labCurDiamond.color = Color.white;
                buttonUp.SetActive(true);
                buttonDown.SetActive(false);
                buttonMask.SetActive(false);
                MusicManager.instance.Stop(AudioConfig.SlotMachineJieSuan);
            }

            labCurDiamond.text = curDiamond.ToString();
        }
    }

    public override void Init()
    {

    }

    public override void Refresh()
    {
        labCurDiamond.text = GameManager.GetInstance().GetPlayer().Diamond.ToString();

        // The help tip shows when slotsUseCount is 7 or more.
        if (activityController.slotsUseCount >= 7)
        {
            helpTipObj.SetActive(true);
        }
        else
        {
            helpTipObj.SetActive(false);
        }

        if (activityController.isLockJoy)
        {
            buttonMask.SetActive(true);
            buttonUp.SetActive(false);
            buttonDown.SetActive(true);
            // The flag is cleared before the coroutine starts, so a later Refresh during the spin
            // does not start a second LuckJoy; the buttons stay locked until Update finishes the
            // count.
            activityController.isLockJoy = false;
            StartCoroutine(LuckJoy());
        }
        else
        {
            RefreshInfo();
        }
    }

    public void RefreshInfo()
    {
        labCurDiamond.text = GameManager.GetInstance().GetPlayer().Diamond.ToString();

        // With zero uses, the buttons and reward range are swapped for the end tip, and the cost
        // and use labels are left as they are.
        if (activityController.slotsUseCount == 0)
        {
            NGUITools.SetActive(buttons, false);
            NGUITools.SetActive(endTipLabel.gameObject, true);
            NGUITools.SetActive(maxReward, false);
        }
        else
        {
            labCostDiamond.text = activityController.useSlotsCost.ToString();
            labCostDiamond2.text = activityController.useSlotsCost.ToString();
            labMaxReward.text = activityController.slotsMinRewardCount + " - " + activityController.slotsMaxRewardCount;
            labUseTime.text = activityController.slotsUseCount.ToString();
        }
    }

    // 开奖
    public void OnBingo()
    {
        // With no uses left, no draw request is sent and a tip appears instead.
        if (activityController.slotsUseCount == 0)
        {
            TipManager.GetInstance().ShowTip(30401);
        }
        else
        {
            activityController.ApplyBingo();
        }
    }

    public IEnumerator LuckJoy()
    {
        // Wheels start 0.2 seconds apart, each 2 faster than the one before: 36, 38, 40 and so on.
        float speed = 36f;
        MusicManager.instance.Play(AudioConfig.SlotMachineing);

        for (int i = 0; i < slotsWheelItemList.Count; i++)
        {
            slotsWheelItemList[i].WheelStartMoving(speed);
            speed += 2f;
            yield return new WaitForSeconds(0.2f);
        }

        yield return new WaitForSeconds(1f);

        float slowdownTime = 1f;
        // Each pass subtracts Time.deltaTime * 10 but waits 0.2 seconds, so the pass count depends
        // on frame time: at about 60 frames per second roughly 6 passes run, each cutting every
        // wheel's speed by 2.
        while (slowdownTime > 0f)
        {
            slowdownTime = slowdownTime - (Time.deltaTime * 10);
            for (int i = 0; i < slotsWheelItemList.Count; i++)
            {
                speed = slotsWheelItemList[i].GetMoveSpeed() - 2f;
                slotsWheelItemList[i].SetMoveSpeed(speed);
            }

            yield return new WaitForSeconds(0.2f);
        }

        int result = activityController.slotsBingoRewardCount;

        // Wheel i shows decimal digit i counted from the ones place, so 12345 stops the wheels on
        // 5, 4, 3, 2 and 1.
        for (int i = 0; i < slotsWheelItemList.Count; i++)
        {
            int singleNum = 0;
            switch (i)
            {
                case 0:
                    singleNum = result % 10;
                    break;
                case 1:
                    singleNum = result % 100 / 10;
                    break;
                case 2:
                    singleNum = result % 1000 / 100;
                    break;
                case 3:
                    singleNum = result % 10000 / 1000;
                    break;
                case 4:
                    singleNum = result / 10000;
                    break;
            }
            // Wheel 4 takes everything above the thousands, so a result such as 123456 gives 12,
            // which is clamped to digit 0 here; wheels past index 4 keep 0.
            singleNum = singleNum > 9 ? 0 : singleNum;

            slotsWheelItemList[i].ShowResult(offsetYList[singleNum]);

            MusicManager.instance.Play(AudioConfig.SlotMachineStop);

            // One second separates the stops, with no wait after the last wheel.
            if (i != slotsWheelItemList.Count - 1)
            {
                yield return new WaitForSeconds(1f);
            }
        }

        MusicManager.instance.Stop(AudioConfig.SlotMachineing);
        MusicManager.instance.Play(AudioConfig.SlotMachineEnd);

        // Three effect bursts run one after another with 0.2 second gaps, and each burst lasts 0.9
        // seconds.
        yield return StartCoroutine(PlayEffect());

        yield return new WaitForSeconds(0.2f);

        yield return StartCoroutine(PlayEffect());

        yield return new WaitForSeconds(0.2f);

        yield return StartCoroutine(PlayEffect());

        // The count starts from the player's current diamond value, which does not yet include the
        // win until Update writes targetCount.
        targetCount = GameManager.GetInstance().GetPlayer().Diamond + result;
        curDiamond = GameManager.GetInstance().GetPlayer().Diamond;
        add = (result / 99) + 1;
        isDiamondChanged = true;
        MusicManager.instance.Play(AudioConfig.SlotMachineJieSuan);
        // RefreshInfo sets labCurDiamond to the stored count while the count is still running;
        // Update overwrites it on its next frame.
        RefreshInfo();
    }

    public IEnumerator PlayEffect()
    {
        // Plays three effects under effectParent at x offsets 0, 250 and 100, 0.3 seconds apart,
        // with the yellow border shown for the whole 0.9 seconds.
        yellowBorder.SetActive(true);
        EffectController.instance.Play("ZhuangBeiHeCheng", Quaternion.identity, Vector3.zero, effectParent);
        yield return new WaitForSeconds(0.3f);
        EffectController.instance.Play("ZhuangBeiHeCheng", Quaternion.identity, new Vector3(250, 0, 0), effectParent);
        yield return new WaitForSeconds(0.3f);
        EffectController.instance.Play("ZhuangBeiHeCheng", Quaternion.identity, new Vector3(100, 0, 0), effectParent);
        yield return new WaitForSeconds(0.3f);
        yellowBorder.SetActive(false);
    }

    private void PlayEffect(Vector3 pos)
    {
        EffectController.instance.Play("ZhuangBeiHeCheng", Quaternion.identity, pos, effectParent);
    }

    private void HideBorder()
    {
        yellowBorder.SetActive(false);
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.SLOT_MACHINE;
    }
}
