/*
 * Aims and fires a gun mounted on a ship. FireShell picks an impact point, inside the target's
 * bounds on a hit and outside on a miss, and leads a moving target. RotateAndFire then runs
 * ArtilleryToTarget, which snaps turret and barrel toward the point and waits, followed by
 * ToFireShell, which spawns the shell with attack, crit and rage applied. isReady is cleared while
 * aiming and set again when firing ends, and CanFireShell reads it. SpellFireShell fires a series
 * of skill shells and drives each one until it finishes; the aircraft launch point overrides both
 * fire methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cannon : Unit, IComparable
{
    public Cannon newCannon;

    public bool needBase = false;
    public GameObject cannonBase;

    public ArtilleryType cannonType;

    public Transform CannonBarrel;
    public Animation recoilAnim;
    public Transform[] firePosition;

    /// <summary>
    /// These sight axes are in the ship's local space. NeedLerp rotates their average by the ship's
    /// rotation to get the gun's rest facing.
    /// </summary>
    public Vector3 leftSightAxis;
    public Vector3 righSightAxis;
    private Vector3 leftAxis;
    private Vector3 RighAxis;

    /// <summary>
    /// False from the start of ArtilleryToTarget until the firing coroutine ends.
    /// </summary>
    [HideInInspector]
    public bool isReady = true;

    void Start()
    {
        if (recoilAnim)
        {
            // Builds the recoil clip: the barrel's local z goes back by 0.6 × radius at 0.1 s and
            // returns to zero at 0.5 s. For example, radius 2 gives -1.2.
            var curve = new AnimationCurve(new Keyframe[]
            {
                new Keyframe(0,0),
                new Keyframe(0.1f,-radius*0.6f),
                new Keyframe(0.5f,0),
            });

            var animClip = new AnimationClip();
            animClip.SetCurve("", typeof(Transform), "localPosition.z", curve);
            recoilAnim.AddClip(animClip, "Recoil");
        }

        // Only the three gun unit types are valid; any other type logs an error, but the cannon
        // still runs.
        if (unitType == UnitType.ARCHIBALDGUN || unitType == UnitType.ASSISTGUN || unitType == UnitType.MAINGUN)
        {

        }
        else
        {
            Debug.LogError("unitType of this Cannon can not be " + unitType + "! Please check if it's not assigned!", gameObject);
        }

        if (unitData)
        {
            unitData.Radius = radius;
        }


        isReady = true;
    }

    /// <summary>
    /// Shows or hides every renderer in the subtree by recursing into each child.
    /// </summary>
    public void SetEnable(Transform target, bool enable)
    {
        if (target.renderer)
        {
            target.renderer.enabled = enable;
        }

        for (int i = 0; i < target.childCount; i++)
        {
            SetEnable(target.GetChild(i), enable);
        }
    }

    public override void OnDie()
    {
        if (unitData != null)
        {
            if (belongTo.bloodText)
            {
                belongTo.bloodText.Add("[" + UnitInfo.GetUnitTypeName(unitData.GetType()) + unitData.id + "]" + Config.ConfigString[7], Color.yellow, 1, Vector3.zero, 30);
            }

            var panel = (FightPanel)PanelManager.GetInstance().GetPanel(Config.FightPanel);
            if (panel != null)
            {
                WarShip ship = belongTo;

                // The argument order tells the tip panel which side lost the unit.
                if (ship.team == FightCamp.Friend)
                    panel.fightTips.ShipUnitDestory(ship, null, unitData, false);
                else
                    panel.fightTips.ShipUnitDestory(null, ship, unitData);
            }
            GameObject prefab = ResManager.LoadExist("Prefabs/Cannon/RuinCannon") as GameObject;
            // The ruin replaces the gun under the same parent, scaled from the cannon table entry
            // for this ship at index GetIndex() - 1. The gun object is destroyed only if the ruin
            // prefab loads.
            if (prefab)
            {
                GameObject ruinCannon = Instantiate(prefab, transform.position, transform.rotation) as GameObject;
                ruinCannon.transform.parent = transform.parent;
                ruinCannon.transform.localScale = CannonPool.GetInfo(belongTo.name, GetIndex() - 1).size;
                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// The atkSpeed stat is shots per minute, capped at 50; the result is seconds per shot. For
    /// example, 30 gives 2 s, and 80 is capped to 50, giving 1.2 s.
    /// </summary>
    public float atkSpeed
    {
        get
        {
            //攻击频率（X秒/次）
            float atkSpeed = Mathf.Min(50, belongTo.shipData.GetFightProperty().atkSpeed);
            return 60 / atkSpeed;
        }
    }

    //炮弹速度
    public float shellSpeed
    {
        get
        {
            // Shell speed comes from the bullet entry for this gun. Without unit data or a
            // matching entry, it falls back to 300.
            if (unitData != null)
            {
                if (ArtilleryPool.GetInfo(unitData.GetUnitInfo().gunBulletId) != null)
                {
                    return ArtilleryPool.GetInfo(unitData.GetUnitInfo().gunBulletId).speed;
                }
                else
                {
                    Debug.LogError("CannonBallPool.GetInfo(unitData.GetUnitInfo().gunBulletId) is NULL", gameObject);
                    return 300;
                }
            }
            else
            {
                return 300;
            }
        }
    }

    private bool isObtuseAngle
    {
        get
        {
            // True when the y component of the cross product of the two sight axes is zero or
            // negative.
            return Vector3.Cross(leftSightAxis, righSightAxis).y <= 0 ? true : false;
        }
    }

    public virtual void FireShell(WarShip target, bool isHit, bool isCrit)
    {
        WarShip ship = belongTo;
        Vector3 hitPos;

        if (isHit)
        {
            //在命中的情况下，随机生成炮弹需要发射的目标位置
            hitPos = GetPointInBounds(target);
        }
        else
        {
            //在未命中情况下，出边框随机生成炸弹接触地面的位置
            hitPos = GetPointOutBounds(firePosition[0].position, target, 10);
        }

        var diatanceTmp = 0f;
        // Lead time is the flight time (distance over shellSpeed) plus a quarter of the shot
        // interval, during which the target moves along its forward. For example, 600 units at
        // speed 300 is 2 s, plus 0.25 × 2 s gives 2.5 s, so a target at speed 10 is led 25 units.
        // The turret aims at the unled point, but the shell is fired at endPos.
        if (target.isMoving)
        {
            diatanceTmp = Vector3.Distance(hitPos, this.transform.position) / shellSpeed;
            Vector3 endPos = target.curMoveSpeed * target.transform.forward * ((diatanceTmp) + (atkSpeed * 0.25f)) + hitPos;    //从开火，并且命中结束时的位置
            Vector3 startPos = target.curMoveSpeed * target.transform.forward * (atkSpeed * 0.25f) + hitPos;    //从开火，并且命中结束时的位置

            StartCoroutine(RotateAndFire(hitPos, endPos, isHit, isCrit));
        }
        else
        {
            StartCoroutine(RotateAndFire(hitPos, hitPos, isHit, isCrit));
        }
    }


    /// <summary>
    /// Aiming must finish before the shell is spawned, so the two steps run as nested coroutines in
    /// that order.
    /// </summary>
    public IEnumerator RotateAndFire(Vector3 aimPosition, Vector3 targetPosition, bool isHit, bool isCrit)
    {
        yield return StartCoroutine(ArtilleryToTarget(aimPosition));
        yield return StartCoroutine(ToFireShell(targetPosition, isHit, isCrit));
    }

    public virtual IEnumerator SpellFireShell(WarShip target, float atk, int count, int time, bool isSpellView = false, bool isRandomSpell = false)
    {
        // Spell shots aim at the target's origin rather than at a random point in its bounds.
        Vector3 hitPos = target.transform.position;

        float t = 0f;

        yield return StartCoroutine(ArtilleryToTarget(hitPos));
        if (unitData != null)
        {
            FightProperty ballFightProperty = new FightProperty();
            // Properties start from the bullet entry's CopyTo result, with atk replaced by the
            // skill attack.
            ballFightProperty = ArtilleryPool.GetInfo(unitData.GetUnitInfo().gunBulletId).fightProperty.CopyTo();
            ballFightProperty.atk = atk;

            bool canHitEnemy = true;

            // Velocity is computed once, so every shell in the series flies the same path.
            Vector3 cannonballSpeedTmp = CalShell(firePosition[0].position, hitPos, shellSpeed);

            for (int i = 0; i < count; i++)
            {
                Shell canball;

                canball = BulletController.Instance.GetBullet("cannonBall1_big", firePosition[0].position, cannonballSpeedTmp);

                canball.isDamage = true;
                canball.IsCrit = true;
                canball.SetInfoId(303);
                canball.ship = belongTo;
                canball.isSpellBall = true;
                canball.isRandomSpell = isRandomSpell;
                canball.target = target;
                canball.SetFightProperty(ballFightProperty);

                string effectName = EffectConfig.spellCannon;
                // The muzzle effect sits 3 units from the fire point toward the cannon's centre
                // and points along the shell's velocity.
                EffectController.instance.Play(effectName, Quaternion.LookRotation(cannonballSpeedTmp), firePosition[0].position + (this.transform.position - firePosition[0].position).normalized * 3, gameObject, false);
                if (recoilAnim)
                {
                    recoilAnim.Play("Recoil");
                }
                MusicManager.instance.Play(AudioConfig.spellCannon, transform);
                // The ship rocks toward the side that fired.
                if (belongTo.IsHitLeft(firePosition[0].position))
                {
                    if (belongTo.animBehaviour)
                    {
                        belongTo.animBehaviour.Play("ShakeL");
                    }
                }
                else if (belongTo.animBehaviour)
                {
                    belongTo.animBehaviour.Play("ShakeR");
                }
                iTween.ShakePosition(CameraControl.Instance.ShakeObj, (Vector3.down + Vector3.left) * 4, 0.2f);

                // Each shell is stepped here every frame until UpdateMove returns true, then
                // handed to BulletController.Destroy, so the shells fly one after another.
                while (canball != null && canball.UpdateMove() == false)
                {
                    yield return 1;
                }
                if (canball != null)
                {
                    BulletController.Instance.Destroy(canball.gameObject);
                }
                CameraControl.Instance.StartShake(5, 300, 0.5f);
            }
        }
        // Restores the readiness that ArtilleryToTarget cleared, and does so even when unitData is
        // null.
        isReady = true;

        yield break;
    }

    public string GetBulletModel(int count)
    {
        string model = "cannonBall1";
        // Enemy ships use the enemy variant of the shell model.
        if (belongTo.team == FightCamp.Enemy)
            model += "_enemy";
        return model;
    }

    private Vector3 CalShell(Vector3 firePosition, Vector3 hitPosition, float bulletSpeed)
    {
        // Velocity points straight at the hit point with length bulletSpeed, and t is the
        // straight-line flight time. Lowering y by gravity × t / 2 lets a shell whose vertical
        // acceleration equals gravity reach the hit point's height after t. For example, with t =
        // 2 and gravity -10, the y speed rises by 10.
        float diatance = Vector3.Distance(firePosition, hitPosition);
        Vector3 initialSpeed = (hitPosition - firePosition).normalized;

        float t = diatance / bulletSpeed;

        initialSpeed *= bulletSpeed;
        initialSpeed.y -= GameManager.GetInstance().gravity * t * 0.5f;

        return initialSpeed;
    }

    public IEnumerator ArtilleryToTarget(Vector3 targetPosition)
    {
        float angle_X_org = 0;
        float angle_X_tar = 0;
        Vector3 tarForward = CalShell(firePosition[0].position, targetPosition, shellSpeed);
        // The wait loop below lasts about atkSpeed / 6 seconds; for example, 1.2 s per shot gives
        // 0.2 s.
        float rotateSpeed = 6 / atkSpeed;
        isReady = false;
        Vector3 orgForward = transform.forward;

        float t = 0f;

        if (CannonBarrel)
        {
            angle_X_org = CannonBarrel.localEulerAngles.x;
            // Barrel pitch is the angle between the shot velocity and its horizontal projection.
            // It is negated for upward shots because a negative local x rotation tips a Unity
            // transform's forward upward.
            angle_X_tar = Vector3.Angle(tarForward, new Vector3(tarForward.x, 0, tarForward.z));
        }
        if (tarForward.y > 0)
        {
            angle_X_tar = -angle_X_tar;
        }

        // The turret only yaws: zeroing y keeps it level while the barrel carries the pitch.
        tarForward.y = 0;

        // Turret and barrel snap into place at once; the loop below only delays firing.
        transform.forward = tarForward;
        if (CannonBarrel)
        {
            CannonBarrel.localEulerAngles = new Vector3(angle_X_tar, 0, 0);
        }

        while (t < 1)
        {
            t += Time.deltaTime * rotateSpeed;
            yield return null;
        }

        yield break;
    }

    private bool NeedLerp(Vector3 D, Vector3 T)
    {
        // The rest facing is the average of the two sight axes, in world space. The method returns
        // true when D, the facing and T all turn the same way about y, that is, when the facing
        // lies inside the turn from D to T.
        Vector3 forward = belongTo.transform.rotation * ((leftSightAxis + righSightAxis) * 0.5f);

        if (Vector3.Cross(D, T).y > 0 && Vector3.Cross(D, forward).y > 0 && Vector3.Cross(forward, T).y > 0)
        {
            return true;
        }
        if (Vector3.Cross(D, T).y < 0 && Vector3.Cross(D, forward).y < 0 && Vector3.Cross(forward, T).y < 0)
        {
            return true;
        }
        return false;
    }

    private IEnumerator ToFireShell(Vector3 hitPos, bool isHit, bool isCrit)
    {


        Shell canball = null;

        if (unitData != null)
        {
            //指挥官的攻击力
            float atk = 0f;
            //指挥官攻击增加怒气值
            float rageAddValue = 0F;
            float tUnitDamage = 0;

            FightProperty shipFightProrerty = belongTo.shipData.GetFightProperty();
            int count = belongTo.shipData.GetMainCannonAndPosCount();
            // Ship attack and the 130 rage per volley are shared among its main cannons and
            // positions. For example, 1000 attack over 4 gives 250 per gun and 32.5 rage.
            atk = shipFightProrerty.atk / count;
            rageAddValue = 130f / count;

            UnitDamageInfo unitDamageInfo = UnitPool.GetUnitDamageInfo(unitData.GetType(), unitData.info.lv);
            tUnitDamage = unitDamageInfo.damage;

            bool isBig = belongTo.shipData.fightBuffController.GetFightBuff().IsBigBullet();
            string effectName = EffectConfig.lightCannon;
            string audioName = AudioConfig.spellCannon;
            // Main guns choose effect and sound by barrel count: 1 is light, 2 is medium, and 3 or
            // 4 is heavy. Any other count logs an error and keeps the light effect with the spell
            // sound.
            if (cannonType == ArtilleryType.Main)
            {
                switch (firePosition.Length)
                {
                    case 1:
                        effectName = EffectConfig.lightCannon;
                        audioName = AudioConfig.lightCannon;
                        break;
                    case 2:
                        effectName = EffectConfig.midCannon;
                        audioName = AudioConfig.midCannon;
                        break;
                    case 3:
                        effectName = EffectConfig.heavyCannon;
                        audioName = AudioConfig.heavyCannon;
                        break;
                    case 4:
                        effectName = EffectConfig.heavyCannon;
                        audioName = AudioConfig.heavyCannon;
                        break;
                    default:
                        Debug.LogError("Ship+++" + this.belongTo.name + "火炮发射位置数量不正确", gameObject);
                        break;
                }
            }
            Vector3 cannonballSpeedTmp = CalShell(firePosition[0].position, hitPos, shellSpeed);
            EffectController.instance.Play(effectName, Quaternion.LookRotation(cannonballSpeedTmp), firePosition[0].position, gameObject, false);
            if (recoilAnim)
            {
                recoilAnim.Play("Recoil");
            }
            int audioRand = UnityEngine.Random.Range(1, 4);
            MusicManager.instance.Play(audioName, this.transform);
            // Fires a single shell per shot, from the first fire position.
            for (int i = 0; i < 1; i++)
            {
                FightProperty ballFightProperty = new FightProperty();
                ballFightProperty = ArtilleryPool.GetInfo(unitData.GetUnitInfo().gunBulletId).fightProperty.CopyTo();
                float hit = belongTo.shipData.GetFightProperty().hit - belongTo.hitTarget.shipData.GetFightProperty().dodge;

                hit = hit / 10000f;
                // On a hit, rage is added at firing time and attack gets a random bonus from 0 to
                // 1. A crit multiplies attack by critHurt in ten-thousandths and adds 15 rage.
                if (isHit)
                {
                    belongTo.shipData.AddRageValue(rageAddValue);

                    ballFightProperty.atk = atk + UnityEngine.Random.Range(0, 1f);
                    if (isCrit)
                    {
                        ballFightProperty.atk = ballFightProperty.atk * (belongTo.shipData.GetFightProperty().critHurt / 10000f);
                        isCrit = true;
                        belongTo.shipData.AddRageValue(15);
                    }
                    else
                    {
                        isCrit = false;
                    }
                }

                cannonballSpeedTmp = CalShell(firePosition[i].position, hitPos, shellSpeed);
                //计算炮弹初速度

                //大炮提升子弹大小
                if (isBig)
                {
                    canball = BulletController.Instance.GetBullet(GetBulletModel(firePosition.Length), firePosition[i].position, cannonballSpeedTmp);
                }
                else
                {
                    canball = BulletController.Instance.GetBullet(GetBulletModel(firePosition.Length), firePosition[i].position, cannonballSpeedTmp);
                }

                // Only the ship's first cannon shows misses and carries unitDamage, so a volley
                // from several guns reports these once.
                if (i == 0 && this == belongTo.cannons[0])
                {
                    canball.unitDamage = tUnitDamage;
                    canball.isVisMiss = true;
                }
                else
                {
                    canball.unitDamage = 0;
                    canball.isVisMiss = false;
                }

                canball.IsCrit = isCrit;
                canball.isDamage = isHit;

                canball.SetInfoId(unitData.GetUnitInfo().gunBulletId);
                canball.ship = this.belongTo;
                canball.isSpellBall = false;

                // The shell's target is the ship's hitTarget, not the aim point.
                canball.target = belongTo.hitTarget;
                canball.SetFightProperty(ballFightProperty);

                // A short delay after spawning, before the ship rocks toward the firing side.
                yield return new WaitForSeconds(0.05f);

            }
            if (belongTo.IsHitLeft(firePosition[0].position))
            {
                if (belongTo.animBehaviour)
                {
                    belongTo.animBehaviour.Play("ShakeL");
                }
            }
            else if (belongTo.animBehaviour)
            {
                belongTo.animBehaviour.Play("ShakeR");
            }
        }
        else
        {
            Debug.LogError("没有unitData   " + belongTo.shipData.id);
        }

        // Also runs when unitData is missing, so CanFireShell can return true again.
        isReady = true;
        yield break;
    }

    public bool CanFireShell()
    {
        // Firing needs the gun to be alive and not in the middle of aiming or firing.
        if (!isAlive || !isReady)
            return false;

        return true;
    }

    public Vector3 GetPointInBounds(WarShip target)
    {
        Vector3 externts = target.externts;
        // Picks a random point on the top face of the target's local extents box and converts it
        // to world space. For example, extents (5,2,20) give x within ±5, y at 2 and z within ±20.
        return target.transform.localToWorldMatrix.MultiplyPoint3x4(new Vector3(
            UnityEngine.Random.Range(-externts.x, externts.x), externts.y, UnityEngine.Random.Range(-externts.z, externts.z)));
    }

    public Vector3 GetPointOutBounds(Vector3 firePos, WarShip target, float amount)
    {
        Vector3 dir, point;
        // Picks a random point 1.2 × boundOfMove from the target's origin, in any direction in its
        // local space, so a miss lands around the ship.
        dir = UnityEngine.Random.onUnitSphere * target.boundOfMove * 1.2f;
        point = target.transform.localToWorldMatrix.MultiplyPoint3x4(dir);
        return point;
    }

    public void InitCannon(string model, int id)
    {
        // Applies the cannon table entry for this model and id to this gun.
        CannonXML data = CannonPool.GetInfo(model, id);
        data.SetCannon(this);
    }

    public int CompareTo(object obj)
    {
        Cannon cannon = (Cannon)obj;
        Vector3 pos = cannon.transform.localPosition;
        // Compares the other gun's z with this one's, so sorting puts larger local z first: a at 5
        // and b at 2 gives a before b. obj must be a Cannon, or the cast throws.
        return pos.z.CompareTo(this.transform.localPosition.z);
    }

}
