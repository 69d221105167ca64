/*
 * Shared coroutine steps for an actively cast skill. A cast waits out its ready time in battle
 * time and records whether it can go ahead. It then plays the captain cut-in, marks targets and
 * computes damage from attack, buff effect and captain fate. Afterwards it waits for shells to
 * land and restores the camera. AircraftAttack chains these steps and runs everything after the
 * ready wait only when the ready check succeeds. IsSussceReady and targetShipList are per-instance
 * state, written by one step and read or cleared by later ones.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 主动（驾驶）技能的基类：准备读条、展示船长、计算技能伤害、技能镜头的收尾
/// </summary>
public abstract class DrivingSpell : SpellForPlayer
{
    /// <summary>
    /// 准备成功（读条期间船未沉没、船长未阵亡、未被眩晕、战斗未结束）
    /// </summary>
    public bool IsSussceReady;

    /// <summary>
    /// 开始读条时的战斗已用时间
    /// </summary>
    public float readySpellTime;

    /// <summary>
    /// 本次技能的目标
    /// </summary>
    public List<AbsWarship> targetShipList = new List<AbsWarship>();

    /// <summary>
    /// Looked up from the player on every access.
    /// </summary>
    protected static BattleController battleController
    {
        get { return GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.BATTLE) as BattleController; }
    }

    /// <summary>
    /// 技能读条：等待 spellInfo.ReadyTime 秒的战斗时间
    /// </summary>
    public IEnumerator ReadySpell(AbsWarship myShip)
    {
        // Reset first, so an early exit for a null or dead ship or a missing spellInfo leaves it
        // false.
        IsSussceReady = false;
        if (myShip == null || myShip.isDead || spellInfo == null)
        {
            yield break;
        }
        // Battle time already used: a total of 180 with 150 remaining gives 30.
        readySpellTime = BattleController.BattleTime - battleController.remainingTime.currentTime;
        // Marks the ship as readying this skill. It is cleared afterwards only if it still points
        // here, so a skill set meanwhile is not wiped.
        myShip.readySpell = this;
        float time = 0;
        while (time < spellInfo.ReadyTime)
        {
            if (myShip.isDead || BattleController.gameState == FightStatus.End)
            {
                break;
            }
            // Time advances only in the Battle state, so other states stretch the wait without
            // counting it.
            if (BattleController.gameState == FightStatus.Battle)
            {
                time += Time.deltaTime;
            }
            yield return null;
        }
        if (myShip.readySpell == this)
        {
            myShip.readySpell = null;
        }
        Officer captain = myShip.GetCaptain();
        // Success needs the ship alive, the battle not ended, the captain absent or alive, and the
        // ship not stunned at that moment. A ship with no captain can still succeed.
        IsSussceReady = !myShip.isDead && BattleController.gameState != FightStatus.End
            && (captain == null || !captain.isDead)
            && !myShip.fightBuffController.GetFightBuff().IsXuanYun();
    }

    /// <summary>
    /// 船长释放技能的提示
    /// </summary>
    public IEnumerator ShowCaptain(AbsWarship myShip)
    {
        Officer captain = myShip.GetCaptain();
        FightPanel fightPanel = PanelManager.GetInstance().GetPanel(Config.FightPanel) as FightPanel;
        // The cut-in plays only with a captain, an open fight panel and a ship view; otherwise the
        // step ends at once.
        if (captain != null && fightPanel != null && myShip.shipView != null)
        {
            yield return GameManager.GetInstance().StartCoroutine(fightPanel.UseSpell(captain, this));
        }
    }

    /// <summary>
    /// 标记技能目标
    /// </summary>
    public void ShowTarget(List<AbsWarship> targetList)
    {
        // The list is copied, so later changes to the caller's list do not touch it; ReSetCamera
        // clears this copy. Null entries are kept but get no aim marker.
        targetShipList = new List<AbsWarship>(targetList);
        foreach (AbsWarship target in targetList)
        {
            if (target != null && target.shipView != null && target.shipView.fightBeAimItem != null)
            {
                target.shipView.fightBeAimItem.BeAim();
            }
        }
    }

    /// <summary>
    /// 技能伤害（OneAttack 效果）
    /// </summary>
    public FightProperty GetDamage(AbsWarship myShip)
    {
        // If the skill has no OneAttack effect, null is passed and only the captain bonus changes
        // the attack.
        return GetDamageByBuff(myShip, GetBuffEffectInfoByType(BUFFTYPE.OneAttack));
    }

    /// <summary>
    /// 伤害 = 攻击力 × 万分比 + 固定值，再加船长缘分加成（万分比）
    /// </summary>
    public FightProperty GetDamageByBuff(AbsWarship myShip, BuffEffectInfo info)
    {
        FightProperty damage = new FightProperty();
        float atk = myShip.GetFightProperty().atk;
        if (info != null)
        {
            // The percentage is in ten-thousandths: attack 1000, percentage 15000 and value 200
            // give 1000 × 1.5 + 200 = 1700.
            atk = atk * info.effectPropertyPercent / 10000f + info.effectPropertyValue;
        }
        // The captain fate bonus is also in ten-thousandths: 1700 with 500 gives 1785.
        atk *= 1f + GetCaptainFateForSpellPlus(myShip) / 10000f;
        damage.atk = atk;
        return damage;
    }

    /// <summary>
    /// 等待本船发出的技能炮弹全部落下
    /// </summary>
    public IEnumerator UpdateCannonBall(AbsWarship myShip, List<AbsWarship> targetList)
    {
        float time = 0;
        // Waits at most 5 seconds, even if shells are still flying, and stops at once if the ship
        // object is gone.
        while (time < 5f && myShip.warShip != null && BulletController.Instance.IsFlying(myShip.warShip, true))
        {
            time += Time.deltaTime;
            yield return null;
        }
    }

    /// <summary>
    /// 技能镜头结束：恢复主镜头，显示被隐藏的船
    /// </summary>
    public IEnumerator ReSetCamera(AbsWarship myShip, List<AbsWarship> targetList, bool isHideOther, bool isSpellView)
    {
        // Hidden ships are shown again only when this cast hid them, and the spell camera is
        // cleared only when one was used.
        if (isHideOther && ShipController.Instance != null)
        {
            ShipController.Instance.ShowOtherShip(myShip, targetList);
        }
        if (isSpellView && CameraControl.Instance != null)
        {
            CameraControl.Instance.ClearSpellCamera();
        }
        targetShipList.Clear();
        yield break;
    }

    /// <summary>
    /// 航母技能：舰载机按目标逐个出击（shots 为每个目标的架次）
    /// </summary>
    protected IEnumerator AircraftAttack(AbsWarship myShip, List<AbsWarship> myWarshipList, List<AbsWarship> enemyWarshipList, int shots, bool sortByPos, bool addBuff)
    {
        // Stays true for the whole sequence, including a failed ready wait, and is set back to
        // false at the end either way.
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));
        if (IsSussceReady)
        {
            bool isSelf = myShip.warShip.team == FightCamp.Self;
            battleController.StartUseSkill(isSelf, myShip);
            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));
            List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList, enemyWarshipList);
            targetList.Remove(null);
            if (sortByPos)
            {
                // sortType is static on AbsWarship, so setting it decides how Sort orders the
                // ships, here by their position in the team.
                AbsWarship.sortType = AbsWarship.SortType.PosInTeam;
                targetList.Sort();
            }
            ShowTarget(targetList);
            FightProperty damageFightProperty = GetDamage(myShip);
            List<Cannon> mainCannon = myShip.warShip.GetMainCannon();
            // Targets are handled one after another, each volley finishing before the next starts.
            // Main cannons take turns: 3 targets and 2 cannons use cannons 0, 1, 0. With no main
            // cannon, nothing is fired.
            for (int i = 0; i < targetList.Count && mainCannon.Count > 0; i++)
            {
                yield return GameManager.GetInstance().StartCoroutine(mainCannon[i % mainCannon.Count].SpellFireShell(targetList[i].warShip, damageFightProperty.atk, shots, 1, false, false));
            }
            if (addBuff)
            {
                // The buff is added without damage, after all volleys have finished.
                AddBuffToTargetNoDamage(myShip, targetList);
            }
            yield return new WaitForSeconds(0.5f);
            // Passes false for hiding, since this sequence never hides other ships.
            yield return GameManager.GetInstance().StartCoroutine(ReSetCamera(myShip, targetList, false, battleController.isSpellView));
            battleController.EndUseSkill(isSelf, battleController.isSpellView);
            // Reset so a success from this cast is not reused by the next one.
            IsSussceReady = false;
        }
        myShip.warShip.IsUseSpell = false;
    }
}
