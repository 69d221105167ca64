/*
 * Drives one ship during battle. Init binds the ship data, builds fallback cannons when the model
 * has none, and links main-gun unit records to main cannons in order. In the Battle state, Update
 * ticks buffs each frame, follows the AI path, auto-casts the spell at full rage, keeps a living
 * nearest enemy as target and fires main cannons on their own timers. Shell damage goes to the
 * unit collection. Die runs once, removes the HUD and hands the ship to ShipController.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗中的战船（船只模型上的组件）：航行、选择目标、主炮按攻速开火、受到伤害、沉没、自动释放技能
/// </summary>
public class WarShip : Unit
{
    public Cannon[] cannons;
    public Animation animBehaviour;
    /// <summary>
    /// BuildCannons uses y as cannon height and z to spread cannons along the hull.
    /// </summary>
    public Vector3 externts = new Vector3(8f, 6f, 40f);    //船体半尺寸
    public float boundOfMove = 40f;                         //未命中时炮弹落点范围
    public GameObject smokeEffect;                          //烟囱烟雾

    [HideInInspector] public AbsWarship shipData;
    [HideInInspector] public HUDText bloodText;
    [HideInInspector] public HUDNumText bloodNumText;
    [HideInInspector] public FightShipItem fightShipItem;
    [HideInInspector] public FightBeAimItem fightBeAimItem;
    [HideInInspector] public ShipAI selfAI;
    [HideInInspector] public WarShip hitTarget;
    [HideInInspector] public bool AoTuUseSpellAI;
    [HideInInspector] public bool canMove = true;
    [HideInInspector] public bool isMoving;
    [HideInInspector] public bool isCommaderShip;
    [HideInInspector] public bool IsUseSpell;
    [HideInInspector] public float curMoveSpeed;

    /// <summary>
    /// Time since each cannon's last shot, indexed like cannons. It is rebuilt when the cannon
    /// count changes.
    /// </summary>
    private float[] cannonTime = new float[0];
    /// <summary>
    /// Set by Die. It stops further updates and damage handling and blocks a second Die.
    /// </summary>
    private bool isDie;

    void Awake()
    {
        // Makes sure a ShipAI exists before Init and Update use it.
        selfAI = GetComponent<ShipAI>();
        if (selfAI == null)
        {
            selfAI = gameObject.AddComponent<ShipAI>();
        }
    }

    /// <summary>
    /// Hides the base member and is false until Init sets shipData. Calls made through a Unit
    /// reference use the base version.
    /// </summary>
    public new bool isAlive
    {
        get { return shipData != null && !shipData.isDead; }
    }

    public void SetTeam(FightCamp camp)
    {
        team = camp;
    }

    /// <summary>
    /// 绑定战船数据，准备主炮
    /// </summary>
    public void Init(AbsWarship data)
    {
        shipData = data;
        // Two-way link so the data side can reach this component.
        data.warShip = this;
        belongTo = this;
        // BuildCannons passes this name to CannonPool, so it must be set before that call.
        name = data.GetModel();
        isDie = false;
        canMove = true;
        if (selfAI == null)
        {
            selfAI = GetComponent<ShipAI>();
        }
        // Cannons already placed on the model are kept; BuildCannons runs only when there are
        // none.
        if (cannons == null || cannons.Length == 0)
        {
            BuildCannons();
        }
        List<UnitDecorator> mainGuns = data.GetUnitCollection().GetTypeUnitList(UnitType.MAINGUN);
        int mainIndex = 0;
        for (int i = 0; i < cannons.Length; i++)
        {
            Cannon cannon = cannons[i];
            cannon.belongTo = this;
            cannon.team = team;
            cannon.SetIndex(i + 1);
            // Main-gun records pair with main cannons in array order. With 3 records and 2 main
            // cannons, only the first two records get a cannon.
            if (cannon.cannonType == ArtilleryType.Main && mainIndex < mainGuns.Count)
            {
                data.GetUnitCollection().SetCoordinate(UnitType.MAINGUN, mainGuns[mainIndex].GetId(), cannon.transform.localPosition, cannon);
                mainIndex++;
            }
        }
        // The timer array must match cannons.Length, which may have just changed.
        ReSetCannonTime();
    }

    /// <summary>
    /// 改装后按新数据重新布置炮位（船坞展示）
    /// </summary>
    public void UpgradeCannon(AbsWarship data)
    {
        // Re-running Init keeps the existing cannons and only redoes the bindings and timers.
        Init(data);
    }

    /// <summary>
    /// 模型没有炮位时按主炮数量生成主炮（航母为舰载机起飞点；炮位取 CannonPool 的配置）
    /// </summary>
    private void BuildCannons()
    {
        // At least one cannon is built, even when the ship has no main-gun records.
        int count = Mathf.Max(1, shipData.GetUnitCollection().GetUnitListByType(UnitType.MAINGUN).Count);
        cannons = new Cannon[count];
        for (int i = 0; i < count; i++)
        {
            GameObject go = new GameObject("Cannon" + i);
            go.transform.parent = transform;
            // Cannons are spaced evenly along z from front to back. With count 2 and externts.z
            // 40, they sit at z = 10 and z = -10.
            go.transform.localPosition = new Vector3(0, externts.y, externts.z * (0.5f - (i + 0.5f) / count));
            // Carriers get takeoff points, which are Cannon subclasses, so the firing code treats
            // them the same way.
            Cannon cannon = this is AircraftCarrier ? go.AddComponent<AircraftTakeoffPoint>() : go.AddComponent<Cannon>();
            cannon.unitType = UnitType.MAINGUN;
            cannon.cannonType = ArtilleryType.Main;
            cannon.belongTo = this;
            if (CannonPool.GetInfo(name, i) != null)
            {
                cannon.InitCannon(name, i);
            }
            // Adds a default fire point 1 up and 3 forward when the pool config gave none, so
            // firing has an origin.
            if (cannon.firePosition == null || cannon.firePosition.Length == 0)
            {
                GameObject fire = new GameObject("FirePos");
                fire.transform.parent = go.transform;
                fire.transform.localPosition = new Vector3(0, 1f, 3f);
                cannon.firePosition = new Transform[] { fire.transform };
            }
            cannons[i] = cannon;
        }
    }

    public List<Cannon> GetMainCannon()
    {
        List<Cannon> list = new List<Cannon>();
        if (cannons != null)
        {
            foreach (Cannon cannon in cannons)
            {
                if (cannon != null && cannon.cannonType == ArtilleryType.Main)
                {
                    list.Add(cannon);
                }
            }
        }
        return list;
    }

    public void ReSetCannonTime()
    {
        // All timers start at zero, so every cannon waits a full atkSpeed before its first shot.
        cannonTime = new float[cannons != null ? cannons.Length : 0];
    }

    public void SetAsCommaderShip()
    {
        isCommaderShip = true;
        // The ship registers with ShipController only when a ShipController exists.
        if (ShipController.Instance != null)
        {
            ShipController.Instance.CommaderShip = this;
        }
    }

    /// <summary>
    /// 血量与伤害数字的 HUD
    /// </summary>
    public void SetBloodShow(GameObject hudText, GameObject hudNumText)
    {
        // Without the HUD root nothing is created and the fields are left as they were.
        if (HUDRoot.go == null)
        {
            return;
        }
        if (hudText != null)
        {
            bloodText = NGUITools.AddChild(HUDRoot.go, hudText).GetComponent<HUDText>();
            FollowMe(bloodText);
        }
        if (hudNumText != null)
        {
            bloodNumText = NGUITools.AddChild(HUDRoot.go, hudNumText).GetComponent<HUDNumText>();
            FollowMe(bloodNumText);
        }
    }

    /// <summary>
    /// 船上方的船只信息条
    /// </summary>
    public void SetUI()
    {
        if (HUDRoot.go == null)
        {
            return;
        }
        // A missing prefab, or a result that is not a GameObject, skips that HUD element.
        GameObject res = ResManager.LoadExist(Config.ComponentItemPath + Config.FightShipItemInScene) as GameObject;
        if (res != null)
        {
            fightShipItem = NGUITools.AddChild(HUDRoot.go, res).GetComponent<FightShipItem>();
            if (fightShipItem != null)
            {
                fightShipItem.isInScene = true;
                fightShipItem.SetItemValue(shipData);
                FollowMe(fightShipItem);
            }
        }
        res = ResManager.LoadExist(Config.ComponentItemPath + Config.FightBeAimItem) as GameObject;
        if (res != null)
        {
            fightBeAimItem = NGUITools.AddChild(HUDRoot.go, res).GetComponent<FightBeAimItem>();
            FollowMe(fightBeAimItem);
        }
    }

    private void FollowMe(Component ui)
    {
        if (ui != null)
        {
            UIFollowTarget follow = ui.GetComponent<UIFollowTarget>();
            if (follow != null)
            {
                follow.target = transform;
            }
        }
    }

    public void DelUI()
    {
        // The HUD objects sit under the HUD root, not under the ship, so they are destroyed one by
        // one. References are then cleared so a second call does nothing.
        if (fightShipItem != null) Destroy(fightShipItem.gameObject);
        if (fightBeAimItem != null) Destroy(fightBeAimItem.gameObject);
        if (bloodText != null) Destroy(bloodText.gameObject);
        if (bloodNumText != null) Destroy(bloodNumText.gameObject);
        fightShipItem = null;
        fightBeAimItem = null;
        bloodText = null;
        bloodNumText = null;
    }

    void Update()
    {
        if (shipData == null || isDie)
        {
            return;
        }
        // Catches isDead being set by anything other than OnReceiveDamage or UpdateState.
        if (shipData.isDead)
        {
            Die();
            return;
        }
        // Outside the Battle state nothing moves or fires, but death is still handled above.
        if (BattleController.gameState != FightStatus.Battle)
        {
            return;
        }
        // Buffs tick even while the ship is casting or stunned.
        shipData.fightBuffController.Update(Time.deltaTime);
        if (canMove && selfAI != null && selfAI.mainPath != null)
        {
            selfAI.mainPath.UpdatePath(this);
        }
        else
        {
            isMoving = false;
        }
        // Auto-casts only when auto-cast is on, no spell is in progress, the data allows it and
        // rage has reached AbsWarship.MaxRage.
        if (AoTuUseSpellAI && !IsUseSpell && shipData.IsCanUseSpell && shipData.rageValue >= AbsWarship.MaxRage)
        {
            shipData.UseCallSpell();
        }
        // While casting or stunned, the ship still moves but neither retargets nor fires, and its
        // cannon timers pause.
        if (IsUseSpell || shipData.fightBuffController.GetFightBuff().IsXuanYun())
        {
            return;
        }
        UpdateTarget();
        if (hitTarget != null)
        {
            Fire();
        }
    }

    /// <summary>
    /// 目标沉没后换最近的存活敌船
    /// </summary>
    private void UpdateTarget()
    {
        // A living target is kept even if a closer enemy appears.
        if (hitTarget != null && hitTarget.isAlive)
        {
            return;
        }
        hitTarget = null;
        if (ShipController.Instance == null)
        {
            return;
        }
        // Enemy ships target the player's list, and ships on any other team target EnemyShip.
        List<WarShip> enemyList = team == FightCamp.Enemy ? ShipController.Instance.MyShip : ShipController.Instance.EnemyShip;
        // Picks the nearest living ship. If none remain, hitTarget stays null and nothing fires
        // this frame.
        float minDis = float.MaxValue;
        foreach (WarShip ship in enemyList)
        {
            if (ship != null && ship.isAlive)
            {
                float dis = Vector3.Distance(ship.transform.position, transform.position);
                if (dis < minDis)
                {
                    minDis = dis;
                    hitTarget = ship;
                }
            }
        }
    }

    /// <summary>
    /// 主炮按攻速开火：命中率 = (命中 - 目标闪避) / 10000
    /// </summary>
    private void Fire()
    {
        // Rebuilds the timers if cannons was replaced since the last reset.
        if (cannonTime.Length != cannons.Length)
        {
            ReSetCannonTime();
        }
        // Hit minus dodge is in ten-thousandths: hit 9000 and dodge 1500 give 7500, a 75% chance
        // per shot. Values over 10000 always hit and values of 0 or less never do.
        float hit = shipData.GetFightProperty().hit - hitTarget.shipData.GetFightProperty().dodge;
        for (int i = 0; i < cannons.Length; i++)
        {
            Cannon cannon = cannons[i];
            if (cannon == null || cannon.cannonType != ArtilleryType.Main)
            {
                continue;
            }
            cannonTime[i] += Time.deltaTime;
            // Time keeps adding up while CanFireShell is false, so the cannon fires on the first
            // frame it becomes able.
            if (cannonTime[i] >= cannon.atkSpeed && cannon.CanFireShell())
            {
                cannonTime[i] = 0;
                bool isHit = Random.Range(0f, 10000f) < hit;
                // Crit is rolled only for hits.
                bool isCrit = isHit && shipData.CheckCrit(hitTarget.shipData);
                cannon.FireShell(hitTarget, isHit, isCrit);
            }
        }
    }

    /// <summary>
    /// 被炮弹击中：沿部件链结算伤害
    /// </summary>
    public void OnReceiveDamage(Shell shell, bool isShowEffect = true)
    {
        // The shell is still consumed when the ship is unbound or already dead.
        if (shipData == null || isDie)
        {
            shell.OnHit();
            return;
        }
        // Damage is applied before the effect and shell cleanup, so the isDead check below sees
        // this hit.
        shipData.GetUnitCollection().BeAttack(shell);
        if (isShowEffect && EffectController.instance != null)
        {
            EffectController.instance.Play(EffectConfig.hitWater, Quaternion.identity, shell.transform.position);
        }
        shell.OnHit();
        if (shipData.isDead)
        {
            Die();
        }
    }

    /// <summary>
    /// The damage value is not used; this only checks whether the data already marks the ship dead.
    /// </summary>
    public new void UpdateState(float damage)
    {
        if (shipData != null && shipData.isDead)
        {
            Die();
        }
    }

    private void Die()
    {
        if (isDie)
        {
            return;
        }
        isDie = true;
        canMove = false;
        isMoving = false;
        shipData.rageValue = 0;
        if (shipData.GetCaptain() != null)
        {
            // The captain is told whether it belonged to the player's side.
            shipData.GetCaptain().Dead(team == FightCamp.Self);
        }
        // Losing the commander ship adds the destroyed-ship buff only when an enemy corps exists
        // and the commander spell is configured.
        if (isCommaderShip && shipData.GetFightCorps() != null && shipData.GetFightCorps().GetEnemyFightCorps() != null
            && SpellPool.GetInfo(FightCorps.CommaderShipSpellID) != null)
        {
            shipData.GetFightCorps().AddDestoryShipBuff(shipData);
        }
        DelUI();
        if (ShipController.Instance != null)
        {
            // Every team other than Self is removed through the enemy path.
            if (team == FightCamp.Self)
            {
                ShipController.Instance.DestroyMyShip(this);
            }
            else
            {
                ShipController.Instance.DestroyEnemyShip(this);
            }
        }
    }

    /// <summary>
    /// 炮位在船的左舷
    /// </summary>
    public bool IsHitLeft(Vector3 position)
    {
        // A negative dot product with the ship's right axis means the point is on its left. A
        // point 5 units along -right gives -5.
        return Vector3.Dot(position - transform.position, transform.right) < 0;
    }

    /// <summary>
    /// 技能手动选目标时点击船只
    /// </summary>
    public new void OnMouseEvent()
    {
        // Marks this ship as selected only while its data allows spell selection.
        if (shipData != null && shipData.IsCanSpellSelect)
        {
            shipData.IsSpellSelect = true;
        }
    }
}
