/*
 * The base of the overseas start screen's login block. Refresh shows the remembered login name and
 * the chosen server's name from AccountControl, and OnLoginSDK just refreshes. AutoLogin either
 * opens the login panel or starts an AccountControl login with the remembered name and password.
 * Subclasses may override all three.
 */
using UnityEngine;

/// <summary>
/// 海外地区开始界面的登录块的基类：显示记住的账号和所选服务器，渠道登录成功后刷新，自动登录
/// </summary>
public class BaseLoginItem : MonoBehaviour
{
    public UILabel accountLabel;
    public UILabel serverLabel;

    public virtual void Refresh()
    {
        accountLabel.text = PlayerPrefs.GetString("loginName", string.Empty);
        ServerInfo info = AccountControl.GetInstance().GetServerInfo(AccountControl.GetInstance().currentServerId);
        // An unknown server id shows a config string in place of a server name.
        serverLabel.text = info != null ? info.Logicname : Config.ConfigString[1508];
    }

    /// <summary>
    /// 渠道 SDK 登录或绑定成功
    /// </summary>
    public virtual void OnLoginSDK()
    {
        Refresh();
    }

    /// <summary>
    /// 用记住的账号登录所选服务器；没有记住的账号时打开登录界面
    /// </summary>
    public virtual void AutoLogin()
    {
        string loginName = PlayerPrefs.GetString("loginName", string.Empty);
        string loginPassword = PlayerPrefs.GetString("loginPassword", string.Empty);
        if (string.IsNullOrEmpty(loginName))
        {
            PanelManager.GetInstance().ShowPanel(Config.LoginPanel, false, false);
        }
        else
        {
            // The login coroutine runs on AccountControl, not on this item, so its lifetime is
            // tied to AccountControl's object.
            AccountControl.GetInstance().StartCoroutine(AccountControl.GetInstance().Login(loginName, loginPassword, AccountControl.GetInstance().currentServerId, true));
        }
    }
}
