/*
 * A Unity menu tile that stands for one war-center entry, picked by CenterType. Start gives it its
 * name text and background picture once. Refresh works out whether the entry can be entered. It
 * checks the player's function-shield state, compares the player's level with a threshold from
 * ConstructionPool or ResourceGuankaPool, or reads a controller flag. It then sets CanEnter, grays
 * or restores the texture, and shows a lock or countdown label and a red point. Update rewrites
 * the countdown label every frame for three types, and OnClick reads CanEnter to request data from
 * the matching controller and open its panel.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// One instance per entry. Only CenterType decides which branch of Start, Refresh, Update and
/// OnClick runs, so adding an entry means adding a case to each switch that should handle it.
/// </summary>
public class WarCenterItem : MonoBehaviour {
    /// <summary>
    /// Background image: Start loads it, and Refresh tints it white when the entry is open or with
    /// Config.GetColorOfGray() when it is locked.
    /// </summary>
    public UITexture texture;
    public UILabel nameLabel;
    public WarCenterType CenterType;
    /// <summary>
    /// Shared by lock messages and countdowns: Refresh hides it first, then a case may show it with
    /// a level requirement, a locked-function message or a timer.
    /// </summary>
    public UILabel Label_Open;
    /// <summary>
    /// Optional: every use first tests it through Unity's object-to-bool check, so a tile without a
    /// red point still refreshes and clicks normally.
    /// </summary>
    public GameObject RedPoint;
    /// <summary>
    /// The panel whose clipping IEstart animates.
    /// </summary>
    public UIPanel panel;
    /// <summary>
    /// Activated by StartAni only; nothing else in this class touches it.
    /// </summary>
    public GameObject OpenObj;
    /// <summary>
    /// Resource names for the backgrounds. Start appends one of them to Config.BackGroundPath and
    /// loads the result through Resources.Load.
    /// </summary>
    private string Arena = "jingjichang_tu_02";
    private string ClimbingTower = "jingjichang_tu_03";
    private string MilitaryRankTexture = "jingjichang_tu_04";
    private string ShipFactory = "jingjichang_tu_06";
    private string WorldBoss = "jingjichang_tu_05";
    private string ChampionGame = "jingjichang_tu_10";
    private string Guanka_Captain = "jingjichang_tu_09";
    private string Guanka_Ship = "jingjichang_tu_08";
    private string Guanka_Building = "jingjichang_tu_07";
    private string CrossServerWar = "jingjichang_tu_11";
    private string PeakArena = "jingjichang_tu_13";
    private string GodBless = "jingjichang_tu_12";
    private string AwakenChallenge = "jingjichang_tu_14";
    private string Equipment = "jingjichang_tu_15";
    /// <summary>
    /// Starts true, is written only by Refresh, and is read by OnClick, so a tile clicked before
    /// any Refresh call enters its feature. Update never changes it.
    /// </summary>
    public bool CanEnter = true;

    /// <summary>
    /// Fetched again from GameManager on every access, so each level check reads the player object
    /// current at that moment.
    /// </summary>
    private Player player
    {
        get{
            return GameManager.GetInstance().GetPlayer();
        }
    }

    /// <summary>
    /// Runs once when Unity starts the component. A CenterType with no case here keeps whatever
    /// label text and texture the prefab already had. Because of the "as Texture" cast, a missing
    /// resource or one that is not a texture leaves mainTexture null.
    /// </summary>
    void Start()
    {
        switch(CenterType)
        {
            case WarCenterType.Arena:
                nameLabel.text = Config.ConfigString[1538];
                texture.mainTexture = Resources.Load(Config.BackGroundPath + Arena) as Texture;
                break;
            case WarCenterType.ClimbingTower:
                nameLabel.text = Config.ConfigString[776];
                texture.mainTexture = Resources.Load(Config.BackGroundPath + ClimbingTower) as Texture;
                break;
            case WarCenterType.MilitaryRank:
                nameLabel.text = Config.ConfigString[1540];
                texture.mainTexture = Resources.Load(Config.BackGroundPath + MilitaryRankTexture) as Texture;
                break;
            case WarCenterType.ShipFactory:
                nameLabel.text = Config.ConfigString[973];
                texture.mainTexture = Resources.Load(Config.BackGroundPath + ShipFactory) as Texture;
                break;
            case WarCenterType.WorldBoss:
                nameLabel.text = Config.ConfigString[974];
                texture.mainTexture = Resources.Load(Config.BackGroundPath + WorldBoss) as Texture;
                break;
            case WarCenterType.ChampionGame:
                nameLabel.text = Config.ConfigString[2543];
                texture.mainTexture = Resources.Load(Config.BackGroundPath + ChampionGame) as Texture;
                break;
            case WarCenterType.ResourceGuanka_Building:
                nameLabel.text = Config.ConfigString[1252];
                texture.mainTexture = Resources.Load(Config.BackGroundPath + Guanka_Building) as Texture;
                break;
            case WarCenterType.ResourceGuanka_Captain:
                nameLabel.text = Config.ConfigString[1253];
                texture.mainTexture = Resources.Load(Config.BackGroundPath + Guanka_Captain) as Texture;
                break;
            case WarCenterType.ResourceGuanka_Ship:
                nameLabel.text = Config.ConfigString[1254];
                texture.mainTexture = Resources.Load(Config.BackGroundPath + Guanka_Ship) as Texture;
                break;
            case WarCenterType.CrossServerWar:
                nameLabel.text = Config.ConfigString[3549];
                texture.mainTexture = Resources.Load(Config.BackGroundPath + CrossServerWar) as Texture;
                break;
            case WarCenterType.PeakArena:
                nameLabel.text = Config.ConfigString[2796];
                texture.mainTexture = Resources.Load(Config.BackGroundPath + PeakArena) as Texture;
                break;
            case WarCenterType.GodBless:
                nameLabel.text = Config.ConfigString[7053];
                texture.mainTexture = Resources.Load(Config.BackGroundPath + GodBless) as Texture;
                break;
            case WarCenterType.AwakenChallenge:
                nameLabel.text = Config.ConfigString[11010];
                texture.mainTexture = Resources.Load(Config.BackGroundPath + AwakenChallenge) as Texture;
                break;
            case WarCenterType.EQUIPMENT:
                nameLabel.text = Config.ConfigString[11101];
                texture.mainTexture = Resources.Load(Config.BackGroundPath + Equipment) as Texture;
                break;
        }
    }
    public void SetItemValue()
    {
       
    }
	
    /// <summary>
    /// Lets callers read which entry this tile stands for without touching the public field.
    /// </summary>
    public WarCenterType GetValue()
    {
        return CenterType;
    }

    /// <summary>
    /// Recomputes lock state, label and red point from the current player and controllers; call it
    /// again whenever the level, function states or controller data change. The red point and label
    /// are hidden first so each case only has to switch on what applies. The order matters: a case
    /// that sets RedPoint true runs after this reset and is not undone.
    /// </summary>
    public void Refresh()
    {
        if (RedPoint)
        {
            RedPoint.SetActive(false);
        }
        Label_Open.gameObject.SetActive(false);
        // Filled only by the cases that use ConstructionPool. The resource-instance cases read
        // ResourceGuankaPool instead and never assign it.
        ConstructionOpenInfo res = null;
        switch(CenterType)
        {
            case WarCenterType.Arena:
                // Open-info entry 4 holds the Arena's level threshold in res.lv. The red point is
                // tested before the level, so it can show on a locked Arena tile.
                res = ConstructionPool.GetOpenInfo(4);
                if (RedPoint && arenaController.IsNeedRedPoint())
                {
                    RedPoint.SetActive(true);
                }
                // Unlock rule used throughout: the level must be at least the threshold. With
                // res.lv 15, level 15 unlocks and level 14 stays gray.
                if (player.level >= res.lv)
                {
                    Label_Open.gameObject.SetActive(false);
                    CanEnter = true;
                    texture.color = new Color(1, 1, 1);
                }
                else
                {
                    Label_Open.gameObject.SetActive(true);
                    CanEnter = false;
                    texture.color = Config.GetColorOfGray();
                }
                break;
            case WarCenterType.ClimbingTower:
                {
                    res = ConstructionPool.GetOpenInfo(20);
                    if (player.level >= res.lv)
                    {
                        Label_Open.gameObject.SetActive(false);
                        CanEnter = true;
                        texture.color = new Color(1, 1, 1);
                    }
                    else
                    {
                        Label_Open.gameObject.SetActive(true);
                        // The string at index 778 is a template; its "{a}" placeholder is replaced
                        // with the required level. With res.lv 30, the placeholder becomes "30".
                        string value = Config.ConfigString[778];
                        Label_Open.text = value.Replace("{a}", res.lv.ToString());
                        CanEnter = false;
                        texture.color = Config.GetColorOfGray();
                    }
					// Checked after the lock decision and independent of it, so the climbing
					// controller alone decides the red point even while the tile is gray.
					if (RedPoint && climbingController.IsNeedRedPoint())
					{
						RedPoint.SetActive(true);
					}
                }
                break;
            case WarCenterType.MilitaryRank:
                {
                    // The function-shield state gates this entry first. If it is not Open, the
                    // level threshold is never read and the tile locks with the message at index
                    // 977.
                    FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.MilitaryRank);
                    if (state == FunctionShieldState.Open)
                    {
                        res = ConstructionPool.GetOpenInfo(21);
                        if (player.level >= res.lv)
                        {
                            Label_Open.gameObject.SetActive(false);
                            CanEnter = true;
                            texture.color = new Color(1, 1, 1);
                        }
                        else
                        {
                            Label_Open.gameObject.SetActive(true);
                            string value = Config.ConfigString[778];
                            Label_Open.text = value.Replace("{a}", res.lv.ToString());
                            CanEnter = false;
                            texture.color = Config.GetColorOfGray();
                        }
						// Reached only when the function is Open, so a shielded MilitaryRank tile
						// never shows a red point.
						if (RedPoint && militaryRankController.IsNeedRedPoint())
						{
							RedPoint.SetActive(true);
						}
                    }
                    else
                    {
                        Label_Open.gameObject.SetActive(true);
                        Label_Open.text = Config.ConfigString[977];
                        CanEnter = false;
                        texture.color = Config.GetColorOfGray();
                    }
                }
                break;
            // Same unlock pattern with open-info entry 22, and the red point is decided by the
            // ship-factory controller after the lock state.
            case WarCenterType.ShipFactory:
                {
                    res = ConstructionPool.GetOpenInfo(22);
                    if (player.level >= res.lv)
                    {
                        Label_Open.gameObject.SetActive(false);
                        CanEnter = true;
                        texture.color = new Color(1, 1, 1);
                    }
                    else
                    {
                        Label_Open.gameObject.SetActive(true);
                        string value = Config.ConfigString[778];
                        Label_Open.text = value.Replace("{a}", res.lv.ToString());
                        CanEnter = false;
                        texture.color = Config.GetColorOfGray();
                    }
					if (RedPoint && shipFactoryController.IsNeedRedPoint())
					{
						RedPoint.SetActive(true);
					}
                }
                break;
            // Refresh only locks or unlocks WorldBoss and shows no timer or red point here. The
            // countdown to the boss start is drawn by Update each frame.
            case WarCenterType.WorldBoss:
                {
                    res = ConstructionPool.GetOpenInfo(23);
                    if (player.level >= res.lv)
                    {
                        Label_Open.gameObject.SetActive(false);
                        CanEnter = true;
                        texture.color = new Color(1, 1, 1);
                    }
                    else
                    {
                        Label_Open.gameObject.SetActive(true);
                        string value = Config.ConfigString[778];
                        Label_Open.text = value.Replace("{a}", res.lv.ToString());
                        CanEnter = false;
                        texture.color = Config.GetColorOfGray();
                    }
                }
                break;
            case WarCenterType.ChampionGame:    //王者战
                {
                    FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.ChimpionGame);
                      if (state == FunctionShieldState.Open)
                    {
                        // The level gate is the fixed number 20 rather than a pool lookup, and the
                        // lock text writes "20" directly into the template to match.
                        if (player.level >= 20)
                        {
                            // While the champion-game timer is running, the label shows the prefix
                            // at index 2581 plus the remaining time. CanEnter is still set true,
                            // so a countdown does not block entry. Example: currentTime 125.7 is
                            // truncated to 125 before formatting.
                            if (championGameController.leftTime != null && championGameController.leftTime.currentTime > 0)
                            {
                                Label_Open.gameObject.SetActive(true);
                                Label_Open.text = Config.ConfigString[2581] + TimeManager.ToStringTime((int)championGameController.leftTime.currentTime);
                            }
                            else
                            {
                                Label_Open.gameObject.SetActive(false);
                            }
                            CanEnter = true;
                            texture.color = new Color(1, 1, 1);
                        }
                        else
                        {
                            Label_Open.gameObject.SetActive(true);
                            string value = Config.ConfigString[778];
                            Label_Open.text = value.Replace("{a}", "20");
                            CanEnter = false;
                            texture.color = Config.GetColorOfGray();
                        }
                    }
                    else
                    {
                        Label_Open.gameObject.SetActive(true);
                        Label_Open.text = Config.ConfigString[977];
                        CanEnter = false;
                        texture.color = Config.GetColorOfGray();

                    }
                   
                }
                break;
            case WarCenterType.ResourceGuanka_Building:     //建筑资源副本
                // Uses the first record of pool type 1 for its needLv. Unlike the controller-based
                // cases, the red point is set both on and off explicitly from
                // IsFinishResourceGuank.
                ResourceGuankaInfo guankaInfo = ResourceGuankaPool.GetInfoForType(1)[0];
                if (RedPoint)
                {
                    if (resourceGuankaController.IsFinishResourceGuank(ResourceGuankaType.ResourceForBuilding))
                    {
                        RedPoint.SetActive(true);
                    }
                    else
                    {
                        RedPoint.SetActive(false);
                    }
                }
                if (player.level >= guankaInfo.needLv)
                {
                    Label_Open.gameObject.SetActive(false);
                    CanEnter = true;
                    texture.color = new Color(1, 1, 1);
                }
                else
                {
                    Label_Open.gameObject.SetActive(true);
                    string value = Config.ConfigString[778];
                    Label_Open.text = value.Replace("{a}", guankaInfo.needLv.ToString());
                    CanEnter = false;
                    texture.color = Config.GetColorOfGray();
                }
                break;
            // Gated by the function shield like MilitaryRank. When Open, it reads pool type 3;
            // when not, the red point keeps the hidden state set at the top of Refresh.
            case WarCenterType.ResourceGuanka_Captain:     //船长(黄金)资源副本
                {
                    FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.ResourceGuanka_Captain);
                    if (state == FunctionShieldState.Open)
                    {
                        if (RedPoint)
                        {
                            if (resourceGuankaController.IsFinishResourceGuank(ResourceGuankaType.ResourceForCaptain))
                            {
                                RedPoint.SetActive(true);
                            }
                            else
                            {
                                RedPoint.SetActive(false);
                            }
                        }
                        ResourceGuankaInfo guankaInfo1 = ResourceGuankaPool.GetInfoForType(3)[0];
                        if (player.level >= guankaInfo1.needLv)
                        {
                            Label_Open.gameObject.SetActive(false);
                            CanEnter = true;
                            texture.color = new Color(1, 1, 1);
                        }
                        else
                        {
                            Label_Open.gameObject.SetActive(true);
                            string value = Config.ConfigString[778];
                            Label_Open.text = value.Replace("{a}", guankaInfo1.needLv.ToString());
                            CanEnter = false;
                            texture.color = Config.GetColorOfGray();
                        }
                    }
                    else
                    {
                        Label_Open.gameObject.SetActive(true);
                        Label_Open.text = Config.ConfigString[977];
                        CanEnter = false;
                        texture.color = Config.GetColorOfGray();
                    }
                }
                break;
            // Pool type 2 supplies the threshold for the ship instance. The red point is decided
            // before the pool lookup, which does not affect the result because the two are
            // independent.
            case WarCenterType.ResourceGuanka_Ship:     //船只资源副本
                if (RedPoint)
                {
                    if (resourceGuankaController.IsFinishResourceGuank(ResourceGuankaType.ResourceForShip))
                    {
                        RedPoint.SetActive(true);
                    }
                    else
                    {
                        RedPoint.SetActive(false);
                    }
                }
                ResourceGuankaInfo guankaInfo2 = ResourceGuankaPool.GetInfoForType(2)[0];
                if (player.level >= guankaInfo2.needLv)
                {
                    Label_Open.gameObject.SetActive(false);
                    CanEnter = true;
                    texture.color = new Color(1, 1, 1);
                }
                else
                {
                    Label_Open.gameObject.SetActive(true);
                    string value = Config.ConfigString[778];
                    Label_Open.text = value.Replace("{a}", guankaInfo2.needLv.ToString());
                    CanEnter = false;
                    texture.color = Config.GetColorOfGray();
                }
                break;
            // Shield-gated. Pool type 4 supplies needLv, and the red point follows
            // ResourceForSeaStone completion.
            case WarCenterType.GodBless:        //航海祝福资源副本
                {
                    FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.GodBless);
                    if (state == FunctionShieldState.Open)
                    {
                        ResourceGuankaInfo guankaInfo3 = ResourceGuankaPool.GetInfoForType(4)[0];
                        if (RedPoint)
                        {
                            if (resourceGuankaController.IsFinishResourceGuank(ResourceGuankaType.ResourceForSeaStone))
                            {
                                RedPoint.SetActive(true);
                            }
                            else
                            {
                                RedPoint.SetActive(false);
                            }
                        }
                        if (player.level >= guankaInfo3.needLv)
                        {
                            Label_Open.gameObject.SetActive(false);
                            CanEnter = true;
                            texture.color = new Color(1, 1, 1);
                        }
                        else
                        {
                            Label_Open.gameObject.SetActive(true);
                            string value = Config.ConfigString[778];
                            Label_Open.text = value.Replace("{a}", guankaInfo3.needLv.ToString());
                            CanEnter = false;
                            texture.color = Config.GetColorOfGray();
                        }
                    }
                    else
                    {
                        Label_Open.gameObject.SetActive(true);
                        Label_Open.text = Config.ConfigString[977];
                        CanEnter = false;
                        texture.color = Config.GetColorOfGray();
                    }
                }
                break;
            // Once the shield is Open, the level is not checked at all: IsBuildingOpen alone
            // decides entry, and res only supplies the notice text shown when the building is
            // closed.
            case WarCenterType.CrossServerWar:      //跨服战
                {
                    FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.CrossServerWar);
                    if (state == FunctionShieldState.Open)
                    {
                        res = ConstructionPool.GetOpenInfo(27);
                        if (crossServerWarController.IsBuildingOpen)
                        {
                            // The time is read as a double and truncated to int for display. A
                            // running timer shows a countdown while leaving the tile enterable.
                            if (crossServerWarController.openTime != null && crossServerWarController.openTime.currentTimeByDouble > 0)
                            {
                                Label_Open.gameObject.SetActive(true);
                                Label_Open.text = Config.ConfigString[2581] + TimeManager.ToStringTime((int)crossServerWarController.openTime.currentTimeByDouble);
                            }
                            else
                            {
                                Label_Open.gameObject.SetActive(false);
                            }
                            CanEnter = true;
                            texture.color = new Color(1, 1, 1);
                        }
                        else
                        {
                            Label_Open.gameObject.SetActive(true);
                            Label_Open.text = res.notice;
                            CanEnter = false;
                            texture.color = Config.GetColorOfGray();
                        }
                    }
                    else
                    {
                        Label_Open.gameObject.SetActive(true);
                        Label_Open.text = Config.ConfigString[977];
                        CanEnter = false;
                        texture.color = Config.GetColorOfGray();
                    }
                }
                break;
            //巅峰竞技场
            case WarCenterType.PeakArena:
                {
                    // The open info is fetched before the shield check, so entry 34 is looked up
                    // even when the function is shielded. Its lv is used only in the Open branch.
                    res = ConstructionPool.GetOpenInfo(34);
                    FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.PeakArena);
                    if (state == FunctionShieldState.Open)
                    {
                        if (player.level >= res.lv)
                        {
                            Label_Open.gameObject.SetActive(false);
                            CanEnter = true;
                            texture.color = new Color(1, 1, 1);
                        }
                        else
                        {
                            Label_Open.gameObject.SetActive(true);
                            string value = Config.ConfigString[778];
                            Label_Open.text = value.Replace("{a}", res.lv.ToString());
                            CanEnter = false;
                            texture.color = Config.GetColorOfGray();
                        }
                        // Set after the lock state and only when the function is Open, so the
                        // peak-arena controller's flag alone decides the red point there.
                        if (RedPoint && peakarenaController.IsNeedRedPoint())
                        {
                            RedPoint.SetActive(true);
                        }
                    }
                    else
                    {
                        Label_Open.gameObject.SetActive(true);
                        Label_Open.text = Config.ConfigString[977];
                        CanEnter = false;
                        texture.color = Config.GetColorOfGray();
                    }
                }
                break;
            case WarCenterType.AwakenChallenge:     //战舰突破的闯关
                {
                    FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.WarShipAwakenChallenge);
                    if (state == FunctionShieldState.Open)
                    {
                        res = ConstructionPool.GetOpenInfo(37);
                        if (player.level >= res.lv)
                        {
                            Label_Open.gameObject.SetActive(false);
                            CanEnter = true;
                            texture.color = new Color(1, 1, 1);
                        }
                        else
                        {
                            Label_Open.gameObject.SetActive(true);
                            string value = Config.ConfigString[778];
                            Label_Open.text = value.Replace("{a}", res.lv.ToString());
                            CanEnter = false;
                            texture.color = Config.GetColorOfGray();
                        }
                        // Repeats the level test so the red point only appears on an unlocked
                        // tile, unlike Arena or ClimbingTower, where a locked tile can still show
                        // one.
                        if (RedPoint && player.level >= res.lv && warShipAwakenChallengeController.isNeedRedDot())
                        {
                            RedPoint.SetActive(true);
                        }
                    }
                    else
                    {
                        Label_Open.gameObject.SetActive(true);
                        Label_Open.text = Config.ConfigString[977];
                        CanEnter = false;
                        texture.color = Config.GetColorOfGray();
                    }
                }
                break;
            case WarCenterType.EQUIPMENT:
                // Pool type 5 supplies the equipment instance's needLv. The red point follows
                // ResourceForEquipment completion and is set both ways.
                ResourceGuankaInfo Info = ResourceGuankaPool.GetInfoForType(5)[0];
                if (RedPoint)
                {
                    if (resourceGuankaController.IsFinishResourceGuank(ResourceGuankaType.ResourceForEquipment))
                    {
                        RedPoint.SetActive(true);
                    }
                    else
                    {
                        RedPoint.SetActive(false);
                    }
                }
                if (player.level >= Info.needLv)
                {
                    Label_Open.gameObject.SetActive(false);
                    CanEnter = true;
                    texture.color = new Color(1, 1, 1);
                }
                else
                {
                    Label_Open.gameObject.SetActive(true);
                    string value = Config.ConfigString[778];
                    Label_Open.text = value.Replace("{a}", Info.needLv.ToString());
                    CanEnter = false;
                    texture.color = Config.GetColorOfGray();
                }
                break;
        }
        
    }
	/// <summary>
	/// Runs every frame but only rewrites Label_Open for ChampionGame, WorldBoss and
	/// CrossServerWar, so their countdowns tick. CanEnter and the texture color stay as the last
	/// Refresh left them, so unlocking still needs a Refresh.
	/// </summary>
	void Update()
	{
		switch(CenterType)
		{
		case WarCenterType.ChampionGame:
			{
				FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.ChimpionGame);
				// When the function is not Open, this branch does nothing, and the label keeps the
				// locked message Refresh wrote.
				if (state == FunctionShieldState.Open)
				{				
					if (player.level >= 20)
					{
						if (championGameController.leftTime != null && championGameController.leftTime.currentTime > 0)
						{
							Label_Open.gameObject.SetActive(true);
							Label_Open.text = Config.ConfigString[2581] + TimeManager.ToStringTime((int)championGameController.leftTime.currentTime);
						}
						else
						{
							Label_Open.gameObject.SetActive(false);
						}
					}
					else
					{
						Label_Open.gameObject.SetActive(true);
						string value = Config.ConfigString[778];
						Label_Open.text = value.Replace("{a}", "20");
					}
				}
				
				
			}
			break;
		case WarCenterType.WorldBoss:
			{
				// A pool lookup every frame. Above the threshold, the label shows the time until
				// StartTime reaches zero, then hides. Below it, the level template is rewritten
				// each frame.
				ConstructionOpenInfo res = ConstructionPool.GetOpenInfo(23);
				if (player.level >= res.lv)
				{
					if (worldBossController.StartTime != null && worldBossController.StartTime.currentTime > 0)
					{
						Label_Open.gameObject.SetActive(true);
						Label_Open.text = Config.ConfigString[2581] + TimeManager.ToStringTime((int)worldBossController.StartTime.currentTime);
					}
					else
					{
						Label_Open.gameObject.SetActive(false);
					}
				}
				else
				{
					Label_Open.gameObject.SetActive(true);
					string value = Config.ConfigString[778];
					Label_Open.text = value.Replace("{a}", res.lv.ToString());
				}
			}
			break;
		case WarCenterType.CrossServerWar:
			{
				FunctionShieldState state = GameManager.GetInstance().GetPlayer().GetOpenFunctionState(FunctionShieldType.CrossServerWar);
				if (state == FunctionShieldState.Open)
				{
					ConstructionOpenInfo res = ConstructionPool.GetOpenInfo(27);
					// Same building-open test as Refresh, and a closed building again shows
					// res.notice.
					if (crossServerWarController.IsBuildingOpen)
                    {
                        // This condition also requires crossServerWarData.IsWarFieldLocked. A
                        // countdown Refresh showed while the field is not locked is hidden again
                        // on the next frame.
                        if (crossServerWarController.openTime != null && crossServerWarController.crossServerWarData.IsWarFieldLocked && crossServerWarController.openTime.currentTimeByDouble > 0)
                        {
                            Label_Open.gameObject.SetActive(true);
                            Label_Open.text = Config.ConfigString[2581] + TimeManager.ToStringTime((int)crossServerWarController.openTime.currentTimeByDouble);
                        }
                        else
                        {
                            Label_Open.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        Label_Open.gameObject.SetActive(true);
                        Label_Open.text = res.notice;
                    }
				}
			}
			break;
		}
	}
    /// <summary>
    /// Asks the war-center panel to remember its position before the CanEnter test, so that call
    /// also happens when a locked tile is clicked. Only an enterable tile plays the sound, sends
    /// its data requests and opens its panel.
    /// </summary>
    public void OnClick()
    {
        WarCenterPanel panel = (WarCenterPanel)(PanelManager.GetInstance().GetPanel(Config.WarCenterPanel));
        panel.MackPos();
        if (CanEnter)
        {
			MusicManager.instance.Play(AudioConfig.UI_SelletBattle_SaoDang);
            switch (CenterType) 
            {
                case WarCenterType.Arena:
                    // Arena and PeakArena share peakarenaController.enterPeakArena. Arena clears
                    // it and PeakArena sets it, so whichever was clicked last decides the flag
                    // value.
                    arenaController.ApplySeachPlayer();
                    arenaController.ApplySelfFleet();
					peakarenaController.enterPeakArena = false;
                    PanelManager.GetInstance().ShowPanel(Config.ArenaPanel, false);
                    break;
                case WarCenterType.ClimbingTower:
                    // Each case sends its requests before ShowPanel, so the requests go out before
                    // the panel is shown. The panels that open may appear before any reply
                    // arrives.
                    climbingController.ApplyClimbingData();
                    PanelManager.GetInstance().ShowPanel(Config.ClimbingCheckCampPanel, false);
                    break;
                case WarCenterType.MilitaryRank:
                    militaryRankController.ApplyMilitaryRankData();
                    militaryRankController.ApplyMilitaryRankEnemyList();
                    PanelManager.GetInstance().ShowPanel(Config.MilitaryRankPanel, false);
                    break;
                case WarCenterType.ShipFactory:
                    shipFactoryController.ApplyShipFactoryData();
                    PanelManager.GetInstance().ShowPanel(Config.BattleShipFactoryPanel, false);
                    break;
                case WarCenterType.WorldBoss:
                    WorldBossAction.GetInstance().ApplyInfo();
                    WorldBossAction.GetInstance().ApplyTopRank();
                    PanelManager.GetInstance().ShowPanel(Config.WorldBossPanel, false);

                    break;
                case WarCenterType.ChampionGame:    //王者战
                    // Delegates entirely to the controller; no panel is opened from here for this
                    // type.
                    championGameController.EnterChampionGame();
                    break;
                case WarCenterType.ResourceGuanka_Building:     //建筑资源副本
                    // CurType must be written before ApplyInfo, because the request argument is
                    // read back from it. Later code can then see which instance type the resource
                    // panel was opened for. The four resource cases differ only in the
                    // ResourceGuankaType they store.
                    resourceGuankaController.CurType = ResourceGuankaType.ResourceForBuilding;
                    ResourceGuankaAction.GetInstance().ApplyInfo((byte)resourceGuankaController.CurType);
                    PanelManager.GetInstance().ShowPanel(Config.ResourceGuankaPanel, true);
                    break;
                case WarCenterType.ResourceGuanka_Captain:     //船长(金)资源副本
                    resourceGuankaController.CurType = ResourceGuankaType.ResourceForCaptain;
                    ResourceGuankaAction.GetInstance().ApplyInfo((byte)resourceGuankaController.CurType);
                    PanelManager.GetInstance().ShowPanel(Config.ResourceGuankaPanel, true);
                    break;
                case WarCenterType.ResourceGuanka_Ship:     //船只资源副本
                    resourceGuankaController.CurType = ResourceGuankaType.ResourceForShip;
                    ResourceGuankaAction.GetInstance().ApplyInfo((byte)resourceGuankaController.CurType);
                    PanelManager.GetInstance().ShowPanel(Config.ResourceGuankaPanel, true);
                    break;
                case WarCenterType.CrossServerWar:      //跨服战
                    // Opens its panel with no data request from this tile.
                    PanelManager.GetInstance().ShowPanel(Config.CrossServerWarPanel, false);
                    break;
                case WarCenterType.PeakArena:      //巅峰对决
					// Set before the search and fleet requests, so the flag already reads true
					// when those calls run.
					peakarenaController.enterPeakArena = true;
                    peakarenaController.ApplySeachPlayer();
                    peakarenaController.ApplySelfFleet();
				    PanelManager.GetInstance().ShowPanel(Config.PeakArenaPanel, false);
					break;
                case WarCenterType.GodBless:       //航海祝福
                    resourceGuankaController.CurType = ResourceGuankaType.ResourceForSeaStone;
                    ResourceGuankaAction.GetInstance().ApplyInfo((byte)resourceGuankaController.CurType);
                    PanelManager.GetInstance().ShowPanel(Config.ResourceGuankaPanel, true);
                    break;
                case WarCenterType.AwakenChallenge:
                    // Requests all awaken-challenge data, then opens its panel with the same false
                    // flag as the other non-resource panels.
                    warShipAwakenChallengeController.ApplyAllAwakenChallengeData();
                    PanelManager.GetInstance().ShowPanel(Config.AwakenChallengePanel, false);
                    break;
                case WarCenterType.EQUIPMENT:     //资源副本
                    resourceGuankaController.CurType = ResourceGuankaType.ResourceForEquipment;
                    ResourceGuankaAction.GetInstance().ApplyInfo((byte)resourceGuankaController.CurType);
                    PanelManager.GetInstance().ShowPanel(Config.ResourceGuankaPanel, true);
                    break;
                
            }
        }
    }
    /// <summary>
    /// Each controller property calls GetHandler again on every access and casts with "as", so a
    /// handler of another type yields null rather than an exception. Nothing is cached between
    /// frames.
    /// </summary>
    ArenaController arenaController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Arena) as ArenaController;
        }
    }
    //巅峰竞技场
    PeakArenaController peakarenaController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PeakArena) as PeakArenaController;
        }
    }
    /// <summary>
    /// The climbing controller serves both ClimbingTower's red point in Refresh and its data
    /// request in OnClick.
    /// </summary>
    ClimbingController climbingController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CLIMBING_TOWER) as ClimbingController;
        }
    }
    MilitaryRankController militaryRankController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MILITARY_RANK) as MilitaryRankController;
        }
    }
    ShipFactoryController shipFactoryController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipFactory) as ShipFactoryController;
        }
    }
    ChampionGameController championGameController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ChampionGame) as ChampionGameController;
        }
    }
    /// <summary>
    /// One controller serves all five resource-instance types. The ResourceGuankaType argument or
    /// CurType selects among them.
    /// </summary>
    ResourceGuankaController resourceGuankaController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ResourceGuanka) as ResourceGuankaController;
        }
    }
    WorldBossController worldBossController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WorldBoss) as WorldBossController;
        }
    }
    /// <summary>
    /// Used by both Refresh and Update; IsBuildingOpen and openTime are read fresh every frame.
    /// </summary>
    CrossServerWarController crossServerWarController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.CrossServerWar) as CrossServerWarController;
        }
    }
    WarShipAwakenChallengeController warShipAwakenChallengeController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AwakenChallenge) as WarShipAwakenChallengeController;
        }
    }

	/// <summary>
	/// Does nothing unless the tile's own object is active, it has an Animation component and
	/// OpenObj is assigned. It only activates OpenObj and does not play the animation itself.
	/// </summary>
	public void StartAni()
	{
		if (gameObject.activeSelf && GetComponent<Animation> () && OpenObj) 
		{
            OpenObj.SetActive(true);
        }
	}
    /// <summary>
    /// Coroutine for StartCoroutine. It switches the panel to soft clipping, resets the fourth clip
    /// component to 10, then adds 20 to it every frame until about one second has passed. t grows
    /// by deltaTime divided by 1.0, so the loop runs about 60 times at 60 fps and the value reaches
    /// about 10 + 60 × 20 = 1210. The final size therefore depends on the frame rate; after that,
    /// clipping is turned off.
    /// </summary>
    public IEnumerator IEstart()
    {
        float t = 0;
        float time = 1.0f;
        // Clipping must be on before clipRange is changed, or the growing range would not hide
        // anything during the reveal.
        panel.clipping = UIDrawCall.Clipping.SoftClip;
        panel.clipRange = new Vector4(panel.clipRange.x , panel.clipRange.y, panel.clipRange.z , 10 );
        while (t < 1)
        {
            t += Time.deltaTime / time;
            panel.clipRange = new Vector4(panel.clipRange.x, panel.clipRange.y, panel.clipRange.z, (panel.clipRange.w + 20));
            yield return null;
        }
        // Turning clipping off at the end shows the whole panel, whatever clip size the loop
        // reached.
        panel.clipping = UIDrawCall.Clipping.None;
    }
}
