/*
 * Picks skill and attack targets by TargetFilterType from both sides' ship lists. Filter works on
 * living enemies only, except EnemyAll, which passes the full enemy list to its filter and returns
 * that result directly. Several cases start from GetHitTarget, which gives the current live target
 * or else the first living enemy. For types at or above EnemyOnePlusOneRandom, a null separator
 * and one random living enemy are appended, so callers must handle null entries.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 按寻址类型（TargetFilterType）从双方船只中选出技能/攻击目标。
/// “PlusOneRandom” 类型在主目标之后追加 null 分隔和一艘随机敌船。
/// </summary>
public class TargetFilterManager
{
    private static TargetFilterManager instance;

    /// <summary>
    /// 正在手动选择技能目标（DrivingTarget）
    /// </summary>
    public bool IsSelectIng;

    private TargetFilter enemyAll = new TargetFilterEnemyAll();
    private TargetFilter enemyHorizontal = new TargetFilterEnemyHorizontal();

    public static TargetFilterManager GetInstance()
    {
        if (instance == null)
        {
            instance = new TargetFilterManager();
        }
        return instance;
    }

    public List<AbsWarship> Filter(TargetFilterType type, AbsWarship myself, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList)
    {
        // Dead and null enemies are dropped once here, and every case below reuses this list.
        List<AbsWarship> aliveEnemy = Alive(enemyWarshipList);
        List<AbsWarship> list = new List<AbsWarship>();
        switch (type)
        {
            case TargetFilterType.EnemyAll:
                return enemyAll.Filter(myself, myWarshipList, enemyWarshipList);
            case TargetFilterType.EnemyHorizontal:
            case TargetFilterType.EnemyHorizontalPlusOneRandom:
                // The horizontal filter runs only when the ship has a hit target object. Otherwise
                // the first living enemy alone is chosen, and none if no enemy lives.
                if (GetHitTarget(myself, aliveEnemy) != null && myself.warShip != null && myself.warShip.hitTarget != null)
                {
                    list = enemyHorizontal.Filter(myself, myWarshipList, aliveEnemy);
                }
                else if (aliveEnemy.Count > 0)
                {
                    list.Add(aliveEnemy[0]);
                }
                break;
            case TargetFilterType.EnemyVertical:
            case TargetFilterType.EnemyVerticalPlusOneRandom:
                {
                    AbsWarship target = GetHitTarget(myself, aliveEnemy);
                    if (target != null)
                    {
                        list.Add(target);
                        // Positions pair 1 with 3 and 2 with 4, so a target at position 3 adds any
                        // living enemy at position 1. Any other position maps to -1, which matches
                        // no ship, and only the target is returned.
                        int pair = target.posInTeam == 1 ? 3 : target.posInTeam == 3 ? 1 : target.posInTeam == 2 ? 4 : target.posInTeam == 4 ? 2 : -1;
                        list.AddRange(aliveEnemy.FindAll(s => s.posInTeam == pair));
                    }
                }
                break;
            case TargetFilterType.EnemyHpLeast:
            case TargetFilterType.EnemyHpLeastPlusOneRandom:
                AddByHp(list, aliveEnemy, true);
                break;
            case TargetFilterType.EnemyHpMost:
            case TargetFilterType.EnemyHpMostPlusOneRandom:
                AddByHp(list, aliveEnemy, false);
                break;
            case TargetFilterType.Myself:
                list.Add(myself);
                break;
            case TargetFilterType.SelfAll:
                list = Alive(myWarshipList);
                break;
            case TargetFilterType.EnemyRandom:
                if (aliveEnemy.Count > 0)
                {
                    // Unity's int Random.Range excludes the upper bound, so the index runs from 0
                    // to Count - 1.
                    list.Add(aliveEnemy[Random.Range(0, aliveEnemy.Count)]);
                }
                break;
            default:
                {
                    AbsWarship target = GetHitTarget(myself, aliveEnemy);
                    if (target != null)
                    {
                        list.Add(target);
                    }
                }
                break;
        }
        // Depends on enum values: each type at or above EnemyOnePlusOneRandom gets the extra pick,
        // which may repeat a ship already in the list. The null marks where the main targets end.
        if (type >= TargetFilterType.EnemyOnePlusOneRandom && aliveEnemy.Count > 0)
        {
            list.Add(null);
            list.Add(aliveEnemy[Random.Range(0, aliveEnemy.Count)]);
        }
        return list;
    }

    /// <summary>
    /// 按船型筛选，0 表示不限
    /// </summary>
    public List<AbsWarship> FilterShipType(WarshipType type, List<AbsWarship> list)
    {
        // Type 0 returns the same list object, not a copy.
        if ((int)type == 0)
        {
            return list;
        }
        return list.FindAll(s => s != null && s.GetType() == type);
    }

    /// <summary>
    /// 当前攻击目标（活着的），否则第一艘活着的敌船
    /// </summary>
    public AbsWarship GetHitTarget(AbsWarship myself, List<AbsWarship> aliveEnemy)
    {
        // A hit target that is dead or has no ship data falls back to the first living enemy, and
        // to null when none lives.
        if (myself != null && myself.warShip != null && myself.warShip.hitTarget != null)
        {
            AbsWarship target = myself.warShip.hitTarget.shipData;
            if (target != null && !target.isDead)
            {
                return target;
            }
        }
        return aliveEnemy.Count > 0 ? aliveEnemy[0] : null;
    }

    private static void AddByHp(List<AbsWarship> list, List<AbsWarship> aliveEnemy, bool least)
    {
        AbsWarship best = null;
        foreach (AbsWarship s in aliveEnemy)
        {
            // Only a strictly lower (or higher) hp replaces best, so ties keep the earlier ship.
            // With hp 50, 30, 30 and least, the first 30 wins.
            if (best == null || (least ? s.GetMyFightProperty().hp < best.GetMyFightProperty().hp : s.GetMyFightProperty().hp > best.GetMyFightProperty().hp))
            {
                best = s;
            }
        }
        if (best != null)
        {
            list.Add(best);
        }
    }

    /// <summary>
    /// Returns a new list even for null input, so callers can read Count without a null check.
    /// </summary>
    private static List<AbsWarship> Alive(List<AbsWarship> list)
    {
        List<AbsWarship> alive = new List<AbsWarship>();
        if (list != null)
        {
            foreach (AbsWarship s in list)
            {
                if (s != null && !s.isDead)
                {
                    alive.Add(s);
                }
            }
        }
        return alive;
    }
}
