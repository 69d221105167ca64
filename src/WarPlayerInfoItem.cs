/*
 * A list row for one cross-server war opponent. SetItemValue stores the player data and fills the
 * labels through Refresh. OnFight records the opponent's id as a string on the advanced-shell
 * handler, then asks the cross-server war action to start the fight against that id.
 */
using UnityEngine;

public class WarPlayerInfoItem : MonoBehaviour,IItemValue {

	public UILabel labPlayerName;
	public UILabel labPlayerLv;
	public UILabel labPlayerRank;
	public UILabel labPlayerPower;
	public UITexture playerIcon;
    public UILabel labServer;
	private CrossServerWarPlayerData playerData;

	public void SetItemValue(object item){
		playerData = (CrossServerWarPlayerData)item;
		Refresh ();	
	}
	
	public object GetItemValue(){
		return playerData;
	}
	
	public void Refresh(){

		labPlayerName.text = playerData.PlayerName;
        // The server name is wrapped in NGUI color markup so it shows in its own color.
        labServer.text = "[ff8f17]@" + playerData.ServerName + "[-]";
		labPlayerLv.text = "Lv" + playerData.playerLv;
		labPlayerRank.text = playerData.playerRank.ToString();
		labPlayerPower.text = playerData.playerFightPower.ToString();
		playerIcon.mainTexture = Resources.Load("Icon/" + Config.PlayerIconPath + "icon" + playerData.playerIcon) as Texture;
	}

	public void OnFight(){

        advancedShellController.enemyID = playerData.playerId.ToString();
        CrossServerWarAction.GetInstance().ApplyCrossServerWarFight(playerData.playerId);
	}

    private AdvancedShellController advancedShellController
    {
        get
        {
            return (AdvancedShellController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AdvancedShell);
        }
    }
}
