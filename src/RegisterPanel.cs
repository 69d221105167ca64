/// <summary>
/// 注册面板：输入新账号和密码，注册成功后进入服务器列表
/// </summary>
public class RegisterPanel : BasePanel
{
    public UIInput nameInput;
    public UIInput passwordInput;

    /// <summary>
    /// Runs the registration coroutine on AccountControl with the account and password exactly as
    /// typed.
    /// </summary>
    public void OnRegister()
    {
        AccountControl.GetInstance().StartCoroutine(AccountControl.GetInstance().Regist(nameInput.value, passwordInput.value));
    }

    public void OnBack()
    {
        // Returns to the login panel.
        PanelManager.GetInstance().ShowPanel(Config.LoginPanel, false, false);
    }
}
