/*
 * Sets up and runs a scripted demo battle for a throwaway player. GreatPlayer builds that player
 * with fixed stats, marks the game as a demo and calls OnStart. OnStart fills the player's team
 * slots with ships and captains, creates the enemy captains into captain_list, starts the battle
 * and launches StartGuide. StartGuide polls until the fight panel and its first guide button
 * exist, then starts the skill-use guide. Every handler property looks itself up on the current
 * player each time it is read, so the player must exist before OnStart runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FightDemoManger
{
    private static FightDemoManger instance;

    /// <summary>
    /// OnStart pairs entry i of MyShipIDs with entry i of MyCaptainIDs, so the two arrays must keep
    /// the same length and order.
    /// </summary>
    public short[] MyShipIDs = {10053 ,10051,10050,10067,10068};
    public int[] My_Gun_ID = { 40090,40063,40090,40090,40090 };
    public short[] MyCaptainIDs ={6002,6001,6203,6007,6207};


    public short[] EnemyShipIDs = { 10058, 10056, 10057, 10069, 10070 };
    public int[] Enemy_Gun_ID = { 40009,40009,40009,40036,40036 };
    /// <summary>
    /// The enemy loop runs MyShipIDs.Length times and reads this array by the same index, so it
    /// needs at least that many entries.
    /// </summary>
    public short[] EnemyCaptainIDs = { 6601, 6602, 6401, 6403, 6603 };

    public List<AbsWarship> ship_list = new List<AbsWarship>();

    public List<Officer> captain_list = new List<Officer>();
    public static FightDemoManger GetInstance() 
    {
        if (instance == null) 
        {
            instance = new FightDemoManger();
        }
        return instance;
    }

    private WarshipController warship
    {
        get { return (WarshipController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP); }
    }
    private PlotController plot
    {
        get { return (PlotController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PLOT); }
    }
    private OfficerHandler captainController
    {
        get { return (OfficerHandler)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer); }
    }
    private ShipHouseController shipHouseController 
    {
        get 
        {
            return (ShipHouseController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse);
        }
    }

    private BattleController battleController
    {
        get
        {
            return (BattleController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE);
        }
    }

    public void OnStart() 
    {
        battleController.battleMode = BattleMode.FightDemo;
        for (int i = 0; i < MyShipIDs.Length; i++)
        {
            //创建战舰

            AbsWarship ship = warship.AddWarship(MyShipIDs[i]);
            // Slot i of the team receives the new ship, so TeamList needs at least
            // MyShipIDs.Length slots.
            shipHouseController.WarShipTeam.TeamList[i].ship = ship;
            //切换子弹通道
            ship.GetUnitCollection().InitDefaultUnit();

            //创建队长
            
            Officer captain = captainController.NewOfficer(i, MyCaptainIDs[i]);
            
            captain.AddAllDefaultSpell();
            //绑定船长的战舰
            ship.SetCaptain(captain);

            //标记为NPC
            ship.isNPC = true;

            captain.star = 5;

            // Only the last slot becomes the flagship, which is index 4 with the current arrays.
            if (i == MyShipIDs.Length-1)
            {
                    shipHouseController.WarShipTeam.TeamList[i].ship.SetFlagShip(true);
            }
        }

       
        // Spell buffs are recomputed once, after every ship has its captain, with the own team
        // list passed as both arguments.
        WarshipController.RefreshSpellBuff(shipHouseController.WarShipTeam.GetShipList(), shipHouseController.WarShipTeam.GetShipList());

        for (int i = 0; i < MyShipIDs.Length; i++)
        {
           
            //创建敌方船长
            Officer captain = captainController.NewOfficer(i+5, EnemyCaptainIDs[i]);
            captain.star = 5;
            captain.AddAllDefaultSpell();
           
            captain_list.Add(captain);
        }


        battleController.StartBattle();
        plot.StopPlotId = 1;
        // The guide runs as a coroutine on GameManager because this class is not a MonoBehaviour.
        GameManager.GetInstance().StartCoroutine(StartGuide());
        
    }
    public void GreatPlayer()
    {
        GameManager.GetInstance().StartCoroutine(AccountControl.GetInstance().ApplySendSystemPoint((int)REPORT_POINT.DEMO_BATTLE_START, "DEMO_BATTLE_START"));
        GameManager.GetInstance().IsDemo = true;
        Player player = GameManager.GetInstance().NewPlayer();
        player.id = 100;
        player.name = "Test";
        player.level = 10;
        player.exp = 100;
        player.school = SchoolType.angel;
        player.cost = 100;
        player.Energy = 20;
        player.gold = 1000;
        player.silver = 10000;
        player.honor = 999;
        player.bet = 100;
        player.icon = string.Empty;
        player.Init();
        // Init runs before this check, so an icon it assigns is kept; a null or empty icon falls
        // back to the name default.
        if (player.icon == null || player.icon.Equals(string.Empty))
            player.icon = "default";

        PlayerPrefs.SetInt("ViewPosType",(int)ShipViewPosType.OCEAN);

        OnStart();       
        PlayerAction.GetInstance().isRegisterPlayer = true;
        // The time scale is set to 1 only after OnStart has started the battle.
        battleController.SetFightTimeScale(1);
    
        
    }

    public  void StartPlot()
    {
        GameObject go =ResManager.LoadExist(Config.PanelPath + Config.PlotPanel) as GameObject;
        NGUITools.AddChild(PanelManager.GetInstance().baseWindow.gameObject,go);
    }

    //开始新手演示
    IEnumerator StartGuide() 
    {
        // Both loops check every 0.1 seconds and stop as soon as the player is gone, and the null
        // check below then skips the guide.
        while (FightPanel.GetInstance() == null && GameManager.GetInstance().GetPlayer() != null) 
        {
            yield return new WaitForSeconds(0.1f);
        }
        // Waits for the first guide button and assumes GuideBtn_list has at least one slot.
        while (GameManager.GetInstance().GetPlayer() != null && FightPanel.GetInstance().GuideBtn_list[0] == null) 
        {
            yield return new WaitForSeconds(0.1f);
        }
        if (GameManager.GetInstance().GetPlayer() != null)
        {
            GuideController guideController = (GuideController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.GUIDE);
            guideController.DoGuide(GuideType.UseSkill);
        }
    }
}
