/*
 * One category tab in the draw screen. SetItemValue takes a LuckyTreasureData, derives its
 * LuckyTreasureType and selects the tab when it matches the controller's CurrentType. Clicking the
 * tab makes its category current and asks the server for that category's entries through
 * LuckyTreasureAction, and the reply rebuilds the entry list. ButtonSpr is the highlight on the
 * selected tab, and ToggleLab shows the category name on it.
 */
using UnityEngine;

public class LuckyTreasureButtonItem : MonoBehaviour,IItemValue {

    public UISprite ButtonSpr;
    public LuckyTreasureData targetData;
    public LuckyTreasureType TreasureType;
    public UILabel TypeName;
    public UILabel ToggleLab;
    public UIToggle Toggle;

    /// <summary>
    /// 套入数据 
    /// </summary>
    public void SetItemValue(object item) {
        targetData = (LuckyTreasureData)item;
        TreasureType = (LuckyTreasureType)targetData.Type;
        Refresh();
      
	}

    public object GetItemValue() {
        return targetData;
    }
    
    /// <summary>
    /// 刷新
    /// </summary>
    public void SetSprite()
    {
        if (ButtonSpr != null)
        {
            NGUITools.SetActive(ButtonSpr.gameObject,true);
            ToggleLab.text = GetTypeName(TreasureType);
        }
    }

 
    /// <summary>
    /// 点击宝箱
    /// </summary>
    public void OnToggleClick()
    {
        // UIToggle.current is the toggle whose change is being reported, so the highlight follows
        // the tab that fired.
        if (UIToggle.current.value)
        {
            if (ButtonSpr != null)
            {
                if (!NGUITools.GetActive(ButtonSpr.gameObject))
                {
                    NGUITools.SetActive(ButtonSpr.gameObject, true);
                    ToggleLab.text = GetTypeName(TreasureType);
                }

            }
        }
        else if (ButtonSpr != null)
        {
            NGUITools.SetActive(ButtonSpr.gameObject, false);
        }
    }

    /// <summary>
    /// 设置按钮状态
    /// </summary>
    public void SetToggleSprict() {
        if (ButtonSpr != null)
        {
            NGUITools.SetActive(ButtonSpr.gameObject, false);
        }
        
    }

    /// <summary>
    /// 请求数据刷新
    /// </summary>
    public void OnBtnClick()
    {
        // Records the pressed tab in the controller that other screens share.
        luckyTreasureController.TempItem = this.gameObject;
        luckyTreasureController.CurrentType = (LuckyTreasureType)targetData.Type;
        
        // Makes the coming 9192 reply select its first entry as the current one.
        luckyTreasureController.IsUpdateData = true;
        LuckyTreasureAction.GetInstance().ApplayLuckyTreasure(targetData.Type);
    }
    public void Refresh() {
        this.Toggle = base.gameObject.GetComponent<UIToggle>();
        if (this.Toggle != null)
        {
            // Keeps the selection across list rebuilds: only the tab of the current category is
            // switched on.
            if (TreasureType == luckyTreasureController.CurrentType)
            {
                this.Toggle.value = true;
                ToggleLab.text = GetTypeName(TreasureType);
            }
            else
            {
                this.Toggle.value = false;
            }
        }
        TypeName.text = GetTypeName(TreasureType);
    }

    public string GetTypeName(LuckyTreasureType type)
    {
        // A type without a case gives null text.
        string name = null;
        switch (type)
        {
            case LuckyTreasureType.Warship:
                name = Config.ConfigString[2019];
                break;
            case LuckyTreasureType.Officer:
                name = Config.ConfigString[2037];
                break;
            case LuckyTreasureType.Item:
                name = Config.ConfigString[1019];
                break;
            case LuckyTreasureType.Resoure:
                name = Config.ConfigString[1020];
                break;
        }
        return name;
    }

    #region 数据处理函数

    private LuckyTreasureController luckyTreasureController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.LuckyTreasure) as LuckyTreasureController; }
    }
    #endregion
}
