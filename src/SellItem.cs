/*
 * Runs the quantity dialog that sells or batch-uses the backpack controller's current item.
 * ShowSellAndUsePropTip stores the mode, target and line option; Show then resets the count to 1,
 * picks the sell or use controls, starts the animations and fills the view. The plus, minus and
 * max buttons and the slider all change sellNum and keep the slider at (sellNum - 1) / (num - 1).
 * OnSale or OnBatchUse sends the request for sellNum units, after which Hide plays the animations
 * backwards and destroys the dialog object.
 */
using UnityEngine;
using System.Collections;

public class SellItem : MonoBehaviour
{
    public UILabel Label_Name;
    public UILabel Label_Count;
    public UIIcon Icon;
    public UINum picNum;
    public UINum TilPicNum;
    public UILabel label_pic;
    public UILabel label_til;
    public UISprite border;
    public Animation aniLine;
    public Animation aniDetail;
    public GameObject sellObj;
    public GameObject useObj;

    public UILabel numLabel;
    public UILabel labelMin;
    public UILabel labMax;
    public UISlider silderNum;
    public GameObject numObj;
    public GameObject bottomObj;
    public UISprite bgSprite;


    /// <summary>
    /// isSell picks the sell or use controls, targetId is forwarded to batch use, and isHideLine
    /// skips the line animation; sellNum is the chosen count, which Show resets to 1.
    /// </summary>
    private bool isHideLine = false;
    private bool isSell = false;
    private int targetId = 0;
    private int sellNum;

    private BackpackController backpackControler
    {
        get
        {
            return (BackpackController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Backpack);
        }
    }
    private ActivityController activityController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ACTIVITY) as ActivityController;
        }
    }

    public void ShowSellAndUsePropTip(bool isSell, int targetId = 0, bool isHideLine = false)
    {
        this.isSell = isSell;
        this.targetId = targetId;
        this.isHideLine = isHideLine;
        // One slider step per held unit, so the slider snaps to num positions, one for each count
        // from 1 to num.
        silderNum.numberOfSteps = backpackControler.CurData.num;
        Show();
    }

    public void Refresh()
    {
        labelMin.text = "1";
        // CurData.num is read here before any null check, so a selection must exist when the
        // dialog refreshes.
        labMax.text = backpackControler.CurData.num.ToString();
        RefreshCurItem();
        RefreshCurNum();
        // Equipment hides the count picker, moves the bottom block up 130 and shrinks the
        // background from 474 to 365.
        if (backpackControler.CurData != null && backpackControler.CurData is WarshipEquipData)
        {
            numObj.SetActive(false);
            bottomObj.transform.localPosition = new Vector3(0, 130, 0);
            bgSprite.height = 365;
        }
        else
        {
            numObj.SetActive(true);
            bottomObj.transform.localPosition = new Vector3(0, 0, 0);
            bgSprite.height = 474;
        }
    }
    private void RefreshCurItem()
    {
        if (backpackControler.CurData != null)
        {
            Label_Name.text = backpackControler.CurData.GetInfo().name;
            Label_Count.text = backpackControler.CurData.num.ToString();
            Icon.SetIcon( Config.PropIconPath + backpackControler.CurData.GetInfo().icon, 68, 68);
            label_pic.text = Currency.ToChineseK(backpackControler.CurData.GetInfo().sellCurrencyNum);
            border.spriteName = Config.GetQualityForSpriteName(backpackControler.CurData.GetInfo().quality); 
        }
    }
    public void RefreshCurNum()
    {
        numLabel.text = sellNum.ToString();
        // The total is sellNum times the unit sell price; for example, 3 units at 50 each show
        // 150.
        label_til.text = GameManager.GetInstance().GetPlayer().ToChineseK(sellNum * backpackControler.CurData.GetInfo().sellCurrencyNum);
    }

    public void Show()
    {
        sellNum = 1;
        gameObject.SetActive(true);
        if (isSell)
        {
            sellObj.SetActive(true);
            useObj.SetActive(false);
        }
        else
        {
            sellObj.SetActive(false);
            useObj.SetActive(true);
        }
        if (isHideLine)
        {
            aniLine.gameObject.SetActive(false);
        }
        else
        {
            aniLine.gameObject.SetActive(true);
        }
        // The show animation coroutine starts first, and Refresh then fills the labels in the same
        // frame.
        StartCoroutine(PlayAnimationShow());
        Refresh();
    }

    public void Hide()
    {
        StartCoroutine(PlayAnimationHide());
        
    }

    public void AddNum()
    {
        if (sellNum < backpackControler.CurData.num)
        {
            sellNum++;
            // Maps the count back onto the slider: with num 5, sellNum 3 gives (3 - 1) / (5 - 1) =
            // 0.5.
            silderNum.value = (float)((sellNum - 1) * 1d / (backpackControler.CurData.num - 1) * 1d);
            RefreshCurNum();
        }
    }
    public void SubNum()
    {
        if (sellNum > 1)
        {
            sellNum--;
            silderNum.value = (float)((sellNum - 1) * 1d / (backpackControler.CurData.num - 1) * 1d);
            RefreshCurNum();
        }
    }
    public void MaxNum()
    {
        silderNum.value = 1;
        sellNum = backpackControler.CurData.num;
        RefreshCurNum();
    }

    public void OnVlueChange()
    {
        // The inverse of AddNum's mapping: with num 5, slider value 0.5 gives round(2) + 1 = 3.
        sellNum = Mathf.RoundToInt(silderNum.value * (backpackControler.CurData.num - 1)) + 1;
        RefreshCurNum();
    }
    public void OnSale()
    {
        if (backpackControler.CurData != null)
        {
            if (backpackControler.CurData is WarshipEquipData)
            {
                BackpackAction.GetInstance().SellEquip(backpackControler.CurData.id, sellNum);
            }
            else
            {
                BackpackAction.GetInstance().SellItem(backpackControler.CurData.id, sellNum);
            }
            MusicManager.instance.Play(AudioConfig.forge);
        }
        Hide();
    }

    public void OnBatchUse()
    {
        if (backpackControler.CurData != null)
        {
            // The count and item id are narrowed to ushort for the batch-use request.
            BackpackAction.GetInstance().ApplyBatchUseProp((ushort)sellNum, (ushort)backpackControler.CurData.id, targetId);
        }
        Hide();
    }
    
    IEnumerator PlayAnimationShow()
    {
        if (!isHideLine)
        {
            aniLine["LineAni"].speed = 1;
            aniLine.Play();
            while (aniLine.isPlaying)
            {
                yield return 1;
            }
        }
        aniDetail["SellAnimation"].speed = 1;
        aniDetail.Play();
    }

    /// <summary>
    /// Plays the detail clip backwards from its end and waits for it to finish. Unless the line is
    /// hidden, it then reverses the line clip the same way, and only after both does it destroy the
    /// dialog.
    /// </summary>
    IEnumerator PlayAnimationHide()
    {
        aniDetail["SellAnimation"].speed = -1;
        aniDetail["SellAnimation"].time = aniDetail["SellAnimation"].length;
        aniDetail.Play();
        while (aniDetail.isPlaying)
        {
            yield return 1;
        }
        if (!isHideLine)
        {
            aniLine["LineAni"].speed = -1;
            aniLine["LineAni"].time = aniLine["LineAni"].length;
            aniLine.Play();
            while (aniLine.isPlaying)
            {
                yield return 1;
            }
        }
        Destroy(gameObject);
    }
}
