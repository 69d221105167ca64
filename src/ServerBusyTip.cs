/*
 * Server-limit prompt with two ways out: open the server list panel, or have FightDemoManger
 * create a player. Both hide and then destroy the prompt.
 */
using UnityEngine;

/// <summary>
/// 服务器受限提示
/// </summary>
public class ServerBusyTip:MonoBehaviour {

    public static bool isShow = false;

    public void Server()
    {
        PanelManager.GetInstance().ShowPanel(Config.ServersPanel, false, false);
        NGUITools.SetActive(this.gameObject, false);
        NGUITools.Destroy(this.gameObject);
    }

    public void EnterGame()
    {
        FightDemoManger.GetInstance().GreatPlayer();
        NGUITools.SetActive(this.gameObject, false);
        NGUITools.Destroy(this.gameObject);
    }
}
