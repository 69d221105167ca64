/*
 * One row of the mission list, drawn from a MissionForPlayer by SetItemValue. Its buttons claim
 * the reward, jump to the mission's target, spend diamonds to finish, or show reward details. Init
 * must run before SetItemValue, since it creates the five award slots the reward grid fills. Start
 * runs Init only when isInit is set. While the mission is a building-upgrade mission, Update
 * rewrites the title each frame with the remaining time. Button actions go out through the
 * MissionAction singleton and MissionController.GoToDirect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionItem : MonoBehaviour ,IItemValue
{
    private MissionForPlayer mission;
    public UILabel titlle;
    public UILabel word;
    public UILabel proLabel;
    public GameObject awardGrid;
    public GameObject GetWard;
    public GameObject Btn_Go;
    public  UIIcon icon;
    public GameObject Btn_UseDia;
    public UILabel Label_Dia;
    public GameObject ItemObj;
    public GameObject CaptainObj;
    public GameObject SailorObj;
    public GameObject NoneObj;
    public UILabel LabelName_Captain;
    public UILabel LabelName_Sailor;
    public UILabel LabelName_Item;
    public UISprite QualityCap;
    public UISprite QualitySailor;
    public UISprite BgSprite;
    GameObject currencyOrItemPrb;
    private bool isInit;
    List<CurrencyOrItem> awardList = new List<CurrencyOrItem>();
    private MissionController missionController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MISSION) as MissionController; 
        }
    }

    public void Init()
    {
        // Five pooled award slots. Rewards past the fifth are not shown, since the fill loops skip
        // indexes beyond awardList.Count.
        currencyOrItemPrb = ResManager.LoadExist(Config.ComponentItemPath + Config.CurrencyOrItem) as GameObject;
        for (int i = 0; i < 5; i++)
        {
            GameObject currencyOrItem = NGUITools.AddChild(awardGrid, currencyOrItemPrb);	
		    CurrencyOrItem currencyOrItemScript = currencyOrItem.GetComponent<CurrencyOrItem>();
            awardList.Add(currencyOrItemScript);
        }
    }
    public void Start()
    {
        if (isInit)
        {
            Init();
        }
    }

    private bool flag = false;
    /// <summary>
    /// flag is set by SetItemValue for missions whose building is upgrading. When the remaining
    /// time reaches zero, the plain name is restored and polling stops.
    /// </summary>
    void Update()
    {
        if (flag)
        {
            BuildView bv = BuildViewManager.GetInstance().GetBuildView((BuildingType)(byte)mission.missionInfo.progress);
            if (bv.GetBuilding().GetBuildingState() == BuildingState.UPLEVELING)
            {
                float time = bv.GetBuilding().time.currentTime;
                if ((int)time > 0)
                {
                    titlle.text = mission.missionInfo.name + Config.ConfigString[609].Replace("{TIME}", TimeManager.TimeToString((int)time));
                }
                else
                {
                    titlle.text = mission.missionInfo.name;
                    flag = false;
                }
            }
        }

    }

    public void SetItemValue(object item)
    {
        mission = (MissionForPlayer)item;

        if (mission.missionInfo == null)
        {
            gameObject.SetActive(false);
            return;
        }

        // Turns back on the collider that onUseDia switches off after a purchase, so a reused row
        // accepts taps again.
        Btn_UseDia.GetComponent<BoxCollider>().enabled = true; 
        NGUITools.SetActive(this.Btn_UseDia, false);
		NGUITools.SetActive(this.Btn_UseDia, true);

        flag = false;

        if (missionController.IsUpgradeBuildingMission(mission.missionInfo))
        {
            titlle.text = mission.missionInfo.name;
            flag = true;
        }
        else
        {
            titlle.text = mission.missionInfo.name;
        }
      
        word.text = mission.missionInfo.description;

        // The target is 1 for countdown missions and completeValue otherwise, matching what is
        // stored when a mission finishes. For example, 7/20 shows red with the Go button, and
        // 20/20 shows white with the claim object.
        int completeValue = 0;
        if (mission.missionInfo.completeTypeId != MissionController.COMPLETE_COUNDOWN)
        {
            completeValue = mission.missionInfo.completeValue;
        }
        else
        {
            completeValue = 1;
        }
        proLabel.text = mission.NowValues + "/" + completeValue.ToString();
        if (mission.NowValues < completeValue)
        {
            proLabel.color = new Color(1, 0, 0);
            NGUITools.SetActive(this.GetWard, false);
            NGUITools.SetActive(this.Btn_Go, true);
            // Only daily missions offer diamond completion. The price is 5, 10 or 15 for quality 1
            // to 3, the same table getDimNums uses.
            if (mission.MissionType == MissionController.TYPE_DAILY)
            {
                NGUITools.SetActive(this.Btn_UseDia, true);
                switch (mission.missionInfo.quality)
                {
                    case 1:
                        Label_Dia.text = "5";
                        break;
                    case 2:
                        Label_Dia.text = "10";
                        break;
                    case 3:
                        Label_Dia.text = "15";
                        break;
                }
                getDimNums(mission.missionInfo.quality);
            }
            else
            {
                NGUITools.SetActive(this.Btn_UseDia, false);
            }
            
        }
        else
        {
            proLabel.color = new Color(1, 1, 1);
            NGUITools.SetActive(this.GetWard, true);
            NGUITools.SetActive(this.Btn_Go, false);
            NGUITools.SetActive(this.Btn_UseDia, false);
        }

        // Currency rewards come from the config for main missions and from the quality tier list
        // for daily ones. A daily quality outside 1 to 3 leaves the list null.
        List<Currency> tempCurrencyList = null;
        if (mission.MissionType == MissionController.TYPE_MAIN)
        {
            tempCurrencyList = mission.missionInfo.awardCurrencyList;
        }
        else
        {
            MissionRewardInfo info = null;
            switch (mission.missionInfo.quality)
            {
                case 1:
                    info = MissionPool.GetRewardInfo(1);
                    tempCurrencyList = info.GreenAwardCurrencyList;
                    break;
                case 2:
                    info = MissionPool.GetRewardInfo(2);
                    tempCurrencyList = info.BlueAwardCurrencyList;
                    break;
                case 3:
                    info = MissionPool.GetRewardInfo(3);
                    tempCurrencyList = info.PurpleAwardCurrencyList;
                    break;
            }
            
        }

        // Slot layout: if the headline reward is a currency, the currency list fills from slot 0.
        // Otherwise the headline reward takes slot 0 and the currencies follow. Item awards come
        // next, and the remaining slots are hidden. For example, a non-currency headline with 2
        // currencies and 1 item fills slots 0 to 3 and hides slot 4.
        int index = 0;
        if (mission.GetReward().GetRewardInfo() is Currency)
        {
            for (int i = 0; i < tempCurrencyList.Count; i++)
            {

                if (i < awardList.Count)
                {
                    NGUITools.SetActive(awardList[i].gameObject, true);
                    awardList[i].SetItem(tempCurrencyList[i]);
                }
            }
            index = tempCurrencyList.Count;
        }
        else
        {
            index = tempCurrencyList.Count + 1;
            for (int i = 0; i < tempCurrencyList.Count + 1; i++)
            {

                if (i < awardList.Count)
                {
                    NGUITools.SetActive(awardList[i].gameObject, true);
                    if (i == 0)
                    {
                        awardList[i].SetItem(mission.GetReward());
                    }
                    else
                    {
                        awardList[i].SetItem(tempCurrencyList[i - 1]);
                    }
                }
            }
        }

        for (int i = index; i < mission.missionInfo.awardItemList.Count + index; i++)
        {
            if (i < awardList.Count)
            {
                awardList[i].gameObject.SetActive(true);
                awardList[i].SetItem(mission.missionInfo.awardItemList[i - index]);
            }
        }

        index += mission.missionInfo.awardItemList.Count;

        for (int i = index; i < awardList.Count; i++)
        {
            NGUITools.SetActive(awardList[i].gameObject, false);
        }

        awardGrid.GetComponent<UIGrid>().Reposition();

        // The large icon block switches among item, captain and sailor layouts by the headline
        // reward's info type. Captains and sailors get a fixed 100 by 100 icon; items and
        // currencies keep automatic sizing. Experience uses quality frame 4, other currencies 3.
        if (mission.GetReward() != null)
        {

            if (mission.GetReward().GetRewardInfo() is BackpackInfo)
            {
                ItemObj.SetActive(true);
                CaptainObj.SetActive(false);
                SailorObj.SetActive(false);
                icon.icon.gameObject.SetActive(true);
                LabelName_Item.text  = "X" + mission.GetReward().rewardCount.ToString();
                BackpackInfo temp = (BackpackInfo)mission.GetReward().GetRewardInfo();
                BgSprite.spriteName = Config.GetQualityForSpriteName(temp.quality);
                icon.isChangeSize = true;
              
            }
            else if (mission.GetReward().GetRewardInfo() is OfficerInfo)
            {
                ItemObj.SetActive(false);
                CaptainObj.SetActive(true);
                SailorObj.SetActive(false);
                icon.icon.gameObject.SetActive(true);
                OfficerInfo temp = (OfficerInfo)mission.GetReward().GetRewardInfo();
                LabelName_Captain.text = temp.name;
                QualityCap.spriteName = temp.GetQualitySpriteName();
                 BgSprite.spriteName = Config.GetQualityForSpriteName(temp.quality);
                icon.isChangeSize = false;
                 icon.icon.width = 100;
                 icon.icon.height = 100;
            }
            else if (mission.GetReward().GetRewardInfo() is SailorInfo)
            {
                ItemObj.SetActive(false);
                CaptainObj.SetActive(false);
                SailorObj.SetActive(true);
                icon.icon.gameObject.SetActive(true);
                SailorInfo temp = (SailorInfo)mission.GetReward().GetRewardInfo();

              
                QualitySailor.spriteName = temp.GetQualitySpriteName();
                BgSprite.spriteName = Config.GetQualityForSpriteName(temp.quality);
 
                LabelName_Sailor.text = temp.name;
                icon.isChangeSize = false;
                icon.icon.width = 100;
                icon.icon.height = 100;

            }
            else if (mission.GetReward().GetRewardInfo() is Currency)
            {
                ItemObj.SetActive(true);
                CaptainObj.SetActive(false);
                SailorObj.SetActive(false);
               
                LabelName_Item.text = "X" + Currency.ToChineseK(mission.GetReward().rewardCount);
                icon.isChangeSize = true;
                Currency temp = mission.GetReward().GetRewardInfo() as Currency;
                if(temp.type == Currency.CURRENCY_TYPE.EXP)
                {
                    BgSprite.spriteName = Config.GetQualityForSpriteName(4);

                }
                else
                {
                    BgSprite.spriteName = Config.GetQualityForSpriteName(3);
                }
                
            }
            icon.SetIcon(mission.GetReward().GetRewardInfo());
        }
        else
        {

        }
           
    }

    public object GetItemValue()
    {
        return mission;
    }

    /// <summary>
    /// The claim uses the config's containerTypeId as the type byte, not the row's MissionType.
    /// </summary>
    void Award()
    {
        MusicManager.instance.Play(AudioConfig.UI_Award_BT);
        MissionAction.GetInstance().ApplyAward(mission.missionInfo.containerTypeId, mission.InfoId);
    }

    public void GoToDirect()
    {
        GameManager.GetInstance().StartCoroutine(missionController.GoToDirect(mission.missionInfo));
    }

    /// <summary>
    /// In the Korea area, a tip showing the diamond cost comes first while the NextDoTip preference
    /// is 0. Confirming it calls onUseDia through UseDimTip.onUseDim. Other areas send right away.
    /// </summary>
    public  void UseDia()
    {
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Korea)
        {
            int nextDoDia = PlayerPrefs.GetInt("NextDoTip", 0);
            if(nextDoDia == 0)
            {
                TipManager.GetInstance().ShowUseDimTip(getDimNums(mission.missionInfo.quality));
                UseDimTip.onUseDim = new UseDimTip.OnUseDim(onUseDia);
            }
            else
            {
                onUseDia();
            }
        }
        else
        {
            onUseDia();
        }
        
    }
    /// <summary>
    /// After sending, the button's collider is disabled so further taps do not send again.
    /// SetItemValue enables it on the next draw.
    /// </summary>
    public  void onUseDia()
    {
        MissionAction.GetInstance().FinishMissionByDia((Int16)mission.InfoId);
        MusicManager.instance.Play(AudioConfig.UI_Award_BT);
        Btn_UseDia.GetComponent<BoxCollider>().enabled = false; 
        NGUITools.SetActive(this.Btn_UseDia, false);
        NGUITools.SetActive(this.Btn_UseDia, true);
    }

    /// <summary>
    /// Maps quality 1, 2 and 3 to 5, 10 and 15 diamonds. Any other value gives 0.
    /// </summary>
    public  int getDimNums(int id)
    {
        int num = 0;
        switch (id)
        {
            case 1:
                num = 5;
                break;
            case 2:
                num = 10;
                break;
            case 3:
                 num = 15;
                break;
        }

        return num;

    }

    public void CheckReward()
    {
        // Details show only when the headline reward resolves to info. Calling GetReward also
        // builds the cached reward if it is not there yet.
        if (mission.GetReward().GetRewardInfo() != null)
        {
            TipManager.GetInstance().ShowAllGoodsDetailTip(mission.GetReward().GetRewardInfo());
        }
    }
}
