/*
 * Reconnect prompt. The exit button leaves through AccountControl. Reconnection clears the static
 * isShow flag, removes the tip and runs ReconnectionE on GameManager, so the coroutine outlives
 * the tip. ReconnectionE shows loading, closes the socket and reconnects to the stored host and
 * port. It sends the reconnect packet on success and shows the prompt again on failure.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 退出游戏提示
/// </summary>
public class ReconnectionTip : MonoBehaviour {

    public static bool isShow = false;

    public void ExitGame()
    {
        AccountControl.GetInstance().Exit();
    }

    public void Reconnection()
    {
        isShow = false;
        NGUITools.SetActive(this.gameObject, false);
        NGUITools.Destroy(this.gameObject);
        
        GameManager.GetInstance().StartCoroutine(ReconnectionE());
    }

    public IEnumerator ReconnectionE()
    {
        LoadingControl.GetInstance().StartLoading(0, false, 0f);
        GameClientNet.NetManager.GetInstance().CloseNet();
        // Waits for the connect coroutine to finish before Connected is checked.
        yield return GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ConnectServer(AccountControl.GetInstance().uri.Host, (ushort)AccountControl.GetInstance().uri.Port, 200));

        if (GameClientNet.NetManager.GetInstance().Connected)
        {
            //发送重连包
            CodeAction.GetInstance().Reconnection();
            LoadingControl.GetInstance().StartLoading(0, false, 0f);
        }
        else
        {
            //如果失败再提示退出
            TipManager.GetInstance().ShowReconnectionTip();
            LoadingControl.GetInstance().EndLoading(0);
        }
        LoadingControl.GetInstance().EndLoading(0);
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
