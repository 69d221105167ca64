/*
 * Flies one attack aircraft from its carrier to a target ship and then out of play. A state
 * machine runs every frame: Takeoff climbs away from the carrier, Flying turns level toward the
 * target, Fight dives at it and drops one shell through Damage, and Leave pitches up until the
 * aircraft is handed to BulletController.Destroy. Launchers set ship, target and the flags, then
 * call ReStart. Each frame, speed eases toward a cap and the aircraft moves along its forward
 * axis. While isInSpell is set, the dropped shell is kept in curCanball so a coroutine can drive
 * it.
 */
using UnityEngine;

public class Aircraft : MonoBehaviour
{
    //飞机飞行状态
    public AircraftState state = AircraftState.Takeoff;

    //最大飞行速度
    public float MaxSpeed = 200;
    //现在的飞行速度
    public float CurMaxSpeed = 200;
    //飞行速度
    public float speed;

    /// <summary>
    /// Current acceleration per second. ReStart sets it from addSpeed, and entering Fight doubles
    /// it.
    /// </summary>
    public float curAddSpeed;

    //加速
    public float addSpeed = 200;
    //起飞速度
    public float takeoffSpeed = 50;

    //拐弯速度
    public float turnSpeed = 200;

    //攻击目标
    public GameObject target;

    //攻击船
    public WarShip ship;

    public GameObject aircraftTakeoffPoint;

    /// <summary>
    /// Damage copies these values unchanged onto its shell, except that isRandomSpell is cleared
    /// after the first copy.
    /// </summary>
    public float unitDamage;

    public bool isDamage;
    public bool IsCrit;
    public bool isSpellBall;
    public bool isRandomSpell;

    /// <summary>
    /// ReStart sets this for spell aircraft and UpdateLeave clears it. While it is set, Damage
    /// stores its shell in curCanball so the launching coroutine can step it.
    /// </summary>
    public bool isInSpell;
    public Shell curCanball;
    private FightProperty fightProperty;


    void Start()
    {
        //开局即起飞
        state = AircraftState.Takeoff;
        speed = ship.curMoveSpeed;
        CurMaxSpeed = MaxSpeed;
    }

    void Update()
    {
        // During a pause or a skill, only spell aircraft keep moving, so a spell sequence can play
        // while everything else is frozen.
        if (BattleController.gameState == FightStatus.Pause || BattleController.gameState == FightStatus.UseSkill)
        {
            if (!isSpellBall)
            {
                return;
            }
        }
        UpdateState();
    }

    //更改飞机状态
    public void UpdateState()
    {
        if (state == AircraftState.Takeoff)
        {
            UpdateTakeoff();
        }
        else if (state == AircraftState.Flying)
        {
            UpdateFlying();
        }
        else if (state == AircraftState.Fight)
        {
            UpdateFight();
        }
        else if (state == AircraftState.Leave)
        {
            UpdateLeave();
        }

        // Speed eases toward the cap by curAddSpeed per second. For example, speed 50 heading
        // toward 400 with acceleration 400 gains 8 in a 0.02 s frame.
        if (speed < CurMaxSpeed)
        {

            speed += Time.deltaTime * curAddSpeed;

        }
        else if (speed > CurMaxSpeed)
        {

            speed -= Time.deltaTime * curAddSpeed;
            //速度控制，

        }

        // This runs after the state handler, so a dead target sends the aircraft to Leave from
        // whatever state it was in.
        var s = target.GetComponent<WarShip>();

        if (s.isAlive == false)
        {
            state = AircraftState.Leave;
        }

        transform.position += Time.deltaTime * transform.forward * speed;
    }

    //飞行
    public void UpdateFlying()
    {
        Vector3 horizondir = transform.forward;
        horizondir.y = 0;

        Vector3 enemyPos, enemyHorDir;
        //水平方向看向目标点

        enemyPos = target.transform.position;
        enemyHorDir = enemyPos - transform.position;
        enemyHorDir.y = 0;

        // The Slerp fraction is divided by the current angle, so the heading turns about turnSpeed
        // degrees per second. With turnSpeed 200, a 40 degree gap and a 0.02 s frame, t is 0.1 and
        // the turn is 4 degrees.
        transform.forward = Vector3.Slerp(horizondir, enemyHorDir, Time.deltaTime * turnSpeed / Vector3.Angle(horizondir, enemyHorDir));


        var dis = GetDis(target.transform.position, transform.position);

        // Within 300 horizontal units the attack run starts, with both the speed cap and the
        // acceleration doubled.
        if (dis < 300f)
        {
            state = AircraftState.Fight;
            CurMaxSpeed = MaxSpeed * 2;
            curAddSpeed = addSpeed * 2;
        }
        // The aircraft keeps climbing at takeoffSpeed until it reaches height 120, then holds
        // altitude because its forward was just made level.
        if (transform.position.y >= 120)
        {

        }
        else
        {
            transform.position += Time.deltaTime * transform.up * takeoffSpeed;
        }
    }

    //战斗
    public void UpdateFight()
    {
        Vector3 horizondir = transform.forward;
        Vector3 enemyHorDir;
        // Unlike Flying, this aims 30 units above the target, keeps the vertical part of the
        // direction, and turns twice as fast.
        Vector3 enermyPos = target.transform.position + new Vector3(0, 30, 0);
        enemyHorDir = enermyPos - transform.position;
        transform.forward = Vector3.Slerp(horizondir, enemyHorDir, Time.deltaTime * turnSpeed * 2 / Vector3.Angle(horizondir, enemyHorDir));
        var dis = GetDis(target.transform.position, transform.position);

        // Switching to Leave before calling Damage means the shell is dropped once per run.
        if (dis < 20)
        {
            state = AircraftState.Leave;
            Damage();
        }
    }

    //起飞
    public void UpdateTakeoff()
    {
        float distance = GetDis(ship.transform.position, transform.position);
        // Climbing starts only after the aircraft is 100 horizontal units clear of the carrier;
        // forward motion comes from UpdateState. At 150 units it starts homing.
        if (distance > 100)
        {
            if (transform.position.y >= 120)
            {

            }
            else
            {
                transform.position += Time.deltaTime * transform.up * takeoffSpeed;
            }
        }

        if (distance > 150)
        {
            state = AircraftState.Flying;
        }

    }

    //离开
    public void UpdateLeave()
    {
        Vector3 horizondir = transform.forward;
        Vector3 leaveHorDir = transform.forward;
        // Forward is unit length, so setting y to 10 tilts the goal steeply upward, and leaving
        // becomes a slow climb at a sixth of turnSpeed.
        leaveHorDir.y = 10;
        transform.forward = Vector3.Slerp(horizondir, leaveHorDir, Time.deltaTime * turnSpeed / 6 / Vector3.Angle(horizondir, leaveHorDir));
        var dis = GetDis(target.transform.position, transform.position);
        // Beyond 1000 horizontal units from the target, the aircraft is handed to
        // BulletController.Destroy and its spell state is cleared.
        if (dis > 1000)
        {
            BulletController.Instance.Destroy(gameObject);
            curCanball = null;
            isInSpell = false;
        }
    }

    /// <summary>
    /// Distance is measured on the horizontal plane only. For example, (0,50,0) to (3,0,4) gives 5,
    /// so altitude never affects the state thresholds.
    /// </summary>
    float GetDis(Vector3 pos1, Vector3 pos2)
    {
        Vector2 p1 = new Vector2(pos1.x, pos1.z);
        Vector2 p2 = new Vector2(pos2.x, pos2.z);
        float dis = Vector2.Distance(p1, p2);
        return dis;
    }

    public void SetFightProperty(FightProperty tFightProperty)
    {
        this.fightProperty = tFightProperty;
    }
    //伤害
    //子弹预制
    public void Damage()
    {
        // This local ship is the target. It shadows the ship field, which is still read below as
        // this.ship for the launching ship.
        var ship = target.GetComponent<WarShip>();
        // Leads the target to where it would be after 2 seconds at its current move speed. The
        // shell is launched toward that point with a vector of length 30.
        Vector3 targetPos = ship.transform.position + ship.transform.forward.normalized * ship.curMoveSpeed * 2;
        Vector3 dir = (targetPos - transform.position).normalized * 30;


        var cannonball = BulletController.Instance.GetBullet("cannonBall1_big", transform.position, dir);
        cannonball.isDamage = true;
        cannonball.SetInfoId(303);
        cannonball.ship = this.ship;
        cannonball.unitDamage = unitDamage;
        // Replaces the true set above with the launcher's hit result.
        cannonball.isDamage = isDamage;
        cannonball.IsCrit = IsCrit;
        cannonball.isSpellBall = isSpellBall;
        cannonball.isRandomSpell = isRandomSpell;
        // Cleared so that only the first shell from this aircraft carries the random-spell flag.
        isRandomSpell = false;
        cannonball.target = ship;
        cannonball.SetFightProperty(fightProperty);
        cannonball.isVisMiss = true;
        if (isInSpell)
        {
            curCanball = cannonball;
        }
    }

    //重新起飞
    public void ReStart()
    {
        // Speed starts from the carrier's current move speed. This method only ever sets
        // isInSpell, never clears it; UpdateLeave does that.
        state = AircraftState.Takeoff;
        speed = ship.curMoveSpeed;
        CurMaxSpeed = MaxSpeed;
        curAddSpeed = addSpeed;
        if (isSpellBall)
        {
            isInSpell = true;
        }
    }
}
