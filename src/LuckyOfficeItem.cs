/*
 * Binds one lucky-draw entry whose prize is an officer to a list cell. InitData takes a
 * LuckyTreasureInfo and turns its reward into an OfficerInfo, and Refresh then lays out the cell
 * from the entry's state. A click makes this entry the controller's current one, deselects the
 * other cells through the current LuckyTreasurePanel and opens the progress view. SetItemValue and
 * GetItemValue let a list pool fill the cell and read it back.
 */
using UnityEngine;

public class LuckyOfficeItem : AbsLuckyTreasureActivityItem,IItemValue {

    /// <summary>
    /// Officer taken from the entry's reward; Refresh reads its name and country from it, so
    /// InitData must run before Refresh.
    /// </summary>
    OfficerInfo OfficerData;

    public UITexture Icon;
    public UISprite Nationality;
    public UILabel OfficerName;
    public UILabel CurrentCount;
    public UIButton FinishedBtn;
    public UIIcon FaceIcon;
    public UIIcon NationalityIcon;
    public UILabel OverLab;
    public UILabel WinLab;
    public UISprite CurrentSprite;

    public void SetItemValue(object item)
    {
        InitData(item);   
        
    }

    protected override void InitData(object obj)
    {
        TreasureData = (LuckyTreasureInfo)obj;
        // SetDataInfo must run before GetRewardInfo because it copies ItemID and ItemType into
        // rewarData; the cast that follows expects that reward to be an officer.
        TreasureData.SetDataInfo();
        OfficerData = (OfficerInfo)TreasureData.rewarData.GetRewardInfo();
        // MaxCount and UpdataToggle come from the base class and must be set before Refresh, which
        // prints MaxCount.
        MaxCount = GetCMaxCount();
        UpdataToggle();
        Refresh();
    }

    public object GetItemValue()
    {
        return TreasureData;
    }
     
    public void Refresh()
    {
        // ItemState gives 2 when the local player is the recorded winner, 1 when the current stage
        // is full, and 0 otherwise. For example, MaxCount 100 and MaxStage 2 give a stage size of
        // 50, so Currentcount 50 shows the finished button.
        switch (TreasureData.ItemState())
        {
            case 0:
            {
                NGUITools.SetActive(CurrentSprite.gameObject, true);
                NGUITools.SetActive(FinishedBtn.gameObject, false);
                NGUITools.SetActive(WinLab.gameObject, false);
                NGUITools.SetActive(CurrentCount.gameObject, true);
                // Shows progress against MaxCount, for example "12/50".
                CurrentCount.text = TreasureData.Currentcount+ "/" + MaxCount;
                NGUITools.SetActive(PlayBtn.gameObject, true);
            }
                break;
            case 1:
            {
                NGUITools.SetActive(CurrentSprite.gameObject, false);
                NGUITools.SetActive(FinishedBtn.gameObject, true);
                NGUITools.SetActive(WinLab.gameObject, false);
                NGUITools.SetActive(PlayBtn.gameObject, false);
                NGUITools.SetActive(OverLab.gameObject, false);
                NGUITools.SetActive(CurrentCount.gameObject, false);
            }
                break;
            case 2:
            {
                NGUITools.SetActive(CurrentSprite.gameObject, true);
                NGUITools.SetActive(WinLab.gameObject, true);
                NGUITools.SetActive(FinishedBtn.gameObject, false);
                NGUITools.SetActive(PlayBtn.gameObject, false);
                NGUITools.SetActive(OverLab.gameObject, false);
                NGUITools.SetActive(CurrentCount.gameObject, false);
            }
                break;
            default:
                break;
        }
        // Icons are optional on the prefab, so each one is filled only when it is assigned.
        if (FaceIcon != null)
        {
            this.FaceIcon.gameObject.SetActive(true);
            this.FaceIcon.SetIcon<OfficerInfo>(OfficerData);
        }
        if (NationalityIcon != null)
        {
            NationInfo nationInfo = new NationInfo();
            nationInfo.icon = OfficerPool.GetCountryTextureName(this.OfficerData);
            this.NationalityIcon.gameObject.SetActive(true);
            this.NationalityIcon.SetIcon<NationInfo>(nationInfo);
        }
        
        OfficerName.text = OfficerData.name;
    }

    public override void OnPlayClick()
    {
        luckTreasureController.CurrentLuckyTreasureInfo = TreasureData;
        // The current panel is cast to LuckyTreasurePanel, so this click handler runs only while
        // that panel is the current one.
        LuckyTreasurePanel panel = (LuckyTreasurePanel)PanelManager.GetInstance().GetCurrentPanel();
        UIToggle toggle = base.gameObject.GetComponent<UIToggle>();
        panel.CloseOtherToggle(toggle);
        ShowProgress(TreasureData);
    }

    public override void OnEventTrigger()
    {
        luckTreasureController.CurrentLuckyTreasureInfo = TreasureData;
        LuckyTreasurePanel panel = (LuckyTreasurePanel)PanelManager.GetInstance().GetCurrentPanel();
        UIToggle toggle = base.gameObject.GetComponent<UIToggle>();
        panel.CloseOtherToggle(toggle);
        // Unlike OnPlayClick, an open entry (state 0) only becomes current and selected here; the
        // progress view opens only for finished or won entries.
        if (TreasureData.ItemState() != 0)
        {
            ShowProgress(TreasureData);
            
        }
    }
     
}
