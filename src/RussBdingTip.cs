/*
 * Asks the player to confirm binding the channel account to the current game account, showing the
 * two udids, then closes itself.
 */
using UnityEngine;

/// <summary>
/// 俄服账号绑定确认：把刚登录的渠道账号绑定到当前游戏账号
/// </summary>
public class RussBdingTip : MonoBehaviour
{
    public UILabel desLabel;

    public void SetValue()
    {
        desLabel.text = RussCallbackMessage.GetInstance().udid + " -> " + AccountControl.udid;
    }

    public void OnSure()
    {
        // Started on GameManager so the coroutine keeps running after Close destroys this object.
        GameManager.GetInstance().StartCoroutine(RussCallbackMessage.GetInstance().getBdinginfo());
        Close();
    }

    public void Close()
    {
        NGUITools.Destroy(gameObject);
    }
}
