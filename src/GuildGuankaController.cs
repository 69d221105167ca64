/*
 * Client-side state for the guild dungeon: the stage list, the stage now shown, rankings, member
 * reward records, the six treasure-box cards and the enemy ships of a fight. Panels read and
 * change these public fields directly. Init resets stage states and the card list before IsEnd
 * reports true. Stages are created by id the first time GetGuankaData asks for them. Enemy ships
 * are built through the warship handler, so their captains can be derived later.
 */
using System.Collections.Generic;

/// <summary>
/// 军团副本
/// </summary>
public class GuildGuankaController : IHandler
{
    public List<GuildGuankaData> GuankaList = new List<GuildGuankaData>();
    public GuildGuankaData curGuankaData;
    public GuildGuankaData LastGuankaData;
    public List<GuildProgressRankData> ProgressRankList = new List<GuildProgressRankData>();
    public GuildProgressRankData MyGuildProgress;
    public GuildProgressRankData CurRankData;
    public List<GuildProgressMemberData> MemberProgressList = new List<GuildProgressMemberData>();
    public List<GuildGuankaMemberRewardData> MemberRewardList = new List<GuildGuankaMemberRewardData>();
    //宝箱奖励（6张牌）
    public List<RewardData> RewardList = new List<RewardData>();
    public int RewardPos = -1;
    public RewardData KillReward;
    public List<GuildGuankaShip> EnemyShipList = new List<GuildGuankaShip>();
    public int NowPageNum = 1;
    public int MaxPageNum = 1;
    public int ChallengeNum;
    public int RestChallengeNum;
    public int BuyNeedDiaNum;
    public bool IsHaveData;
    /// <summary>
    /// Set only by Init, and IsEnd returns it.
    /// </summary>
    bool initFinish;

    public HandlerType GetHanderType()
    {
        return HandlerType.GuildGuanka;
    }

    public void Init(Player oPlayer)
    {
        ReSetListData();
        initFinish = true;
    }

    public bool IsEnd()
    {
        return initFinish;
    }

    /// <summary>
    /// Returns the stage with this id, or appends a new one with state 0 and hp 100. The list
    /// therefore grows in the order ids are first requested, and the panel's next and previous
    /// buttons move by this list order.
    /// </summary>
    public GuildGuankaData GetGuankaData(int id)
    {
        foreach (GuildGuankaData data in GuankaList)
        {
            if (data.id == id)
            {
                return data;
            }
        }
        GuildGuankaData newData = new GuildGuankaData();
        newData.id = id;
        GuankaList.Add(newData);
        return newData;
    }

    /// <summary>
    /// 重新拉取数据前复位关卡状态和宝箱
    /// </summary>
    public void ReSetListData()
    {
        // Stages stay in the list but are closed (state 0); only their hp is kept.
        foreach (GuildGuankaData data in GuankaList)
        {
            data.State = 0;
        }
        RewardList.Clear();
        // Adds six empty rewards, one per card. The detail view reads RewardList[5], so the list
        // must keep six entries.
        for (int i = 0; i < 6; i++)
        {
            RewardList.Add(new RewardData());
        }
        RewardPos = -1;
    }

    public void AddEnemyShip(int shipId, int pos, int hp)
    {
        WarshipController warshipController = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;
        GuildGuankaShip guankaShip = new GuildGuankaShip();
        // Builds the ship through the warship handler with no extra data, then gives it default
        // units. hp and RestHp start equal, so its damage reads 0 until RestHp is lowered.
        guankaShip.ship = warshipController.NewWarShip(shipId, null, null);
        guankaShip.ship.GetUnitCollection().InitDefaultUnit();
        guankaShip.pos = pos;
        guankaShip.hp = hp;
        guankaShip.RestHp = hp;
        EnemyShipList.Add(guankaShip);
    }

    /// <summary>
    /// 敌舰的舰长
    /// </summary>
    public List<Officer> GetCaptainList(int id)
    {
        List<Officer> list = new List<Officer>();
        OfficerHandler officerHandler = GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;
        foreach (GuildGuankaShip guankaShip in EnemyShipList)
        {
            WarshipInfo info = guankaShip.ship.GetWarshipInfo();
            // Ships with no table info, or with captain 0, add nothing, so the returned list can
            // be shorter than EnemyShipList.
            if (info != null && info.enemyCaptain != 0)
            {
                Officer officer = officerHandler.NewOfficer(info.enemyCaptain, info.enemyCaptain);
                officer.AddAllDefaultSpell();
                list.Add(officer);
            }
        }
        return list;
    }
}
