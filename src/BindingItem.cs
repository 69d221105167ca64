/*
 * A panel item that binds a platform account to the current game account. Instance is set in Awake
 * and cleared on destroy only if it still points to this object. Both buttons check that name and
 * password are filled in, then start the bind or register-and-bind coroutine on GameManager, so it
 * keeps running after this item is destroyed.
 */
using UnityEngine;

/// <summary>
/// 绑定平台账号：输入账号密码，登录（或注册）后绑定到当前游戏账号
/// </summary>
public class BindingItem : MonoBehaviour
{
    private static BindingItem instance;

    public UIInput nameInput;
    public UIInput passwordInput;

    public static BindingItem GetInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        // The check stops an older item being destroyed from clearing a newer instance.
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// Empties both inputs so a reopened panel does not show the last entries.
    /// </summary>
    public void SetPanel()
    {
        nameInput.value = string.Empty;
        passwordInput.value = string.Empty;
    }

    public void OnBinding()
    {
        if (CheckInput())
        {
            // Binding an existing account sends the current server id.
            GameManager.GetInstance().StartCoroutine(RussCallbackMessage.GetInstance().BindingFenvonex(nameInput.value, passwordInput.value, AccountControl.GetInstance().currentServerId));
        }
    }

    public void OnRegistBinding()
    {
        if (CheckInput())
        {
            // Registering sends the device id instead of the server id.
            GameManager.GetInstance().StartCoroutine(RussCallbackMessage.GetInstance().RegistAndBindingFenvonex(nameInput.value, passwordInput.value, GameManager.GetDeviceID()));
        }
    }

    private bool CheckInput()
    {
        if (string.IsNullOrEmpty(nameInput.value) || string.IsNullOrEmpty(passwordInput.value))
        {
            // Either field being empty is enough to show the tip and stop.
            TipManager.GetInstance().ShowTip(21);
            return false;
        }
        return true;
    }

    public void Close()
    {
        NGUITools.Destroy(gameObject);
    }
}
