/*
 * Extends the cross-server rank panel with an enemy list, a chat log and the player's own rank and
 * buff counts. Init builds the enemy item pool before the base class builds its rank pool. Show
 * asks the server for buff numbers before the base show runs. Refresh redraws the base rank list,
 * then fills enemies, chat and labels from the shared war controller. The button handlers hand
 * requests to that controller.
 */
using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>
/// 跨服战战场：对手、前十排行、聊天
/// </summary>
public class CrossServerBattleFieldPanel : CrossServerRankPanel
{
    public UIToggle toggleSelfServer;
    public UIGrid enemyGrid;
    public UILabel labChat;
    public UIInput chatInput;
    public UILabel labSelfRank;
    public UILabel labBuffNum;
    public UILabel labGiveBuffNum;
    UIItemListPool enemyPool = new UIItemListPool();

    public override IEnumerator Init()
    {
        enemyPool.Init("WarPlayerInfoItem", 0, enemyGrid.gameObject);
        return base.Init();
    }

    public override IEnumerator Show()
    {
        CrossServerWarAction.GetInstance().ApplyPlayerBuffNum();
        return base.Show();
    }

    public override void Refresh()
    {
        base.Refresh();
        // The string names the method invoked on each pooled item, which is given the matching
        // enemy entry.
        enemyPool.Refresh(crossServerWarController.GetEnemyList(), "SetItemValue");
        StringBuilder sb = new StringBuilder();
        foreach (CrossServerWarChatInfo info in crossServerWarController.GetChatInfoList())
        {
            // Title and content are joined with no separator, and AppendLine ends every entry with
            // a newline, the last one included.
            sb.AppendLine(info.title + info.context);
        }
        labChat.text = sb.ToString();
        CrossServerWarData data = crossServerWarController.crossServerWarData;
        labSelfRank.text = data.selfRank.ToString();
        labBuffNum.text = data.receiveBuffNum.ToString();
        // Shown as given over maximum, so 2 and 5 give "2/5".
        labGiveBuffNum.text = data.giveBuffNum + "/" + data.maxGiveBuffNum;
    }

    public void OnToggleSelfServer()
    {
        // Unlike the base OnToggleServer, this passes a third argument of 10 along with offset 0,
        // which fits the top-ten list.
        crossServerWarController.ApplyRankData(0, toggleSelfServer.value, 10);
    }

    public void OnRefreshEnemy()
    {
        crossServerWarController.ApplyRefreshEnemy();
    }

    public void OnSendChat()
    {
        // Empty input sends nothing, but text made only of spaces is still sent.
        if (chatInput.value != string.Empty)
        {
            crossServerWarController.ApplyCrossServerChat(chatInput.value);
            // Cleared after sending so the same text is not sent twice.
            chatInput.value = string.Empty;
        }
    }
}
