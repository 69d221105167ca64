/*
 * Initialises the message layer once and then polls incoming network messages every frame. When
 * the app quits or goes to the background while a player exists and the connection is open, it
 * stops all timers and closes the connection. During a live fight it also opens the pause menu. On
 * resume, a coroutine reconnects behind a loading screen. It then either restarts the timers for
 * demo fights or calls CodeAction.Reconnection, and finally refreshes the current panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GameClientNet;
public class NetGameObject : MonoBehaviour
{
   
    void Start()
    {
        // Start runs before this component's first Update, so Init always precedes RecvMsg.
        NetMsg.Init(false);
     
    }
    void Update()
    {
        NetMsg.RecvMsg();
    }
 
    private BattleController battleController
    {
        // This is looked up again on every read. The cast gives null when GetHandler returns null,
        // which callers test for, but a null player here would throw.
        get { return (BattleController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE); }
    }
    // 切换账号、退出游戏时触发
    void OnApplicationQuit()
    {
        // GetPlayer() is tested before battleController, so the short-circuit keeps the getter
        // from running on a null player.
        if (!GameManager.IsChongZhi && GameManager.GetInstance().GetPlayer() != null
            && NetManager.GetInstance().Connected && battleController != null && battleController.battleMode != BattleMode.FightDemo)
        {
            TimeManager.GetInstance().StopAllTime();
            NetManager.GetInstance().CloseNet();
        }
    }

    // 用户点击 Home 键进入后台后 & 终止客户端触发接下来的操作
    private void OnApplicationPause(bool paused)
    {
        GameDebug.Log("OnApplicationPause: "+paused);
        // Any exception from the pause or resume handling is logged and not rethrown.
        try
        {
            if (paused)
            { 
                if (!GameManager.IsChongZhi && GameManager.GetInstance().GetPlayer() != null && NetManager.GetInstance().Connected)//同时断开连线
                {
                    // Timers stay halted while offline; after reconnecting, ReconnectionE restarts
                    // them itself only for demo fights.
                    TimeManager.GetInstance().StopAllTime();
                    NetManager.GetInstance().CloseNet();
                    if (PanelManager.GetInstance().GetCurrentPanel() is FightPanel)
                    {
                        BattleController controller = battleController;
                        // The pause menu opens only in non-demo fights, outside the guide, and
                        // when the exit dialog is not already showing.
                        if (controller.battleMode != BattleMode.FightDemo && !GameManager.GetInstance().IsInGuide && !FightPanel.IsShowExitFight)
                        {
                            FightPanel fightPanel = (FightPanel)PanelManager.GetInstance().GetPanel(Config.FightPanel);
                            fightPanel.ShowPauseFight();
                        }
                    }
                }
                
                // Music stops on every pause, whether or not the connection was closed.
                MusicManager.instance.StopAll();
                if (AccountControl.Channel == ChannelType.Android_Vivo && !GameManager.IsChongZhi)
                {
                }
            }
            else//从开始变成复活时同时触发的事件
            {
                if (!GameManager.IsChongZhi)
                {
                    if (GameManager.GetInstance().GetPlayer() != null && !NetManager.GetInstance().Connected)
                    {//重连网络
                        // The coroutine runs on GameManager's instance rather than on this
                        // component.
                        GameManager.GetInstance().StartCoroutine(ReconnectionE());
                    }
                    MusicManager.instance.RePlay();
                }
                else
                {
                    
                }
              
            }
        }
        catch (Exception e) {
            GameDebug.Log(e.ToString());
        }
    }
    //恢复重连
    public IEnumerator ReconnectionE()
    {
        // The loading screen appears before the old connection is closed and the retry starts.
        LoadingControl.GetInstance().StartLoading(300, false, 1);
        NetManager.GetInstance().CloseNet();
        // This waits for ConnectServer to finish, using the host and port stored in
        // AccountControl's uri; the port is cast to ushort.
        yield return GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ConnectServer(AccountControl.GetInstance().uri.Host, (ushort)AccountControl.GetInstance().uri.Port, 200));

        if (NetManager.GetInstance().Connected)
        {
            if (battleController != null && battleController.battleMode == BattleMode.FightDemo)
            {
                TimeManager.GetInstance().ReStartAllTime();
            }
            else
            {
                CodeAction.GetInstance().Reconnection();
                LoadingControl.GetInstance().StartLoading(0, false, 0);
            }
        }
        else
        {
            // On failure a reconnection tip is shown instead of resynchronising.
            TipManager.GetInstance().ShowReconnectionTip();
            LoadingControl.GetInstance().EndLoading(300);
        }
        LoadingControl.GetInstance().EndLoading(300);
        // The current panel is refreshed whether or not the reconnect succeeded.
        PanelManager.GetInstance().RefrushCurrentPanel();
    }
}
