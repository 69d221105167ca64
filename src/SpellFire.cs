/*
 * Nine DrivingSpell subclasses each implement UseSpell as a Unity coroutine that plays one active
 * skill for a warship. Every class except SpellRandomShot first raises warShip.IsUseSpell, waits
 * on ReadySpell, and does the rest only when IsSussceReady is true. It then shows the captain,
 * gets targets from TargetFilterManager using spellInfo.targetRange, and either fires main-cannon
 * shells or applies buffs. When battleController.isSpellView is on and the caster is on the Self
 * team, camera sequences run between shots, and UpdateCannonBall and ReSetCamera run at the end.
 * The shell-firing classes also update the shared AdvancedShellController counters for the
 * caster's team once per cast.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Fires one shell at each of the first two targets, ordered by team position, with a separate
/// horizontal camera shot per target on the player's side.
/// </summary>
public class SpellHengPai : DrivingSpell
{
    public SpellHengPai()
    {
    }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList,
        List<AbsWarship> enemyWarshipList)
    {
        // IsUseSpell stays true through the ready stage and the whole attack, and is cleared at
        // the end whether or not the ready stage succeeded.
        myShip.warShip.IsUseSpell = true;
        // ReadySpell runs on the ship's own MonoBehaviour; its result is read back from the
        // inherited IsSussceReady flag, not from the coroutine.
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));
        if (IsSussceReady)
        {
            // The boolean tells the battle controller whether the caster belongs to the player's
            // camp; EndUseSkill below gets the same value.
            battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self, myShip);
            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));
            var targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList,
                enemyWarshipList);
            // sortType is set on the AbsWarship type rather than on an instance, so it also
            // decides how any later Sort of warships compares until something changes it again. It
            // must be set before Sort so the first two entries are the two lowest team positions.
            AbsWarship.sortType = AbsWarship.SortType.PosInTeam;
            targetList.Sort();
            var damageFightProperty = GetDamage(myShip);
            var mainCannon = myShip.warShip.GetMainCannon();
            // This bool is copied once and passed to the shells, UpdateCannonBall, ReSetCamera and
            // EndUseSkill, so they all see the value read here. The camera checks at 28 and 42
            // read the controller field again.
            var isSpellView = battleController.isSpellView;
            if (battleController.isSpellView && myShip.warShip.team == FightCamp.Self)
            {
                // Index 0 frames the first target and cannon before any shell is fired, and the
                // coroutine waits for that camera move to finish.
                yield return GameManager.GetInstance().StartCoroutine(
                    CameraControl.Instance.HorizontalAttack2(myShip.warShip, targetList, mainCannon, 0));
            }
            ShowTarget(targetList);
            if (targetList.Count > 0)
            { 
                // The shell coroutine is started but not awaited. The one-second wait that follows
                // gives it time to land before the hit effect plays. Enemy casters pass false for
                // the view flag, so only the player's shots use the spell view.
                GameManager.GetInstance().StartCoroutine(
                    mainCannon[0].SpellFireShell(targetList[0].warShip, damageFightProperty.atk, 1, 1, myShip.warShip.team==FightCamp.Self?isSpellView:false));
                yield return new WaitForSeconds(1.0f);
                CameraControl.Instance.ShowSpellBeHit();
                if (targetList.Count > 1)
                {  
                    if (battleController.isSpellView && myShip.warShip.team == FightCamp.Self)
                    {
                        yield return GameManager.GetInstance().StartCoroutine(
                            CameraControl.Instance.HorizontalAttack2(myShip.warShip, targetList, mainCannon, 1));
                    }
                    // 1 % mainCannon.Count picks cannon 1 when the ship has two or more main
                    // cannons, and cannon 0 again when it has exactly one (1 % 1 = 0).
                    GameManager.GetInstance().StartCoroutine(
                        mainCannon[1 % mainCannon.Count].SpellFireShell(targetList[1].warShip, damageFightProperty.atk,
                            1, 1, myShip.warShip.team==FightCamp.Self? isSpellView:false));
                    yield return new WaitForSeconds(1.0f);
                    CameraControl.Instance.ShowSpellBeHit();
                }
                
                // Advanced-shell accounting runs once per cast, after the shots. On the player's
                // side it needs both spare shells and shellSwitch on. For example, myFireCount 2
                // with myShellCount 3 sets playerCanUse and raises the count to 3, and the next
                // cast then clears playerCanUse.
                if (myShip.warShip.team == FightCamp.Self)
                {
                    if (advancedShellController.myFireCount < advancedShellController.myShellCount &&
                        advancedShellController.shellSwitch)
                    {
                        advancedShellController.playerCanUse = true;
                        advancedShellController.myFireCount++;
                        Debug.LogError(advancedShellController.myFireCount + "  +++++++++++++");
                    }
                    else
                    {
                        advancedShellController.playerCanUse = false;
                        // no代表无法发射
                    }
                }

                // The enemy branch checks only enemyFireCount against enemyShellCount; shellSwitch
                // plays no part here.
                if (myShip.warShip.team == FightCamp.Enemy)
                {
                    if (advancedShellController.enemyFireCount < advancedShellController.enemyShellCount)
                    {
                        advancedShellController.enemyCanUse = true;
                        advancedShellController.enemyFireCount++;
                        Debug.LogError(advancedShellController.enemyFireCount + "  ---------------");
                        
                    }
                    else
                    {
                        advancedShellController.enemyCanUse = false;
                        // no代表无法发射
                    }
                }
            }
            // This half-second pause runs even when no target was found, so the cast still takes
            // time before the camera is reset.
            yield return new WaitForSeconds(0.5f);
            if (isSpellView && myShip.warShip.team == FightCamp.Self)
            {
                // UpdateCannonBall only runs for the player's ship in spell view, and it finishes
                // before the camera reset begins.
                yield return GameManager.GetInstance().StartCoroutine(UpdateCannonBall(myShip,targetList));
            }
            // ReSetCamera gets the view flag captured at 27, so it knows whether the spell camera
            // was used.
            yield return GameManager.GetInstance().StartCoroutine(ReSetCamera(myShip, targetList,false,isSpellView));
            battleController.EndUseSkill(myShip.warShip.team == FightCamp.Self, isSpellView);
            // The ready flag is cleared so the next UseSpell must pass ReadySpell again.
            IsSussceReady = false;
        }

        myShip.warShip.IsUseSpell = false;
    }

    /// <summary>
    /// Looks the handler up through GameManager on every access, so each read and increment in
    /// UseSpell goes to the player's current AdvancedShell handler. The explicit cast throws if
    /// that handler is of another type.
    /// </summary>
    private AdvancedShellController advancedShellController
    {
        get => (AdvancedShellController) GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AdvancedShell);
    }
}

/// <summary>
/// Buffs the filtered targets and plays a spanner effect and a sound on the caster. It has no
/// camera work and no StartUseSkill or EndUseSkill calls.
/// </summary>
public class SpellHuanManHuiFu : DrivingSpell
{
    public SpellHuanManHuiFu()
    {
    }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList,
        List<AbsWarship> enemyWarshipList)
    {
        // As in the other spells, the flag covers the ready stage and is cleared at 134 even if
        // readying fails.
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));
        if (IsSussceReady)
        {
            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));
            var targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList,
                enemyWarshipList);
            // Buffs are applied right after filtering; no damage is computed in this spell.
            AddBuffToTarget(myShip, targetList);
            IsSussceReady = false;
            // Play returns a SelfDisappear handle; the handle is kept so its lifetime can be
            // matched to the buff below.
            SelfDisappear effect = EffectController.instance.Play(EffectConfig.Spanner, Quaternion.identity,
                myShip.shipView.transform.position, myShip.shipView.gameObject, false);
            List<BuffInfo> buffList = spellInfo.GetBuffList();
            // A null or empty buff list leaves the effect with whatever lifetime Play gave it.
            if (buffList != null && buffList.Count > 0)
            {
                // The effect lasts as long as the first buff. For example, a durationTime of 5
                // keeps the spanner visible for 5.
                effect.lifetime = buffList[0].durationTime;
            }

            MusicManager.instance.Play(AudioConfig.JiaXue, myShip.shipView.transform);
        }

        myShip.warShip.IsUseSpell = false;
    }
}

/// <summary>
/// Fires a single awaited shell from the first main cannon at the first target, with no spell-view
/// camera; the end of the skill is reported with the view flag false.
/// </summary>
public class SpellJuJiZhiHuiTa : DrivingSpell
{
    public SpellJuJiZhiHuiTa()
    {
    }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList,
        List<AbsWarship> enemyWarshipList)
    {
        // Set before ReadySpell and cleared at 174 on both the ready and the not-ready path.
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));
        if (IsSussceReady)
        {
            battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self, myShip);
            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));
            var targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList,
                enemyWarshipList);

            ShowTarget(targetList);
            var damageFightProperty = GetDamage(myShip);
            var mainCannon = myShip.warShip.GetMainCannon();
            // An empty target list skips firing, but the hit effect and EndUseSkill below still
            // run.
            if (targetList.Count > 0)
            {
                // The i < 1 bound makes this loop run at most once, and not at all when the ship
                // has no main cannon.
                for (int i = 0; i < mainCannon.Count && i < 1; i++)
                {
                    // Unlike most spells here, the shell coroutine is awaited, so the 0.5-second
                    // pause and hit effect start only after the shell finishes.
                    yield return GameManager.GetInstance().StartCoroutine(
                        mainCannon[i].SpellFireShell(targetList[0].warShip, damageFightProperty.atk, 1, 1, false));
                }
            }

            yield return new WaitForSeconds(0.5f);
            CameraControl.Instance.ShowSpellBeHit();
            // The view flag is passed as false, and there is no ReSetCamera call, because this
            // spell never switches to the spell camera.
            battleController.EndUseSkill(myShip.warShip.team == FightCamp.Self, false);
            IsSussceReady = false;
        }

        myShip.warShip.IsUseSpell = false;
    }
}

/// <summary>
/// Fires one shell per target in filter order, cycling through the main cannons, with a hit effect
/// after each 0.4-second gap and no camera sequence.
/// </summary>
public class SpellKongXi : DrivingSpell
{
    public SpellKongXi()
    {
    }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList,
        List<AbsWarship> enemyWarshipList)
    {
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));
        if (IsSussceReady)
        {
            battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self, myShip);
            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));
            var targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList,
                enemyWarshipList);

            ShowTarget(targetList);
            var damageFightProperty = GetDamage(myShip);
            var mainCannon = myShip.warShip.GetMainCannon();
            // Shells are not awaited, so each target's shot overlaps the previous one. Five
            // targets take about 2 seconds of waits before the final 0.5-second pause.
            for (int i = 0; i < targetList.Count; i++)
            {
                GameManager.GetInstance().StartCoroutine(
                    mainCannon[i % mainCannon.Count].SpellFireShell(targetList[i].warShip, damageFightProperty.atk, 1, 1,
                        false));
                yield return new WaitForSeconds(0.4f);
                CameraControl.Instance.ShowSpellBeHit();
            }

            yield return new WaitForSeconds(0.5f);
            // The view flag is false here too, because KongXi runs no spell-view camera sequence.
            battleController.EndUseSkill(myShip.warShip.team == FightCamp.Self, false);
            IsSussceReady = false;
        }

        myShip.warShip.IsUseSpell = false;
    }
}

/// <summary>
/// Same flow as SpellHuanManHuiFu: buff the targets, play the spanner effect and the sound on the
/// caster. The effect keeps the lifetime Play gives it.
/// </summary>
public class SpellLiJiHuiFu : DrivingSpell
{
    public SpellLiJiHuiFu()
    {
    }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList,
        List<AbsWarship> enemyWarshipList)
    {
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));
        if (IsSussceReady)
        {
            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));
            var targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList,
                enemyWarshipList);

            // IsSussceReady is cleared right after the buffs are applied, before the effect and
            // sound start.
            AddBuffToTarget(myShip, targetList);
            IsSussceReady = false;
            EffectController.instance.Play(EffectConfig.Spanner, Quaternion.identity,
                myShip.shipView.transform.position, myShip.shipView.gameObject, false);
            MusicManager.instance.Play(AudioConfig.JiaXue,  myShip.shipView.transform);
        }

        myShip.warShip.IsUseSpell = false;
    }
}

/// <summary>
/// Fires spellInfo.fireTimes shells from the first main cannon at the first target, 0.8 seconds
/// apart. On the player's side it plays a multi-shot camera sequence.
/// </summary>
public class SpellMultipleShot : DrivingSpell
{
    public SpellMultipleShot()
    {
    }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList,
        List<AbsWarship> enemyWarshipList)
    {
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));
        if (IsSussceReady)
        {
            battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self, myShip);
            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));
            var targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList,
                enemyWarshipList);
             // The captured flag decides the shell view, UpdateCannonBall and ReSetCamera. The
             // check on the next line reads the controller field directly.
             var isSpellView = battleController.isSpellView;
            if (battleController.isSpellView && myShip.warShip.team == FightCamp.Self)
            {
                // The camera sequence gets fireTimes, so it can frame the same number of shots the
                // loop below fires.
                yield return GameManager.GetInstance().StartCoroutine(
                    CameraControl.Instance.OneCannonMultiShot(myShip.warShip,
                        targetList, spellInfo.fireTimes));
            }

            ShowTarget(targetList);
            var damageFightProperty = GetDamage(myShip);
            var mainCannon = myShip.warShip.GetMainCannon();
            if (targetList.Count > 0)
            {
                // A fireTimes of 3 gives three shells at target 0 and 2.4 seconds of waits. A
                // value of 0 fires nothing, but the shell accounting below still runs.
                for (int i = 0; i < spellInfo.fireTimes; i++)
                {

                    GameManager.GetInstance().StartCoroutine(
                        mainCannon[0].SpellFireShell(targetList[0].warShip, damageFightProperty.atk, 1, 1, myShip.warShip.team==FightCamp.Self && isSpellView));
                    yield return new WaitForSeconds(0.8f);
                    CameraControl.Instance.ShowSpellBeHit();
                }

                {
                    // The accounting runs once per cast, not once per shell, so a multi-shot cast
                    // still uses one advanced-shell charge.
                    if (myShip.warShip.team == FightCamp.Self)
                    {
                        if (advancedShellController.myFireCount < advancedShellController.myShellCount &&
                            advancedShellController.shellSwitch)
                        {
                            advancedShellController.playerCanUse = true;
                            advancedShellController.myFireCount++;
                            Debug.LogError(advancedShellController.myFireCount + "  +++++++++++++");
                            
                        }
                        else
                        {
                            advancedShellController.playerCanUse = false;
                            // no代表无法发射
                        }
                    }

                    if (myShip.warShip.team == FightCamp.Enemy)
                    {
                        if (advancedShellController.enemyFireCount < advancedShellController.enemyShellCount)
                        {
                            advancedShellController.enemyCanUse = true;
                            advancedShellController.enemyFireCount++;
                            Debug.LogError(advancedShellController.enemyFireCount + "  ---------------");
                            
                        }
                        else
                        {
                            advancedShellController.enemyCanUse = false;
                            // no代表无法发射
                        }
                    }
                }
            }

            // Here UpdateCannonBall runs before the closing half-second pause, while SpellHengPai
            // pauses first.
            if (isSpellView && myShip.warShip.team == FightCamp.Self)
            {
                yield return GameManager.GetInstance().StartCoroutine(UpdateCannonBall(myShip,targetList));
            }
            yield return new WaitForSeconds(0.5f);
            yield return GameManager.GetInstance().StartCoroutine(ReSetCamera(myShip, targetList,false, isSpellView));
            battleController.EndUseSkill(myShip.warShip.team == FightCamp.Self, isSpellView);
            IsSussceReady = false;
        }

        myShip.warShip.IsUseSpell = false;
    }

    private AdvancedShellController advancedShellController
    {
        get => (AdvancedShellController) GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AdvancedShell);
    }
}

/// <summary>
/// Fires a three-shot volley at the first target plus one extra shot per additional target. When
/// the filter marks a random pick, the extra shots go to the second target with a different damage
/// entry.
/// </summary>
public class SpellMultipleShotPlusOneRandom : DrivingSpell
{
    public SpellMultipleShotPlusOneRandom()
    {
    }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList,
        List<AbsWarship> enemyWarshipList)
    {
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));
        if (IsSussceReady)
        {
            battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self, myShip);
            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));
            var targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList,
                enemyWarshipList);
            AbsWarship randomOne = null;
            // The filter can return a null entry. When one is present, the last element is kept as
            // randomOne, then List.Remove takes out the first null only.
            if (targetList.Contains(null))
            {
                randomOne = targetList[targetList.Count - 1];
                targetList.Remove(null);
            }

            // Entry 0 of the buff-effect list gives the volley damage, and entry 1 is swapped in
            // for shots at the random target.
            var buffEffectList = GetBuffEffectInfoByTypeList(1);
            FightProperty damageFightProperty = GetDamageByBuff(myShip, buffEffectList[0]);
            var mainCannon = myShip.warShip.GetMainCannon();
            var isSpellView = battleController.isSpellView;
            if (battleController.isSpellView && myShip.warShip.team == FightCamp.Self)
            {
                // The camera sequence frames the whole filtered list and finishes before
                // ShowTarget highlights the targets.
                yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.OneCannonThreeShot2(myShip.warShip,
                    targetList));
            }

            ShowTarget(targetList);
            // Three shots plus one per target beyond the first. One target gives 3 shots, two give
            // 4, three give 5.
            int fireCount = 3 + targetList.Count - 1;
            // shipIndex picks which target each shot hits. It starts at 0 and only changes once
            // the random branch below is taken.
            int shipIndex = 0;
            if (targetList.Count > 0)
            {
                for (int i = 0; i < fireCount; i++)
                {
                    // This is checked only from the fourth shot on, which needs at least two
                    // targets. With two targets and randomOne equal to the second, shots 0-2 hit
                    // target 0 with entry-0 damage and shot 3 hits target 1 with entry-1 damage.
                    // If randomOne is not the second target, all shots stay on target 0.
                    if (i >= 3 && randomOne != null && randomOne.Equals(targetList[1]))
                    {
                        damageFightProperty = GetDamageByBuff(myShip, buffEffectList[1]);
                        if (battleController.isSpellView && myShip.warShip.team == FightCamp.Self)
                        {
                            // The camera move to cannon 1 % mainCannon.Count is replayed for each
                            // shot that takes this branch, so with three targets it runs before
                            // both shot 3 and shot 4.
                            yield return GameManager.GetInstance().StartCoroutine(
                                CameraControl.Instance.HorizontalAttack2(myShip.warShip, targetList, mainCannon,
                                    1 % mainCannon.Count));
                        }

                        shipIndex = 1;
                    }

                    // i % mainCannon.Count cycles cannons across all shots. With two cannons,
                    // shots 0-3 come from cannons 0, 1, 0, 1.
                    GameManager.GetInstance().StartCoroutine(
                        mainCannon[i % mainCannon.Count].SpellFireShell(targetList[shipIndex].warShip,
                            damageFightProperty.atk, 1, 1, myShip.warShip.team==FightCamp.Self && isSpellView));
                    yield return new WaitForSeconds(1.0f);
                    CameraControl.Instance.ShowSpellBeHit();
                }
                
                {
                    // The advanced-shell counters move once per cast, however many shots were
                    // fired.
                    if (myShip.warShip.team == FightCamp.Self)
                    {
                        if (advancedShellController.myFireCount < advancedShellController.myShellCount &&
                            advancedShellController.shellSwitch)
                        {
                            advancedShellController.playerCanUse = true;
                            advancedShellController.myFireCount++;
                            Debug.LogError(advancedShellController.myFireCount + "  +++++++++++++");
                            
                        }
                        else
                        {
                            advancedShellController.playerCanUse = false;
                            // no代表无法发射
                        }
                    }

                    if (myShip.warShip.team == FightCamp.Enemy)
                    {
                        if (advancedShellController.enemyFireCount < advancedShellController.enemyShellCount)
                        {
                            advancedShellController.enemyCanUse = true;
                            advancedShellController.enemyFireCount++;
                            Debug.LogError(advancedShellController.enemyFireCount + "  ---------------");
                            
                        }
                        else
                        {
                            advancedShellController.enemyCanUse = false;
                            // no代表无法发射
                        }
                    }
                }
            }
            yield return new WaitForSeconds(0.5f);

            // UpdateCannonBall runs only for the player's caster in spell view, after the
            // half-second pause at 435.
            if (isSpellView && myShip.warShip.team == FightCamp.Self)
            {
                yield return GameManager.GetInstance().StartCoroutine(UpdateCannonBall(myShip,targetList));
            }
            yield return GameManager.GetInstance().StartCoroutine(ReSetCamera(myShip, targetList,false, isSpellView));
            battleController.EndUseSkill(myShip.warShip.team == FightCamp.Self, isSpellView);
            IsSussceReady = false;
        }

        myShip.warShip.IsUseSpell = false;
    }

    private AdvancedShellController advancedShellController
    {
        get => (AdvancedShellController) GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AdvancedShell);
    }
}

/// <summary>
/// Fires one awaited shell from the first main cannon at the first target, with a single-shot
/// camera sequence on the player's side, then updates the advanced-shell counters.
/// </summary>
public class SpellPoJiaDan : DrivingSpell
{
    public SpellPoJiaDan()
    {
    }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList,
        List<AbsWarship> enemyWarshipList)
    {
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));
        if (IsSussceReady)
        {
            battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self, myShip);
            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));
            var targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList,
                enemyWarshipList);
            var isSpellView = battleController.isSpellView;
            if (battleController.isSpellView && myShip.warShip.team == FightCamp.Self)
            {
                // The one-shot camera sequence finishes before the targets are highlighted and the
                // shell is fired.
                yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.OneCannonOneShot2(myShip.warShip,
                    targetList));
            }

            ShowTarget(targetList);
            var damageFightProperty = GetDamage(myShip);
            var mainCannon = myShip.warShip.GetMainCannon();
            if (targetList.Count > 0)
            {
                // The i < 1 bound gives at most one shot, and none when the ship has no main
                // cannon.
                for (int i = 0; i < mainCannon.Count && i < 1; i++)
                {
                    // The shell is awaited, so the hit effect on the next statement plays only
                    // once the shell coroutine has finished.
                    yield return GameManager.GetInstance().StartCoroutine(
                        mainCannon[i].SpellFireShell(targetList[0].warShip, damageFightProperty.atk, 1, 1, myShip.warShip.team==FightCamp.Self?isSpellView:false));
                }
                
                // Played without a wait, right after the awaited shell completes.
                CameraControl.Instance.ShowSpellBeHit();
                {
                    if (myShip.warShip.team == FightCamp.Self)
                    {
                        if (advancedShellController.myFireCount < advancedShellController.myShellCount &&
                            advancedShellController.shellSwitch)
                        {
                            advancedShellController.playerCanUse = true;
                            advancedShellController.myFireCount++;
                            Debug.LogError(advancedShellController.myFireCount + "  +++++++++++++");
                            
                        }
                        else
                        {
                            advancedShellController.playerCanUse = false;
                            // no代表无法发射
                        }
                    }

                    if (myShip.warShip.team == FightCamp.Enemy)
                    {
                        if (advancedShellController.enemyFireCount < advancedShellController.enemyShellCount)
                        {
                            advancedShellController.enemyCanUse = true;
                            advancedShellController.enemyFireCount++;
                            Debug.LogError(advancedShellController.enemyFireCount + "  ---------------");
                            
                        }
                        else
                        {
                            advancedShellController.enemyCanUse = false;
                            // no代表无法发射
                        }
                    }
                }
            }

            if (isSpellView && myShip.warShip.team == FightCamp.Self)
            {
                yield return GameManager.GetInstance().StartCoroutine(UpdateCannonBall(myShip,targetList));
            }
            // A one-second pause before the camera reset, the longest closing pause among the
            // single-target spells.
            yield return new WaitForSeconds(1.0f);
            yield return GameManager.GetInstance().StartCoroutine(ReSetCamera(myShip, targetList,false, isSpellView));
            battleController.EndUseSkill(myShip.warShip.team == FightCamp.Self, isSpellView);
            IsSussceReady = false;
        }

        myShip.warShip.IsUseSpell = false;
    }

    private AdvancedShellController advancedShellController
    {
        get => (AdvancedShellController) GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AdvancedShell);
    }
}

/// <summary>
/// Fires at every target in team-position order, 0.1 seconds apart, then applies this spell's buffs
/// without extra damage and waits 1.5 seconds before the camera reset.
/// </summary>
public class SpellQunTiPaoJi : DrivingSpell
{
    public SpellQunTiPaoJi()
    {
    }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList,
        List<AbsWarship> enemyWarshipList)
    {
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));
        if (IsSussceReady)
        {
            battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self, myShip);
            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));
            var targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList,
                enemyWarshipList);
            // The static sort mode is set right before Sort, so shots go out in team-position
            // order.
            AbsWarship.sortType = AbsWarship.SortType.PosInTeam;
            targetList.Sort();
            var mainCannon = myShip.warShip.GetMainCannon();
            var isSpellView = battleController.isSpellView;
            if (battleController.isSpellView && myShip.warShip.team == FightCamp.Self)
            {
                // AttackAllEnemy2 frames all targets at once starting from cannon 0, so the loop
                // below adds no per-target camera moves.
                yield return GameManager.GetInstance().StartCoroutine(CameraControl.Instance.AttackAllEnemy2(myShip.warShip,
                    targetList, mainCannon, 0));
            }

            ShowTarget(targetList);
            var damageFightProperty = GetDamage(myShip);
            FightPanel panel = PanelManager.GetInstance().GetPanel(Config.FightPanel) as FightPanel;
            // Each shell is started without being awaited and the gap is only 0.1 seconds, so the
            // shots fly together. This spell plays no ShowSpellBeHit.
            for (int i = 0; i < targetList.Count; i++)
            {
                GameManager.GetInstance().StartCoroutine(
                    mainCannon[i % mainCannon.Count].SpellFireShell(targetList[i].warShip, damageFightProperty.atk, 1,
                        1, false));
                yield return new WaitForSeconds(0.1f);
            }

            {
                if (myShip.warShip.team == FightCamp.Self)
                {
                    if (advancedShellController.myFireCount < advancedShellController.myShellCount &&
                        advancedShellController.shellSwitch)
                    {
                        advancedShellController.playerCanUse = true;
                        advancedShellController.myFireCount++;
                        Debug.LogError(advancedShellController.myFireCount + "  +++++++++++++");
                        
                    }
                    else
                    {
                        advancedShellController.playerCanUse = false;
                        // no代表无法发射
                    }
                }

                if (myShip.warShip.team == FightCamp.Enemy)
                {
                    if (advancedShellController.enemyFireCount < advancedShellController.enemyShellCount)
                    {
                        advancedShellController.enemyCanUse = true;
                        advancedShellController.enemyFireCount++;
                        Debug.LogError(advancedShellController.enemyFireCount + "  ---------------");
                        
                    }
                    else
                    {
                        advancedShellController.enemyCanUse = false;
                        // no代表无法发射
                    }
                }
            }
            // Buffs are applied after all shells have been started, and do not wait for them to
            // land.
            AddBuffToTargetNoDamage(myShip, targetList);
            // The 1.5-second wait gives the overlapping shells time to land before ReSetCamera.
            yield return new WaitForSeconds(1.5f);


            yield return GameManager.GetInstance().StartCoroutine(ReSetCamera(myShip, targetList, false, isSpellView));
            battleController.EndUseSkill(myShip.warShip.team == FightCamp.Self, isSpellView);
            IsSussceReady = false;
        }

        myShip.warShip.IsUseSpell = false;
    }

    private AdvancedShellController advancedShellController
    {
        get => (AdvancedShellController) GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AdvancedShell);
    }
}

/// <summary>
/// Fires one shell at the first filtered target right away. It skips ReadySpell, the captain
/// display, the camera sequences and the start/end skill calls, and it still updates the
/// advanced-shell counters.
/// </summary>
public class SpellRandomShot : DrivingSpell
{
    public SpellRandomShot()
    {
    }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList,
        List<AbsWarship> enemyWarshipList)
    {
        // Filtering runs as soon as the coroutine is first advanced, because nothing is yielded
        // before it.
        var targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList,
            enemyWarshipList);
        var damageFightProperty = GetDamage(myShip);
        var mainCannon = myShip.warShip.GetMainCannon();
        ShowTarget(targetList);
        if (targetList.Count > 0)
        {
            // Crit is rolled once, against the first target only.
            var isCrit = myShip.CheckCrit(targetList[0]);
            // On a crit, critHurt is read in units of 1/10000. With atk 200 and critHurt 15000,
            // the shot deals 200 * 15000 / 10000 = 300.
            float atk = isCrit ? damageFightProperty.atk * myShip.GetFightProperty().critHurt / 10000f : damageFightProperty.atk;
        if(myShip != null){
            // Each cast that finds a target adds 130 rage to the caster. With no target, no rage
            // is added.
            myShip.AddRageValue(130);
        }
        // The shell is started but not awaited, and gets the crit-adjusted atk plus an extra true
        // argument that the other spells do not pass.
        GameManager.GetInstance().StartCoroutine(
                mainCannon[0].SpellFireShell(targetList[0].warShip, atk, 1, 1, false, true));
            
            {
                // Same per-team accounting as the other shell spells, done once per shot here
                // because each cast fires one shell.
                if (myShip.warShip.team == FightCamp.Self)
                {
                    if (advancedShellController.myFireCount < advancedShellController.myShellCount &&
                        advancedShellController.shellSwitch)
                    {
                        advancedShellController.playerCanUse = true;
                        advancedShellController.myFireCount++;
                        Debug.LogError(advancedShellController.myFireCount + "  +++++++++++++");
                        
                    }
                    else
                    {
                        advancedShellController.playerCanUse = false;
                        // no代表无法发射
                    }
                }

                if (myShip.warShip.team == FightCamp.Enemy)
                {
                    if (advancedShellController.enemyFireCount < advancedShellController.enemyShellCount)
                    {
                        advancedShellController.enemyCanUse = true;
                        advancedShellController.enemyFireCount++;
                        Debug.LogError(advancedShellController.enemyFireCount + "  ---------------");
                        
                    }
                    else
                    {
                        advancedShellController.enemyCanUse = false;
                        // no代表无法发射
                    }
                }
            }
        }
        // Every step above runs before the first yield, so the whole shot happens on the
        // coroutine's first step and the caller resumes at once.
        yield break;
    }

    /// <summary>
    /// Looked up fresh on each access, as in the other spell classes.
    /// </summary>
    private AdvancedShellController advancedShellController
    {
        get => (AdvancedShellController) GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AdvancedShell);
    }
}

/// <summary>
/// Fires one shell per target in team-position order, 1 second apart. On the player's side each
/// target gets its own vertical camera shot.
/// </summary>
public class SpellShuPai : DrivingSpell
{
    public SpellShuPai()
    {
    }

    public override IEnumerator UseSpell(AbsWarship myShip, List<AbsWarship> myWarshipList,
        List<AbsWarship> enemyWarshipList)
    {
        // IsUseSpell covers the ready stage and all per-target camera moves, and is cleared at
        // 792.
        myShip.warShip.IsUseSpell = true;
        yield return myShip.warShip.StartCoroutine(ReadySpell(myShip));
        if (IsSussceReady)
        {
            battleController.StartUseSkill(myShip.warShip.team == FightCamp.Self, myShip);
            yield return GameManager.GetInstance().StartCoroutine(ShowCaptain(myShip));
            var targetList = TargetFilterManager.GetInstance().Filter(spellInfo.targetRange, myShip, myWarshipList,
                enemyWarshipList);
            // Sort mode and sort are set before the first camera call, so camera index i and
            // targetList[i] in the loop refer to the same ship.
            AbsWarship.sortType = AbsWarship.SortType.PosInTeam;
            targetList.Sort();
            var damageFightProperty = GetDamage(myShip);
            var mainCannon = myShip.warShip.GetMainCannon();
            var isSpellView = battleController.isSpellView;
            if (battleController.isSpellView && myShip.warShip.team == FightCamp.Self)
            {
                // The camera shot for index 0 plays before ShowTarget, so the first target is
                // framed before the highlight.
                yield return GameManager.GetInstance().StartCoroutine(
                    CameraControl.Instance.VerticalAttack2(myShip.warShip, targetList, mainCannon, 0));
            }

            ShowTarget(targetList);
            for (int i = 0; i < targetList.Count; i++)
            {
                // i != 0 skips the first target, whose camera shot already ran at 728. Each later
                // target gets its own shot before firing.
                if (battleController.isSpellView && myShip.warShip.team == FightCamp.Self && i != 0)
                {
                    yield return GameManager.GetInstance().StartCoroutine(
                        CameraControl.Instance.VerticalAttack2(myShip.warShip, targetList, mainCannon, i));
                }

                // Cannons cycle by i % mainCannon.Count. The shell is not awaited, and the
                // one-second wait below spaces the hit effects.
                GameManager.GetInstance().StartCoroutine(
                    mainCannon[i % mainCannon.Count].SpellFireShell(targetList[i].warShip, damageFightProperty.atk, 1,
                        1, myShip.warShip.team==FightCamp.Self?isSpellView:false));
                yield return new WaitForSeconds(1.0f);
                CameraControl.Instance.ShowSpellBeHit();
            }

            {
                // The accounting happens once after all targets have been shot, not once per
                // target.
                if (myShip.warShip.team == FightCamp.Self)
                {
                    if (advancedShellController.myFireCount < advancedShellController.myShellCount &&
                        advancedShellController.shellSwitch)
                    {
                        advancedShellController.playerCanUse = true;
                        advancedShellController.myFireCount++;
                        Debug.LogError(advancedShellController.myFireCount + "  +++++++++++++");
                        
                    }
                    else
                    {
                        advancedShellController.playerCanUse = false;
                        // no代表无法发射
                    }
                }

                if (myShip.warShip.team == FightCamp.Enemy)
                {
                    if (advancedShellController.enemyFireCount < advancedShellController.enemyShellCount)
                    {
                        advancedShellController.enemyCanUse = true;
                        advancedShellController.enemyFireCount++;
                        Debug.LogError(advancedShellController.enemyFireCount + "  ---------------");
                        
                    }
                    else
                    {
                        advancedShellController.enemyCanUse = false;
                        // no代表无法发射
                    }
                }
            }
            yield return new WaitForSeconds(0.5f);
            // As in SpellHengPai, UpdateCannonBall follows the closing half-second pause and runs
            // only for the player's caster in spell view.
            if (isSpellView && myShip.warShip.team == FightCamp.Self)
            {
                yield return GameManager.GetInstance().StartCoroutine(UpdateCannonBall(myShip, targetList));
            }
            yield return GameManager.GetInstance().StartCoroutine(ReSetCamera(myShip, targetList, false, isSpellView));
            battleController.EndUseSkill(myShip.warShip.team == FightCamp.Self, isSpellView);
            IsSussceReady = false;
        }

        myShip.warShip.IsUseSpell = false;
    }

    private AdvancedShellController advancedShellController
    {
        get => (AdvancedShellController) GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AdvancedShell);
    }
}
