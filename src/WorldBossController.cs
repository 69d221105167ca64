/*
 * Keeps the client-side world boss state and the player's chosen boss team. The state covers
 * timers, damage, rank, rewards, ranking pages and lists, and the boss and captain ids. Most
 * fields are public and are filled and read by other classes; for example, the fight balance panel
 * reads DamageValue, MyRank and EndBattleRewardList. The team lives in ShipOnTeamList. CheckTeam
 * rebuilds it either from per-player PlayerPrefs keys or from the ship house's regular team.
 * ChangeShipToFree, ChangeShipPos and ChangeShipToWar edit one slot, set the "SetBossTeam" flag,
 * rewrite the per-slot keys and refresh the current panel. GetEnemyList builds the boss as a
 * single NPC warship.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WorldBossController : IHandler
{
	/// <summary>
	/// Waiting is explicitly 1, so Fight takes the value 2.
	/// </summary>
	public enum BossState
	{
		Waiting = 1,
		Fight
	}

	/// <summary>
	/// Set only by Init.
	/// </summary>
	private Player player;

	public string KillerName;

	public int CountNum;

	public MyTime AliveTime;

	public MyTime StartTime;

	public MyTime ApplyTopTime;

	public MyTime ApplyDamageTime;

	public short AddPercent;

	public WorldBossPlayer MySelf;

	public WorldBossPlayer RankPlayerMySelf;

	public WorldBossGuild RankGuildMySelf;

	public int DamageValue;

	public int MyRank;

	public int GuildRewardNum;

	public int GuildGoldNum;

	public bool CanKillBoss;

	public float BossHp;

	public int mFireNum;

	public int fFireNum;

	public int PlayerRankPageNum;

	public int PlayerRankPageMaxNum;

	public int GuildRankPageNum;

	public int GuildRankPageMaxNum;

	public int BossId;

	public int CaptainId;

	public byte nationId;

	public WorldBossGuild CurGuild;

	public BossState State;

	public List<RewardData> EndBattleRewardList;

	public List<RewardData> KillBossRewardList;

	public List<BossDamageData> damageList;

	/// <summary>
	/// Indexed by team position, and a null entry marks an empty slot. After a rebuild from saved
	/// keys it has exactly five entries; otherwise it has one entry per ship house team position.
	/// </summary>
	public List<AbsWarship> ShipOnTeamList;

	public List<WorldBossPlayer> RankPlayerList;

	public List<WorldBossGuild> RankGuildList;

	public List<WorldBossPlayer> MainPlayerList;

	public List<WorldBossGuild> MainGuildList;

	public List<RewardData> RewardList;

	public List<WorldBossPlayer> MemberList;

	/// <summary>
	/// Looked up through GameManager on every access rather than cached; the `as` cast yields null
	/// if the registered handler is of another type.
	/// </summary>
	private WarshipController warshipController => GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.WARSHIP) as WarshipController;

	private ShipHouseController shiphouseController => GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.ShipHouse) as ShipHouseController;

	private OfficerHandler captainController => GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.Officer) as OfficerHandler;

	/// <summary>
	/// Every list starts empty rather than null, so callers can iterate before any data arrives.
	/// </summary>
	public WorldBossController()
	{
		KillerName = string.Empty;
		CountNum = 5;
		State = BossState.Waiting;
		MySelf = new WorldBossPlayer();
		RankPlayerMySelf = new WorldBossPlayer();
		RankGuildMySelf = new WorldBossGuild();
		EndBattleRewardList = new List<RewardData>();
		KillBossRewardList = new List<RewardData>();
		damageList = new List<BossDamageData>();
		ShipOnTeamList = new List<AbsWarship>();
		RankPlayerList = new List<WorldBossPlayer>();
		RankGuildList = new List<WorldBossGuild>();
		MainPlayerList = new List<WorldBossPlayer>();
		MainGuildList = new List<WorldBossGuild>();
		RewardList = new List<RewardData>();
		MemberList = new List<WorldBossPlayer>();
	}

	public HandlerType GetHanderType()
	{
		return HandlerType.WorldBoss;
	}

	public void Init(Player oPlayer)
	{
		player = oPlayer;
	}

	public bool IsEnd()
	{
		return true;
	}

	public OfficerInfo GetCaptain()
	{
		return OfficerPool.GetInfo(CaptainId);
	}

	/// <summary>
	/// Looks up the info by BossId and runs Init with nationId on every call, so both ids must be
	/// set before this is called.
	/// </summary>
	public WorldBossInfo GetBossInfo()
	{
		WorldBossInfo worldBossInfo = WarshipPool.GetWorldBossInfo(BossId);
		worldBossInfo.Init(nationId);
		return worldBossInfo;
	}

	/// <summary>
	/// Creates the boss warship from the boss info's warshipInfo with default units and marks it as
	/// an NPC. Its captain is built from CaptainId with all default spells. The returned list
	/// always holds exactly this one ship.
	/// </summary>
	public List<AbsWarship> GetEnemyList()
	{
		WarshipInfo warshipInfo = GetBossInfo().warshipInfo;
		AbsWarship absWarship = warshipController.NewWarShip(warshipInfo.id, null, warshipInfo);
		absWarship.GetUnitCollection().InitDefaultUnit();
		absWarship.isNPC = true;
		Officer officer = captainController.NewOfficer(1, CaptainId);
		officer.AddAllDefaultSpell();
		absWarship.SetCaptain(officer);
		List<AbsWarship> list = new List<AbsWarship>();
		list.Add(absWarship);
		return list;
	}

	public void Relive(bool IsPay)
	{
	}

	/// <summary>
	/// Unity's integer Random.Range excludes the upper bound, so fFireNum ends up between 2 and 9.
	/// </summary>
	public void RandomFire()
	{
		fFireNum = UnityEngine.Random.Range(2, 10);
	}

	/// <summary>
	/// Empties slot pos unless that would leave the team with no ships, then saves all slots and
	/// refreshes the panel.
	/// </summary>
	public void ChangeShipToFree(int pos, int id)
	{
		int num = 0;
		foreach (AbsWarship shipOnTeam in ShipOnTeamList)
		{
			if (shipOnTeam == null)
			{
				num++;
			}
		}
		// Refuses when all but one slot are already null; for example, with 5 slots of which 4 are
		// null, 5 - 1 == 4, so the tip is shown and the last ship stays.
		if (ShipOnTeamList.Count - 1 == num)
		{
			TipManager.GetInstance().ShowTip(27317, null, null, null, null);
			return;
		}
		// CheckTeam only tests whether this key exists, so writing it switches later rebuilds from
		// the ship house team to the saved slot keys.
		PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "SetBossTeam", 100);
		AbsWarship warship = warshipController.GetWarship(id);
		ShipOnTeamList[pos] = null;
		List<int> list = new List<int>();
		// A slot key holds the ship id, or 0 for an empty slot, which CheckTeam reads back as
		// null.
		for (int i = 0; i < 5; i++)
		{
			if (ShipOnTeamList[i] != null)
			{
				list.Add(ShipOnTeamList[i].id);
				PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "WorldBossTeam" + i, ShipOnTeamList[i].id);
			}
			else
			{
				list.Add(0);
				PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "WorldBossTeam" + i, 0);
			}
		}
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	/// <summary>
	/// Clears and refills the team, so slot indexes always match the current source.
	/// </summary>
	public void CheckTeam()
	{
		ShipOnTeamList.Clear();
		if (PlayerPrefs.HasKey(GameManager.GetInstance().GetPlayer().id + "SetBossTeam"))
		{
			for (int i = 0; i < 5; i++)
			{
				// PlayerPrefs.GetInt returns 0 for a missing key, so an unsaved slot is rebuilt as
				// empty.
				int @int = PlayerPrefs.GetInt(GameManager.GetInstance().GetPlayer().id + "WorldBossTeam" + i);
				if (@int != 0)
				{
					AbsWarship warship = warshipController.GetWarship(@int);
					ShipOnTeamList.Add(warship);
				}
				else
				{
					ShipOnTeamList.Add(null);
				}
			}
			return;
		}
		List<ShipTeamPos> teamList = shiphouseController.WarShipTeam.TeamList;
		for (int j = 0; j < teamList.Count; j++)
		{
			ShipTeamPos shipTeamPos = teamList[j];
			ShipOnTeamList.Add(shipTeamPos.ship);
		}
	}

	/// <summary>
	/// Wraps every slot, including empty ones, with its index as pos, so the caller sees fixed
	/// positions.
	/// </summary>
	public List<ShipTeamPos> GetShipOnTeam()
	{
		List<ShipTeamPos> list = new List<ShipTeamPos>();
		for (int i = 0; i < ShipOnTeamList.Count; i++)
		{
			ShipTeamPos item = new ShipTeamPos
			{
				pos = (byte)i,
				ship = ShipOnTeamList[i]
			};
			list.Add(item);
		}
		return list;
	}

	/// <summary>
	/// Returns every warship from GetWarshipList(true) that is not in any team slot, sorted with
	/// AbsWarship's default comparison.
	/// </summary>
	public List<AbsWarship> GetShipFree()
	{
		List<AbsWarship> warshipList = warshipController.GetWarshipList(true);
		List<AbsWarship> list = new List<AbsWarship>();
		foreach (AbsWarship item in warshipList)
		{
			if (!ShipOnTeamList.Contains(item))
			{
				list.Add(item);
			}
		}
		list.Sort();
		return list;
	}

	/// <summary>
	/// Swaps the two slots through a temporary; equal positions leave the team unchanged. It then
	/// saves every slot.
	/// </summary>
	public void ChangeShipPos(int pos1, int pos2)
	{
		PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "SetBossTeam", 100);
		AbsWarship absWarship = ShipOnTeamList[pos2];
		ShipOnTeamList[pos2] = ShipOnTeamList[pos1];
		ShipOnTeamList[pos1] = absWarship;
		for (int i = 0; i < ShipOnTeamList.Count; i++)
		{
			if (ShipOnTeamList[i] != null)
			{
				PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "WorldBossTeam" + i, ShipOnTeamList[i].id);
			}
			else
			{
				PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "WorldBossTeam" + i, 0);
			}
		}
		PanelManager.GetInstance().RefrushCurrentPanel();
	}

	/// <summary>
	/// Overwrites slot pos with ship. The ship previously in that slot leaves the team and shows up
	/// again in GetShipFree.
	/// </summary>
	public void ChangeShipToWar(AbsWarship ship, int pos)
	{
		PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "SetBossTeam", 100);
		ShipOnTeamList[pos] = ship;
		for (int i = 0; i < ShipOnTeamList.Count; i++)
		{
			if (ShipOnTeamList[i] != null)
			{
				PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "WorldBossTeam" + i, ShipOnTeamList[i].id);
			}
			else
			{
				PlayerPrefs.SetInt(GameManager.GetInstance().GetPlayer().id + "WorldBossTeam" + i, 0);
			}
		}
		PanelManager.GetInstance().RefrushCurrentPanel();
	}
}
