/*
 * A ranking row for one cross-server war player. Refresh shows a medal sprite for the top three
 * ranks and a plain number for the others, along with server, name, union and received buff count.
 * OnGiveBuff forwards the player to whichever war panels are open so they can show the buff
 * prompt.
 */
using UnityEngine;

public class WarPlayerRankInfoItem : MonoBehaviour,IItemValue{
	public UISprite sprTop3;
	public UILabel labRank;
	public UILabel labServer;
	public UILabel labName;
	public UILabel labUnion;
	public UILabel labInspire;
	
	private CrossServerWarPlayerData playerData;
	
	public void SetItemValue(object item){
		playerData = (CrossServerWarPlayerData)item;
		Refresh ();	
	}
	
	public object GetItemValue(){
		return playerData;
	}
	
	public void Refresh(){
		// Ranks 1 to 3 show a sprite and an empty label. A rank below 1 also takes this branch,
		// which hides the number and keeps whatever sprite name was set before.
		if(playerData.playerRank < 4){
			labRank.text = string.Empty;
			sprTop3.gameObject.SetActive(true);
			switch(playerData.playerRank){
			case 1:
				sprTop3.spriteName = "jskh_05";
				break;
			case 2:
				sprTop3.spriteName = "jskh_06";
				break;
			case 3:
				sprTop3.spriteName = "jskh_07";
				break;
			}
		}else{
			sprTop3.gameObject.SetActive(false);
			labRank.text = playerData.playerRank.ToString();
		}
		
        labServer.text = "@" + playerData.ServerName;
		
		labName.text = playerData.PlayerName;

		labUnion.text = playerData.playerUnion;
		labInspire.text = playerData.receiveBuffNum.ToString();
	}

    /// <summary>
    /// 鼓舞
    /// </summary>
    public void OnGiveBuff()
    {

        // While the war field is locked, only a tip is shown and no panel is told.
        if (crossServerWarController.crossServerWarData.IsWarFieldLocked)
        {
            TipManager.GetInstance().ShowTip(16025);
            return;
        }

		// Each open panel is told separately, so if both are active, both show the prompt.
		CrossServerBattleFieldPanel panel = PanelManager.GetInstance().GetPanel (Config.CrossServerBattleFieldPanel) as CrossServerBattleFieldPanel;
		if (panel != null && panel.gameObject.activeSelf) {
			panel.OnShowGiveBuffTip (playerData);
		}

		CrossServerRankPanel rankPanel = PanelManager.GetInstance().GetPanel (Config.CrossServerRankPanel) as CrossServerRankPanel;
		if (rankPanel != null && rankPanel.gameObject.activeSelf) {
			rankPanel.OnShowGiveBuffTip (playerData);
		}


    }


    private CrossServerWarController crossServerWarController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossServerWar) as CrossServerWarController;
        }
    }
}
