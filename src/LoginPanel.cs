/*
 * Account login panel: it prefills the name from saved preferences, starts the login coroutine on
 * AccountControl with the typed credentials and the current server id, or switches to the register
 * or start panel.
 */
using UnityEngine;

/// <summary>
/// 账号登录面板：输入账号和密码，向登录服务器验证后回到开始界面（开始游戏时再登录逻辑服务器）
/// </summary>
public class LoginPanel : BasePanel
{
    public UIInput nameInput;
    public UIInput passwordInput;

    public override void Refresh()
    {
        base.Refresh();
        // Fills only an empty field, so a name the player typed survives a refresh.
        if (nameInput.value.Length == 0)
        {
            nameInput.value = PlayerPrefs.GetString("loginName", string.Empty);
        }
    }

    public void OnLogin()
    {
        AccountControl.GetInstance().StartCoroutine(AccountControl.GetInstance().Login(nameInput.value, passwordInput.value, AccountControl.GetInstance().currentServerId, false));
    }

    public void ToRegister()
    {
        PanelManager.GetInstance().ShowPanel(Config.RegisterPanel, false, false);
    }

    public void OnBack()
    {
        PanelManager.GetInstance().ShowPanel(Config.StartPanel, false, false);
    }
}
