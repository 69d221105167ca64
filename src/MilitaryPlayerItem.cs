/*
 * Row view for one MilitaryPlayerData. SetItemValue stores the entry, shows or hides the nation
 * flag, then calls Refresh. Refresh picks one of three states (out-of-range tips, protected, fight
 * button), fills the labels and icon, and toggles the spy button. OnFight and OnSpyOn hand the
 * entry to MilitaryRankController, which is fetched from the player's handlers on every access.
 * SetIndex chooses the icon size that the next Refresh uses.
 */
using UnityEngine;
using System;

public class MilitaryPlayerItem : MonoBehaviour, IItemValue {
	
	public UILabel labName;
	public UILabel labLv;
	public UILabel labFightPower;
	public UILabel labCurExploit;
	public UILabel labGetExploit;
	public UILabel labPercent;
	public UILabel labUnion;
	public UITexture playerIcon;
	public GameObject buttonObj;
	public GameObject tipsObj;
	public GameObject protectedObj;
	public GameObject buttonSpyOn;
	public UISprite border;
	public UIIcon nationIcon;
	
	/// <summary>
	/// Set through SetIndex; a value of 1 selects the big icon path in Refresh, and any other value
	/// selects the normal one.
	/// </summary>
	private int index;
	private MilitaryPlayerData militaryPlayerData;
	private MilitaryRankController militaryRankController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MILITARY_RANK) as MilitaryRankController;
		}
	}
	private ShipHouseController shipHouseController
	{
		get
		{
			return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;
		}
	}
	private AdvancedShellController advancedShellController
	{
		get
		{
			return (AdvancedShellController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AdvancedShell);
		}
	}
	
	public void Start()
	{
		buttonObj.SetActive(false);
		tipsObj.SetActive(false);
		protectedObj.SetActive(false);
	}
	
	public void SetItemValue(object item)
	{
		militaryPlayerData = (MilitaryPlayerData)item;
		
		//敌人显示国家的国旗
		NationInfo playerNationInfo = NationManager.GetInstance().GetPlayerNation(militaryPlayerData.playerId);
		
		// The flag shows only when the PlayerNation function is open, the icon is assigned and
		// NationManager already has this player's nation; every other case hides it.
		FunctionShieldState shieldState = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.PlayerNation);
		if(shieldState == FunctionShieldState.Open)
		{
			if(nationIcon)
			{
				if(playerNationInfo != null)
				{
					nationIcon.gameObject.SetActive(true);
					nationIcon.SetIcon(playerNationInfo);
				}else
				{
					nationIcon.gameObject.SetActive(false);
				}
			}
		}else if(nationIcon)
		{
			nationIcon.gameObject.SetActive(false);
		}
		
		Refresh();
	}
	
	public object GetItemValue()
	{
		return militaryPlayerData;
	}
	
	public void Refresh()
	{
		if(militaryPlayerData != null)
		{
			// Rows whose rank is neither the player's current rank nor one above it show the tips
			// object. For example, with the player at rank 3, rows of rank 3 or 4 get the
			// protected or fight state, while rank 2 gets tips. This reads
			// militaryRankController.militaryRankData, so rank data must have arrived first.
			if(militaryPlayerData.militaryRank != militaryRankController.militaryRankData.militaryRankType&&
			   militaryPlayerData.militaryRank != militaryRankController.militaryRankData.militaryRankType + 1)
			{
				tipsObj.SetActive(true);
				buttonObj.SetActive(false);
				protectedObj.SetActive(false);
			}else if(militaryPlayerData.IsProtected)
			{
				protectedObj.SetActive(true);
				tipsObj.SetActive(false);
				buttonObj.SetActive(false);
			}else
			{
				buttonObj.SetActive(true);
				protectedObj.SetActive(false);
				tipsObj.SetActive(false);
			}
			
			// The player's own row never gets a fight button, whichever state was chosen above.
			if(militaryPlayerData.playerId == GameManager.GetInstance().GetPlayer().id)
			{
				buttonObj.SetActive(false);
			}
			
			labName.text = militaryPlayerData.playerName;
			if(labLv != null)
			{
				labLv.text = "Lv" + militaryPlayerData.playerLv;
			}
			labFightPower.text = militaryPlayerData.fightPower.ToString();
			if(labCurExploit != null)
			{
				labCurExploit.text = militaryPlayerData.currentExploit.ToString();
			}
			
			// Config string 840 carries {a} and {b} placeholders. {a} becomes the percentage with
			// a percent sign, and {b} becomes the exploit amount, which gets a leading space in
			// the America area.
			string str = Config.ConfigString[840].Replace("{a}",militaryPlayerData.canGetExploitPro + "%");
			
			if(AccountControl.GetInstance().GetAreaType() == AreaType.America)
			{
				string newstr = str.Replace("{b}"," " + militaryPlayerData.canGetExploit);
				labPercent.text = newstr;
			}else
			{
				string newstr = str.Replace("{b}",militaryPlayerData.canGetExploit.ToString());
				labPercent.text = newstr;
			}
			
			labUnion.text = militaryPlayerData.unionName;
			
			if(index == 1)
			{
				playerIcon.mainTexture = Resources.Load( "Icon/" + Config.PlayerBigIconPath + "icon" + militaryPlayerData.playerIcon) as Texture;
			}else
			{
				playerIcon.mainTexture = Resources.Load( "Icon/" + Config.PlayerIconPath + "icon" + militaryPlayerData.playerIcon) as Texture;
			}
			playerIcon.MakePixelPerfect();
			
			// Spy is offered only for rows with a positive player id that are not the local
			// player.
			if(militaryPlayerData.IsPlayer
			   &&militaryPlayerData.playerId != GameManager.GetInstance().GetPlayer().id)
			{
				buttonSpyOn.SetActive(true);
			}else
			{
				buttonSpyOn.SetActive(false);
			}
			
			if(border)
			{
				// Rank is capped at 5 for the border sprite, so rank 7 uses the rank-5 border.
				int borderRank = militaryPlayerData.militaryRank;
				if(borderRank > 5)
				{
					borderRank = 5;
				}
				
				border.spriteName = Config.GetBorderSpriteName(borderRank, true);
			}
		}else
		{
			// Empty row: labels reset to zero-like text and the border to rank 1, while the fight,
			// tips and protected objects keep their previous state.
			labName.text = string.Empty;
			if(labLv != null)
			{
				labLv.text = "Lv0";
			}
			labFightPower.text = "0";
			if(labCurExploit != null)
			{
				labCurExploit.text = "0";
			}
			labGetExploit.text = "0";
			labUnion.text = "--";
			playerIcon.mainTexture = null;
			buttonSpyOn.SetActive(false);
			
			if(border)
			{
				border.spriteName = Config.GetBorderSpriteName(1, true);
			}
		}
	}
	
	/// <summary>
	/// Builds a plunder percentage string from two fight powers, defaulting to "40%". An attacker
	/// stronger by a ratio of 1.2 or more gives "20%", e.g. 1200 vs 1000. A defender at least 1.2
	/// times the attacker gives "80%", e.g. 900 vs 1200 is 1.33. Equal powers take the else branch
	/// with ratio 1.0 and stay at "40%". Integer division by 100 turns 4000 into 40.
	/// </summary>
	public string GetPlunderPercent(int attackerFightPower,int defenseFightPower)
	{
		//战力比例 
		//攻击方的战力/防守方的战力 >= 1.0 && < 1.2
		//攻击方的战力/防守方的战力 >= 1.2
		//防守方的战力/攻击方的战力 >= 1.0 && < 1.2
		//防守方的战力/攻击方的战力 >= 1.2
		//掠夺比例不同
		
		float cha= attackerFightPower;
		
		int plunderPercent = 4000;
		
		if(attackerFightPower > defenseFightPower)
		{
			float percent = cha/defenseFightPower;
			
			if(percent >= 1.2)
			{
				plunderPercent = 2000;
			}
		}else
		{
			float percent = defenseFightPower/cha;

			if(percent >= 1.2)
			{
				plunderPercent = 8000;
			}
		}
		
		return plunderPercent/100 + "%";
	}

	public void OnFight()
	{
		// The enemy id is stored as a string on the advanced shell controller; the controller's
		// ApplyFight then records it as fightEnemyId and sends the request.
		advancedShellController.enemyID = militaryPlayerData.playerId.ToString();
		
		militaryRankController.ApplyFight(militaryPlayerData.playerId);
		
		MusicManager.instance.Play(AudioConfig.UI_BattleBegin);
	}
	
	public void OnSpyOn()
	{
		MilitaryRankPanel panel = PanelManager.GetInstance().GetPanel(Config.MilitaryRankPanel) as MilitaryRankPanel;
		if(panel != null)
		{
			// The selected row is stored on the controller for the panel's spy tip, and only when
			// MilitaryRankPanel is open.
			militaryRankController.selectPlayerData = militaryPlayerData;
			panel.ShowSpyOnTip();
			
		}
	}
	
	public void SetIndex(int index)
	{
		this.index = index;
	}
}
