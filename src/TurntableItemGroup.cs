/*
 * Runs the turntable activity. Refresh fills the ring slots from the activity controller. OnStart
 * and StartForTen go through a free spin or CurrencyController.UseCurrency before sending a spin
 * request. While CanStart is set, Update steps a highlight around Turn_list: it speeds up in the
 * first loop, slows from step 10 of the last loop, and stops once at least Loop_Max loops are done
 * and the highlight sits on the Turn_Pos slot. WaitForT then credits that reward, clears the masks
 * and, for the last slot, opens the super-reward window. The ten-spin path skips the ring and
 * reveals Ten_list entries through TenWait.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TurntableItemGroup : AbsActivityItemGroup
{
    public UILabel NowNum;
    public UILabel CostNum;
    public UILabel SuperNum;
    public UILabel TimeLabel;
    public GameObject Select;
    public UILabel Name_label;
    /// <summary>
    /// Slots are listed in stepping order; Update wraps NowPos back to 0 when it reaches the count.
    /// </summary>
    public List<TurnItem> Turn_list;
    public List<TurnTenItem> Ten_list;
    public int Loop_Now = 0;//当前循环圈数
    /// <summary>
    /// NowSpeed is the delay in seconds between steps, so a smaller value means faster motion.
    /// </summary>
    public float NowSpeed = 0f;//当前转圈速度
    public GameObject maskObj;//锁屏
    public GameObject Btn_Start;
    public GameObject Btn_StartTen;
    public GameObject turnTableObj;
    public GameObject closeTipObj;
    public GameObject TenObj;
    public GameObject SuperRewardWin;
    public List<Animation> SuperAniList;
    public GameObject btn_share;

    /// <summary>
    /// Set by Init to this component; TurnItem reaches the group through GetInstance.
    /// </summary>
    private static TurntableItemGroup instance;
    private float time;//计时工具
    private int NowPos;//当前图标下标    
    public bool CanStart = false;
    public bool SpeedUp = false;
    public bool SpeedDown = false;
    public int StepCount = 0;
    private int times = 0;

    private int Loop_Max = 4;//总共Loop_Max圈结束
    /// <summary>
    /// MaxSpeed and MinSpeed are step delays, 0.05 s at the fastest and 1.0 s at the slowest, so
    /// speeding up lowers NowSpeed toward MaxSpeed.
    /// </summary>
    private float MaxSpeed = 0.05f;//最大转动速度
    private float MinSpeed = 1.0f;//最小转动速度
    private float DecreasingSpeed = 0.05f;//速度递减
    private int waitTime = 2;//两次抽奖间的等待时间
    public static TurntableItemGroup GetInstance()
    {
        if (TurntableItemGroup.instance == null)
        {
            TurntableItemGroup.instance = new TurntableItemGroup();
        }
        return TurntableItemGroup.instance;
    }
    void OnEnable()
    {
		// Each time the group is enabled it sends ApplyTurn and unmasks every slot, removing the
		// dimming left by the last spin.
		ActivityAction.GetInstance().ApplyTurn();
        for (int i = 0; i < Turn_list.Count; i++)
        {
            Turn_list[i].Mask.SetActive(false);
        }
    }

    void Update()
    {
        if(CanStart)
        {
            // The screen-lock object stays on for the whole spin until the stop branch below turns
            // it off.
            maskObj.SetActive(true);
            // Slowing starts at step 10 of the last loop; with Loop_Max at 4, that means step 10
            // of loop index 3.
            if(Loop_Now == Loop_Max - 1 && StepCount == 10)
            {
                SpeedDown = true;
            }
            // While Loop_Now is 0 this flag is set again on every frame, so NowSpeed is held at
            // MaxSpeed for the rest of the first loop.
            if(Loop_Now == 0)
            {
                SpeedUp = true;
            }
            // time holds the moment of the next step; at most one step happens per frame, once the
            // NowSpeed interval has passed.
            if(time<Time.time)
            {
                time = Time.time + NowSpeed;
                if(SpeedUp)
                {
                    if(NowSpeed>MaxSpeed)
                    {
                        // Each step subtracts 0.1 s until the delay is no longer above MaxSpeed,
                        // and the next step clamps it to 0.05 s. A first spin starting from
                        // NowSpeed 0 clamps at once.
                        NowSpeed -= DecreasingSpeed * 2;
                    }
                    else
                    {
                        NowSpeed = MaxSpeed;
                        SpeedUp = false;
                    }
                }
                if(SpeedDown)
                {
                    if(NowSpeed<MinSpeed)
                    {
                        // Each step adds 0.025 s, so climbing from 0.05 s to the 1.0 s cap takes
                        // about 38 steps.
                        NowSpeed += DecreasingSpeed / 2;
                    }
                    else
                    {
                        NowSpeed = MinSpeed;
                        SpeedDown = false;
                    }
                }
                // The wrap happens before indexing, so NowPos can reach Count after the increment
                // below but is never used at that value.
                if(NowPos==Turn_list.Count)
                {
                    NowPos = 0;
                }
                // The highlight moves by copying the slot's world position; the stop test below
                // compares positions in the same way.
                Select.transform.position = Turn_list[NowPos].transform.position;
                MusicManager.instance.Play(AudioConfig.TurnNext, null); 
                for (int i = 0; i < Turn_list.Count; i++)
                {
                    // Every slot except the current one is masked.
                    if (Turn_list[i].gameObject == Turn_list[NowPos].gameObject)
                    {
                        Turn_list[i].Mask.SetActive(false);
                    }
                    else 
                    { 
                        Turn_list[i].Mask.SetActive(true);
                    }
                }
                NowPos++;
                // The first loop takes Count steps. On step Count + 1, StepCount resets and
                // Loop_Now becomes 1; after that, each loop counts StepCount from 1 to Count.
                if(StepCount == Turn_list.Count)
                {
                    StepCount = 0;
                    Loop_Now++;
                }
                StepCount++;
            }
            // The stop needs both at least Loop_Max loops and the highlight on the Turn_Pos slot.
            // The last loop therefore keeps stepping past Loop_Max until that slot's position
            // matches under Vector3 ==.
            if(Loop_Now >= Loop_Max && Select.transform.position == Turn_list[activityController.Turn_Pos].transform.position)
            {
				CanStart = false;
				maskObj.SetActive(false);
				
				// Only the single-spin button's collider is re-enabled here; WaitFor re-enables
				// the ten-spin button when it ends.
				Btn_Start.GetComponent<BoxCollider>().enabled = true;
				
                // Crediting the reward is left to WaitForT, which pauses first.
                StartCoroutine(WaitForT());
            }
        }
    }

    public override ActivityType GetActivityType()
    {
        return ActivityType.FRUIT_MACHINE;
    }

    public IEnumerator SuperAni()
    {
        int i = 0;
        // Starts each super-reward animation 0.2 s after the previous one; five entries start
        // across 0.8 s.
        while (i < SuperAniList.Count)
        {
            SuperAniList[i].Play();
            yield return new WaitForSeconds(0.2f);
            i++;
        }
    }

    public override void Init()
    {
        // Registers this component as the shared instance and starts with the ring hidden behind
        // the closed tip until Refresh decides what to show.
        instance = this;
        turnTableObj.SetActive(false);
        closeTipObj.SetActive(true);
    }

    private Player player
    {
        get
        {
            return GameManager.GetInstance().GetPlayer();
        }
    }

    public override void Refresh()
    {
        // A closed turntable keeps the closed tip and returns before any label or slot is touched.
        if (activityController.isTurnTableClosed)
        {
            turnTableObj.SetActive(false);
            closeTipObj.SetActive(true);
            return;
        }
        closeTipObj.SetActive(false);
        turnTableObj.SetActive(true);
        NowNum.text = player.Diamond.ToString();
        // The cost label shows the free-spin count while free spins remain; otherwise it shows the
        // fixed 100-diamond price that OnStart passes to UseCurrency.
        if (activityController.Turn_FreeCount > 0)
        {
            CostNum.text = "[b]" + Config.ConfigString[110] + "x" + activityController.Turn_FreeCount;
        }
        else
        {
            CostNum.text = "[b]" + 100.ToString();
        }
        SuperNum.text = activityController.Turn_SuperReward.ToString();
        // Slots past the end of TurnReward_Dic are blanked with null; with 12 rewards on 14 slots,
        // slots 12 and 13 are blanked.
        for (int i = 0; i < Turn_list.Count; i++)
        {
            if (i < activityController.TurnReward_Dic.Count)
            {
                Turn_list[i].SetItemValue(activityController.TurnReward_Dic[i], i);
            }
            else
            {
                Turn_list[i].SetItemValue(null, i);
            }
        }
        if (ShareManager.GetInstance().CanShare())
        {
            btn_share.SetActive(true);
        }
        else
        {
            btn_share.SetActive(false);
        }
    }

    public void OnStart()
    {
        // IsPlayTurn blocks a new spin while one is under way; StartPlayTurn sets it.
        if (!activityController.IsPlayTurn)
        {
            // A free spin skips the currency check entirely.
            if (activityController.Turn_FreeCount > 0)
            {
                StartPlayTurn();
            }
            else if (currencyController.UseCurrency(Currency.CURRENCY_TYPE.DIAMOND, 100, this.gameObject, "StartPlayTurn"))
            {
                #region 不弹确认框
                // After UseCurrency returns true, the Korea area first shows a diamond-use
                // confirmation unless the NextDoTip preference is non-zero, and the tip's onUseDim
                // callback then starts the spin. Every other area starts the spin at once.
                if ( AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
                {
                    int tip = PlayerPrefs.GetInt("NextDoTip", 0);
                    if (tip == 0)
                    {
                        TipManager.GetInstance().ShowUseDimTip(100);
                        UseDimTip.onUseDim = StartPlayTurn;
                    }
                    else
                    {
                        StartPlayTurn();
                    }
                }
                else
                {
                    StartPlayTurn();
                }
                #endregion
            }
        }
    }

    public void StartPlayTurn()
    {
        ActivityAction.GetInstance().ApplyStartTurn();
        // The flag is set in the same call that sends the request, so the guard in OnStart rejects
        // any later tap until the flag is cleared.
        activityController.IsPlayTurn = true;
    }

    public void OnStartForTen()
    {
        // The ten-result window opens at once, and TenWait fills and reveals its entries from
        // Ten_Reward.
        TenObj.SetActive(true);
        StartCoroutine(TenWait());
    }

    public void StartForTen()
    {
        if (!activityController.IsPlayTurn)
        {
            // A ten-spin run costs 1000 diamonds and has no free-spin path; its confirmation flow
            // matches OnStart.
            if (currencyController.UseCurrency(Currency.CURRENCY_TYPE.DIAMOND, 1000, this.gameObject, "StartForTenB"))
            {
                #region 不弹确认框
                if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
                {
                    int tip = PlayerPrefs.GetInt("NextDoTip", 0);
                    if (tip == 0)
                    {
                        TipManager.GetInstance().ShowUseDimTip(1000);
                        UseDimTip.onUseDim = StartForTenB;
                    }
                    else
                    {
                        StartForTenB();
                    }
                }
                else
                {
                    StartForTenB();
                }
                #endregion
            }
        }
    }

    public void StartForTenB()
    {
        // Here the guard flag is set before the request, which carries Turn_Id.
        activityController.IsPlayTurn = true;
        ActivityAction.GetInstance().ApplyTurnTen(activityController.Turn_Id);
    }

    public void ClosedTenObj()
    {
        TenObj.SetActive(false);
        // Ten_Reward needs at least as many entries as Ten_list.
        for(int i=0;i<Ten_list.Count;i++)
        {
            Ten_list[i].SetItemValue(activityController.Ten_Reward[i]);
            Ten_list[i].gameObject.SetActive(false);
        }
        // Entry 13's count is overwritten with the current super reward before Refresh, so that
        // slot's label shows the updated amount; TurnReward_Dic must have an entry 13.
        activityController.TurnReward_Dic[13].rewardCount = activityController.Turn_SuperReward;
        Refresh();
    }

    public IEnumerator TenWait()
    {
        int i = 0;
        // Each entry is filled, credited through AddTurnReward, animated and shown 0.1 s after the
        // previous one. Ten entries finish in about 1 s, and then the player title refreshes.
        while (i < Ten_list.Count)
        {
            Ten_list[i].SetItemValue(activityController.Ten_Reward[i]);
            activityController.AddTurnReward(activityController.Ten_Reward[i]);
            Ten_list[i].GetComponent<Animation>().Play();
            Ten_list[i].gameObject.SetActive(true);
            yield return new WaitForSeconds(0.1f);
            i++;
        }
        PlayerTitle.GetInstance().Refresh();
    }

    public IEnumerator WaitForT()
    {
        // The reward is credited one second after the stop, and the ring is unmasked one second
        // after that.
        yield return new WaitForSeconds(1f);
        MusicManager.instance.Play(AudioConfig.DimAdd, null);
        activityController.AddTurnReward(activityController.TurnReward_Dic[activityController.Turn_Pos]);
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < Turn_list.Count; i++)
        {
            Turn_list[i].Mask.SetActive(false);
        }
        //动画
        if(activityController.Turn_Pos == activityController.TurnReward_Dic.Count-1)
        {
            // Landing on the last slot opens the super-reward window and plays this object's own
            // animation.
            SuperRewardWin.SetActive(true);
            GetComponent<Animation>().Play();            
        }
        PlayerTitle.GetInstance().Refresh();
    }

    public IEnumerator WaitFor()
    {
        // Spins up to ten times in a row. Each round polls CanStart every 0.5 s until the current
        // spin ends, waits waitTime seconds, then calls OnStart. Because times only counts up, a
        // later run continues from where the last one stopped.
        while (times < 10)
        {
            while (CanStart)
            {
                yield return new WaitForSeconds(0.5f);
            }
            yield return new WaitForSeconds(waitTime);
            times++;
            OnStart();
        }
        Btn_StartTen.GetComponent<BoxCollider>().enabled = true;
    }

    public void Check(GameObject sender)
    {
        RewardData data = (RewardData)sender.GetComponent<TurnItem>().GetItemValue();
        object o = data.GetRewardInfo();
        // Currency and sailor rewards show no tip; backpack, officer and warship rewards open the
        // detail tip.
        if (o is Currency)
        {
        }
        else if (o is BackpackInfo)
        {
            TipManager.GetInstance().ShowAllGoodsDetailTip(data.GetRewardInfo());
        }
        else if (o is SailorInfo)
        {
        }
        else if (o is OfficerInfo)
        {
            TipManager.GetInstance().ShowAllGoodsDetailTip(data.GetRewardInfo());
        }
        else if (o is WarshipInfo)
        {            
            TipManager.GetInstance().ShowAllGoodsDetailTip(data.GetRewardInfo());
        }
    }

    public void Share()
    {
        ShareManager.GetInstance().Share_TurenTable(AccountControl.Channel);
    }

    public void ClosedSuperReward()
    {
        SuperRewardWin.SetActive(false);
    }

    public void ShakeWindow()
    {
        // Uses iTween to shake this object locally by up to 5 on x and 10 on y for 0.2 s, with no
        // delay and no looping, then starts the super-reward animations.
        float t_time = 0.2f;
        Vector3 t_val = new Vector3(5, 10, 0);
        bool t_isLocal = true;
        float delay = 0;       
        Hashtable ht = new Hashtable();
        ht.Add("amount", t_val);
        ht.Add("time", t_time);
        ht.Add("islocal", t_isLocal);
        ht.Add("loopType", "none");
        ht.Add("delay", delay);
        iTween.ShakePosition(this.gameObject, ht);  
        StartCoroutine(SuperAni());
    }

    private CurrencyController currencyController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY) as CurrencyController;
        }
    }
}
