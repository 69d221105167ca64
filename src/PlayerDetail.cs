/*
 * Drives the player profile panel: exp, prestige, fight power and energy labels, the icon chooser,
 * rename and gift-exchange sub-panels, nation display and an energy recovery timer. Init sets the
 * rename and gift buttons by area. Show then decides the rename button again from the ChangeName
 * feature state. Refresh redraws the labels and the nation block from the current Player. Icon and
 * nation choices go out through PlayerAction and NationAction, and Update redraws the timer every
 * frame.
 */
using UnityEngine;

public class PlayerDetail : MonoBehaviour
{
    public UILabel expLabel;
    public UILabel prestigeLabel;
    public UILabel fightPowerLable;
    public UILabel labEnergy;
    public ChangePlayerIcon changePlayerIcon;
    public UILabel timeLabel;//积分恢复时间

    public GameObject changeName;
    public GameObject exchangeGift;
    public GameObject exchangeGiftPanel;

    public GameObject nationObj;
    public GameObject nationSelect;
    public UIIcon nationIcon;

    public GameObject ChangeNamePanel;

    private CurrencyController currencyController
    {
        get
        {
            // Fetched from the player's handlers on every access, so Update repeats the lookup
            // each frame.
            return (CurrencyController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CURRENCY);
        }
    }

    public void Init()
    {
        changePlayerIcon.Init();
        // Germany shows both buttons; every other area hides them.
        if (AccountControl.GetInstance().GetAreaType() == AreaType.Germany)
        {
            changeName.SetActive(true);
            exchangeGift.SetActive(true);
        }
        else
        {
            changeName.SetActive(false);
            exchangeGift.SetActive(false);
        }
    }

    public void Show()
    {
        changePlayerIcon.Show();
        // Called after Init, so the ChangeName feature state overrides the area-based rename
        // button.
        FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.ChangeName);
        if (state == FunctionShieldState.Open)
        {
            changeName.SetActive(true);
        }
        else
        {
            changeName.SetActive(false);
        }
    }

    public void ShowChangeName()
    {
        ChangeNamePanel.SetActive(true);
    }

    public void CloseChangeName()
    {
        ChangeNamePanel.SetActive(false);
    }

    public void Refresh()
    {
        Player player = GameManager.GetInstance().GetPlayer();
        // Shown as current/max, e.g. 120/500.
        expLabel.text = player.exp + "/" + player.exp_max;
        fightPowerLable.text = player.fightPower.ToString();
        prestigeLabel.text = player.ToChineseK(player.prestige);
        labEnergy.text = player.Energy + "/" + player.MaxEnergy;
        changePlayerIcon.Refresh();

        // The nation block appears only while the PlayerNation feature is open. It then shows the
        // chosen nation's icon, or the select button while nation is null.
        FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.PlayerNation);
        if (state == FunctionShieldState.Open)
        {
            nationObj.SetActive(true);
            if (player.nation != null)
            {
                nationSelect.SetActive(false);
                nationIcon.gameObject.SetActive(true);
                nationIcon.SetIcon<NationInfo>(player.nation);
            }
            else
            {
                nationSelect.SetActive(true);
                nationIcon.gameObject.SetActive(false);
            }
        }
        else
        {
            nationObj.SetActive(false);
        }
    }

    public void ChangeIcon()
    {
        // Cast to byte before sending, so only ids from 0 to 255 reach the server unchanged.
        PlayerAction.GetInstance().ApplySavePlayerIcon((byte)changePlayerIcon.curSelectIcon);
    }

    public void Close()
    {
        NGUITools.SetActive(gameObject, false);
    }

    public void CloseExchange()
    {
        exchangeGiftPanel.SetActive(false);
    }

    public void OpenExchange()
    {
        exchangeGiftPanel.SetActive(true);
    }

    /// <summary>
    /// 显示国家选择界面
    /// </summary>
    public void ShowNationSelect()
    {
        // NationSelect is the callback, and it sends the chosen nation's id.
        TipManager.GetInstance().ShowNationSelectTip(NationSelect);
    }

    /// <summary>
    /// 国家选择回调函数
    /// </summary>
    /// <param name="info"></param>
    public void NationSelect(NationInfo info)
    {
        NationAction.GetInstance().SetPlayerNation(info.id);
    }

    void Update()
    {
        if (GameManager.GetInstance().GetPlayer() == null) return;
        if (currencyController.enemyRecoveryTime != null)
        {
            // The remaining time is truncated to a whole number; with no timer the label shows 0
            // with the same suffix.
            timeLabel.text = ((int)currencyController.enemyRecoveryTime.currentTime).ToString() + Config.ConfigString[2603];
        }
        else
        {
            timeLabel.text = "0" + Config.ConfigString[2603];
        }
    }
}
