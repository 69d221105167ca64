/*
 * Shows one leaderboard row for any of five record kinds: ranking, arena, climbing, military and
 * peak arena player data. SetItemValue stores the given record in its matching private field,
 * clears the other four and calls Refresh. Refresh reads whichever field is set, switches on the
 * matching section object, fills its labels, then draws the shared icon, name and rank badge.
 * OnClick reads the same field to send a check request for that player, so nothing is sent until
 * SetItemValue has matched a record.
 */
using UnityEngine;

public class RankItem : MonoBehaviour
{
    public UITexture icon;
    public UILabel labName;
    public UILabel labLevel;
    public UILabel labFightPower;
    public UILabel labFightUnion;
    public UILabel labGuankaCount;
    public UILabel labGuankaStar;
    public UILabel labAlliance;
    public UILabel labArenaFightPower;
	public UILabel labExploit;
    public UILabel labTitle;
    public UILabel labUnion;
    public UILabel labMilitrayRank;
    public UILabel labMilitaryExploit;

    /// <summary>
    /// Refresh shows only one badge at a time: sprTop3 for ranks 1 to 3, sprTop9 for ranks 4 to 9
    /// and sprTop50 for every rank of 10 and above; bg is shown only with sprTop3.
    /// </summary>
    public UISprite sprTop3;
    public UILabel sprTop9;
    public UILabel sprTop50;
    public UISprite bg;
    /// <summary>
    /// Section roots; Refresh activates the one that fits the current data and deactivates the
    /// others.
    /// </summary>
    public GameObject FightPowerObj;
    public GameObject GuanKaStarObj;
    public GameObject ArenaObj;
	public GameObject ClibingTowerObj;
    public GameObject MilitaryRankObj;

    /// <summary>
    /// At most one of these five fields is non-null after SetItemValue; Refresh and OnClick test
    /// them in turn and act on the first that is set.
    /// </summary>
    private RankData rankData;
    private ArenaPlayerInfo arenaPlayerInfo;
    private PeakArenaPlayerInfo peakarenaPlayerInfo;
    /// <summary>
    /// Resolved through the game manager on every access rather than cached.
    /// </summary>
    private RankController rankController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Rank) as RankController;
        }
    }
    private PeakArenaController peakarenaController
    {
        get
        {
            return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.PeakArena) as PeakArenaController;
        }
    }
    private ClimbingPlayerInfo climbingPlayerInfo;
    private MilitaryPlayerData militaryPlayerData;

    /// <summary>
    /// Takes an untyped value so any row kind can be passed in. The matching branch clears the
    /// other four fields, so Refresh and OnClick cannot read data left from an earlier kind. A
    /// value of any other type, including null, matches no branch: the fields keep their old values
    /// and Refresh redraws the previous row.
    /// </summary>
    public void SetItemValue(object item)
    {
        if (item is RankData)
        {
            rankData = (RankData)item;
            arenaPlayerInfo = null;
            peakarenaPlayerInfo = null;
            climbingPlayerInfo = null;
            militaryPlayerData = null;
        }
        else if (item is ArenaPlayerInfo)
        {
            arenaPlayerInfo = (ArenaPlayerInfo)item;
            rankData = null;
            peakarenaPlayerInfo = null;
            climbingPlayerInfo = null;
            militaryPlayerData = null;
        }
        else if (item is ClimbingPlayerInfo)
        {
            climbingPlayerInfo = (ClimbingPlayerInfo)item;
            rankData = null;
            peakarenaPlayerInfo = null;
            arenaPlayerInfo = null;
            militaryPlayerData = null;
        }
        else if (item is MilitaryPlayerData)
        {
            militaryPlayerData = (MilitaryPlayerData)item;
            rankData = null;
            peakarenaPlayerInfo = null;
            arenaPlayerInfo = null;
            climbingPlayerInfo = null;
        }
        else if (item is PeakArenaPlayerInfo)
        {
            peakarenaPlayerInfo = (PeakArenaPlayerInfo)item;
            rankData = null;
            arenaPlayerInfo = null;
            climbingPlayerInfo = null;
            militaryPlayerData = null;
        }
        Refresh();
    }

    /// <summary>
    /// Returns only the ranking record, so arena, climbing, military and peak arena rows give null
    /// here.
    /// </summary>
    public object GetItemValue() {return rankData;}

    public void Refresh()
    {
        // Defaults used when no field is set: rank 0, icon 0, an empty name and level 0, which
        // gives the label "[b] Lv.0" and no badge.
        int rankNum = 0;
        int iconId = 0;
        string name = string.Empty;
        int level = 0;
        if (rankData != null)
        {
            iconId = rankData.playerIconId;
            name = rankData.playerName;
            level = rankData.playerLevel;
            rankNum = rankData.rank;
            // Ranking records carry their own category; only fight power and stage star have a
            // section here.
            switch (rankData.rankType)
            {
                case RankType.FightPower:
                    NGUITools.SetActive(FightPowerObj.gameObject, true);
                    NGUITools.SetActive(GuanKaStarObj.gameObject, false);
                    NGUITools.SetActive(ArenaObj.gameObject, false);
				NGUITools.SetActive(ClibingTowerObj.gameObject, false);
                NGUITools.SetActive(MilitaryRankObj, false);
                    
                    labFightPower.text = rankData.fightPower.ToString();
                
                // Concatenating with string.Empty turns a null union name into an empty string.
                labFightUnion.text = string.Empty + rankData.unionName;
                    break;
                case RankType.GuanKaStar:
                    NGUITools.SetActive(FightPowerObj.gameObject, false);
                    NGUITools.SetActive(GuanKaStarObj.gameObject, true);
                    NGUITools.SetActive(ArenaObj.gameObject, false);
				NGUITools.SetActive(ClibingTowerObj.gameObject, false);
                NGUITools.SetActive(MilitaryRankObj, false);
                    
                    labGuankaCount.text = rankData.guankaCount.ToString();
                    labGuankaStar.text = rankData.guankaStar.ToString();
                    break;
                // Any other category leaves the section objects and their labels as the previous
                // data left them.
                default:
                    break;
            }
        }
        else if (arenaPlayerInfo != null)
        {
            NGUITools.SetActive(FightPowerObj.gameObject, false);
            NGUITools.SetActive(GuanKaStarObj.gameObject, false);
            NGUITools.SetActive(ArenaObj.gameObject, true);
            NGUITools.SetActive(ClibingTowerObj.gameObject, false);
            NGUITools.SetActive(MilitaryRankObj, false);

            iconId = arenaPlayerInfo.playerIcon;
            name = arenaPlayerInfo.playerName;
            level = arenaPlayerInfo.playerLevel;
            rankNum = arenaPlayerInfo.playerRanking;

            labAlliance.text = string.Empty + arenaPlayerInfo.playerAllianceName;
            labArenaFightPower.text = arenaPlayerInfo.playerFightPower.ToString();
        }
		else if(climbingPlayerInfo != null)
		{
            NGUITools.SetActive(FightPowerObj.gameObject, false);
            NGUITools.SetActive(GuanKaStarObj.gameObject, false);
            NGUITools.SetActive(ArenaObj.gameObject, false);
            NGUITools.SetActive(MilitaryRankObj, false);
            NGUITools.SetActive(ClibingTowerObj.gameObject, true);

            iconId = climbingPlayerInfo.playerIconId;
            name = climbingPlayerInfo.playerName;
            level = climbingPlayerInfo.playerLevel;
            rankNum = climbingPlayerInfo.playerRanking;
           
            labExploit.text = climbingPlayerInfo.exploit.ToString();
            labTitle.text = climbingPlayerInfo.title.GetTip();
        }
        else if (militaryPlayerData != null)
        {
            NGUITools.SetActive(FightPowerObj.gameObject, false);
            NGUITools.SetActive(GuanKaStarObj.gameObject, false);
            NGUITools.SetActive(ArenaObj.gameObject, false);
            NGUITools.SetActive(ClibingTowerObj.gameObject, false);
            NGUITools.SetActive(MilitaryRankObj, true);

            iconId = militaryPlayerData.playerIcon;
            name = militaryPlayerData.playerName;
            level = militaryPlayerData.playerLv;
            rankNum = militaryPlayerData.playerRanking;

            labUnion.text = militaryPlayerData.unionName;
            labMilitrayRank.text = militaryPlayerData.militaryRankInfo.militaryName;
            labMilitaryExploit.text = militaryPlayerData.currentExploit.ToString();
        }
        else if (peakarenaPlayerInfo != null)
        {
            NGUITools.SetActive(FightPowerObj.gameObject, false);
            NGUITools.SetActive(GuanKaStarObj.gameObject, false);
            // Peak arena rows reuse the arena section and its two labels, so both kinds are drawn
            // the same way.
            NGUITools.SetActive(ArenaObj.gameObject, true);
            NGUITools.SetActive(ClibingTowerObj.gameObject, false);
            NGUITools.SetActive(MilitaryRankObj, false);

            iconId = peakarenaPlayerInfo.playerIcon;
            name = peakarenaPlayerInfo.playerName;
            level = peakarenaPlayerInfo.playerLevel;
            rankNum = peakarenaPlayerInfo.playerRanking;

            labAlliance.text = string.Empty + peakarenaPlayerInfo.playerAllianceName;
            labArenaFightPower.text = peakarenaPlayerInfo.playerFightPower.ToString();
        }

        // For example icon id 12 loads "Icon/" + Config.PlayerIconPath + "icon12"; Resources.Load
        // returns null for a missing asset, so the icon then gets a null texture.
        icon.mainTexture = Resources.Load("Icon/" + Config.PlayerIconPath + "icon" + iconId) as Texture;
        // Name and level share one label behind NGUI's bold tag, and labLevel is always emptied.
        labName.text = "[b]" + name + " Lv." + level;
        labLevel.text = string.Empty;

        // Rank 2 sets the second medal and background, rank 7 shows "[b]7" in sprTop9, and rank 15
        // shows "[b]15" in sprTop50.
        if (rankNum < 4)
        {
            sprTop50.gameObject.SetActive(false);
            sprTop9.gameObject.SetActive(false);
            sprTop3.gameObject.SetActive(true);
            bg.gameObject.SetActive(true);
            // Negative ranks also enter this branch but match no case, so the medal and background
            // keep their previous sprite names.
            switch (rankNum)
            {
                case 1:
                    sprTop3.spriteName = "jskh_05";
                    bg.spriteName = "paihangbang_mc1";
                    break;
                case 2:
                    sprTop3.spriteName = "jskh_06";
                    bg.spriteName = "paihangbang_mc2";
                    break;
                case 3: 
                    sprTop3.spriteName = "jskh_07";
                    bg.spriteName = "paihangbang_mc3";
                    break;
            }

            // Rank 0, the default when no data is set, also hides the medal and background, so no
            // badge is shown.
            if (rankNum == 0)
            {
                sprTop3.gameObject.SetActive(false);
                bg.gameObject.SetActive(false);
            }
        }
        else if (rankNum < 10)
        {
            bg.gameObject.SetActive(false);
            sprTop50.gameObject.SetActive(false);
            sprTop3.gameObject.SetActive(false);
            sprTop9.gameObject.SetActive(true);
            sprTop9.text = "[b]" + rankNum.ToString();
        }
        else
        {
            bg.gameObject.SetActive(false);
            sprTop3.gameObject.SetActive(false);
            sprTop9.gameObject.SetActive(false);
            sprTop50.gameObject.SetActive(true);
            sprTop50.text = "[b]" + rankNum.ToString();
        }
    }

    /// <summary>
    /// NGUI sends this message when the row is clicked. Each branch stores the selected player id
    /// on the rank controller before sending the request. Ranking, military and climbing rows pass
    /// 2 as the first argument, and arena rows pass 1. The test order differs from Refresh, which
    /// has no effect because at most one field is set.
    /// </summary>
    void OnClick()
    {
        if (rankData != null)
        {
            // Only ranking rows also store the whole record as Curdata.
            rankController.Curdata = rankData;
            rankController.CheckPlayerId = rankData.id;
            RankAction.GetInstance().ApplyCheckPlayer(2, rankData.id);
        }
        else if(arenaPlayerInfo != null)
        {
            rankController.CheckPlayerId = arenaPlayerInfo.playerId;
            RankAction.GetInstance().ApplyCheckPlayer(1, arenaPlayerInfo.playerId);
        }
        else if (militaryPlayerData != null)
        {
            rankController.CheckPlayerId = militaryPlayerData.playerId;
            RankAction.GetInstance().ApplyCheckPlayer(2, militaryPlayerData.playerId);
        }
        else if (climbingPlayerInfo != null)
        {
            rankController.CheckPlayerId = climbingPlayerInfo.playerId;
            RankAction.GetInstance().ApplyCheckPlayer(2, climbingPlayerInfo.playerId);
        }
        else if (peakarenaPlayerInfo != null)
        {
            rankController.CheckPlayerId = peakarenaPlayerInfo.playerId;
            // Peak arena rows request the enemy fleet through PeakArenaAction and then set
            // peakarenarank to 1 on the peak arena controller.
            PeakArenaAction.GetInstance().ApplyCheckEnemyFleet(peakarenaPlayerInfo.playerId);
            peakarenaController.peakarenarank = 1;
        }
    }
}
