/*
 * A carrier launch point that replaces a cannon's shell fire with aircraft. FireShell chooses
 * targets through the ship's target filter, works out attack and rage per aircraft, and starts
 * NewAircraft, which spawns one aircraft per target 0.2 s apart. SpellFireShell launches spell
 * aircraft one at a time, waiting for each to reach Leave and for its shell to finish moving
 * before starting the next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class AircraftTakeoffPoint : Cannon
{
    /// <summary>
    /// Targets come from the filter over the friendly and enemy fleets, not from the target
    /// argument.
    /// </summary>
    public override void FireShell(WarShip target, bool isHit, bool isCrit)
    {
        if (unitData != null)
        {
            List<AbsWarship> targetList = TargetFilterManager.GetInstance().Filter(
                belongTo.shipData.warshipInfo.targetFilterType, belongTo.
                shipData, belongTo.shipData.GetFightCorps().GetShipList(),
                belongTo.shipData.GetFightCorps().GetEnemyFightCorps().GetShipList());

            var p = belongTo.shipData.GetFightProperty();
            float atk = p.atk;

            // The 130 rage of a shot is split across the ship's main cannons and launch points.
            // For example, 130 over 2 gives 65.
            float rageAddValue = 130;
            int count = belongTo.shipData.GetMainCannonAndPosCount();
            rageAddValue = rageAddValue / (float)count;

            // cvCarryAtkPercent is in ten-thousandths, so 5000 halves attack. A single target is
            // listed twice so two aircraft attack it, each with half the rage, which keeps the
            // total at 65 in the example. Other target counts keep full attack and full rage per
            // aircraft.
            if (targetList.Count == 2)
            {
                atk = atk * belongTo.shipData.warshipInfo.cvCarryAtkPercent / 10000;
            }
            else if (targetList.Count == 1)
            {
                targetList.Add(targetList[0]);
                atk = atk * belongTo.shipData.warshipInfo.cvCarryAtkPercent / 10000;
                rageAddValue = rageAddValue / 2;
            }

            float tUnitDamage = 0;

            UnitDamageInfo unitDamageInfo = UnitPool.GetUnitDamageInfo(unitData.GetType(), unitData.info.lv);
            tUnitDamage = unitDamageInfo.damage;
            StartCoroutine(NewAircraft(targetList, atk, rageAddValue, tUnitDamage, isHit, isCrit));
        }
    }


    public IEnumerator NewAircraft(List<AbsWarship> targetList, float atk, float rageAddValue, float tUnitDamage, bool isHit, bool isCrit)
    {
        // Launches one aircraft per list entry, waiting 0.2 s between launches.
        for (int i = 0; i < targetList.Count; i++)
        {
            Vector3 dir = transform.forward;


            FightProperty ballFightProperty = new FightProperty();
            ballFightProperty.atk = atk;

            Aircraft aircraft = BulletController.Instance.GetAircraft(unitData.info.model, gameObject.transform.position, dir);
            aircraft.ship = belongTo;
            aircraft.SetFightProperty(ballFightProperty);
            aircraft.isDamage = isHit;
            aircraft.IsCrit = isCrit;
            // This is set before ReStart, which reads it. False keeps normal aircraft out of spell
            // mode and frozen during pauses.
            aircraft.isSpellBall = false;
            aircraft.target = targetList[i].shipView.gameObject;

            aircraft.ReStart();

            // On a hit, rage is granted at launch rather than on impact. A crit multiplies attack
            // by critHurt in ten-thousandths (15000 gives 1.5 times) and adds 15 more rage.
            if (isHit)
            {
                belongTo.shipData.AddRageValue(rageAddValue);
                ballFightProperty.atk = atk + UnityEngine.Random.Range(0, 1f);
                if (isCrit)
                {
                    ballFightProperty.atk = ballFightProperty.atk * (belongTo.shipData.GetFightProperty().critHurt / 10000f);
                    belongTo.shipData.AddRageValue(15);
                }
            }

            aircraft.unitDamage = tUnitDamage;
            yield return new WaitForSeconds(0.2f);
        }
    }

    public override IEnumerator SpellFireShell(WarShip target, float atk, int count, int time, bool isSpellView = false, bool isRandomSpell = false)
    {
        for (int i = 0; i < count; i++)
        {
            Vector3 dir = transform.forward;


            FightProperty ballFightProperty = new FightProperty();
            ballFightProperty.atk = atk;

            // Each spell aircraft starts i units further along the launch point's forward axis,
            // and all of them are forced to hit and crit.
            Aircraft aircraft = BulletController.Instance.GetAircraft(unitData.info.model, gameObject.transform.position + i * this.transform.forward, dir);
            aircraft.ship = belongTo;
            aircraft.SetFightProperty(ballFightProperty);
            aircraft.isDamage = true;
            aircraft.IsCrit = true;
            aircraft.isSpellBall = true;
            aircraft.isRandomSpell = isRandomSpell;
            aircraft.target = target.gameObject;

            aircraft.ReStart();

            // Runs in sequence: wait until this aircraft drops its shell and enters Leave, then
            // step that shell every frame with UpdateMove until it returns true or the aircraft
            // clears it. Only then does the camera shake and the next aircraft launch. A destroyed
            // Unity object compares equal to null, which ends both loops.
            while (aircraft != null && aircraft.state != AircraftState.Leave)
            {
                yield return 1;
            }
            while (aircraft != null && aircraft.curCanball != null)
            {
                if (aircraft.curCanball.UpdateMove())
                {
                    break;
                }
                yield return 1;
            }
            CameraControl.Instance.StartShake(5, 300, 0.5f);
        }
        yield return new WaitForSeconds(0.2f);
    }
}
