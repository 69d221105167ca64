/*
 * A projectile that flies under gravity and resolves as a hit on its assigned target ship or as a
 * miss in the water. SetShell gives it a velocity, and each Update moves it unless the battle is
 * paused or a skill is in use. While it is above y=0 and flagged to damage, it checks for the
 * target nearby; once it reaches y=0 it either damages the target or splashes. Hit and miss paths
 * stop the motion and hand the object to BulletController after a short delay.
 */
using UnityEngine;
using System.Collections;

public class Shell : MonoBehaviour
{
    public GameObject trail;
    public float timeToDisappear = 0;
    /// <summary>
    /// Read lazily by data, which caches the first lookup, so changing this id afterwards does not
    /// refresh an already loaded ShellData.
    /// </summary>
    public int shellInfoId = 0;

    public float attack;

    /// <summary>
    /// Stored and returned only through SetLocalPosition and GetCoordinate; movement uses
    /// transform.position instead.
    /// </summary>
    private Vector3 pos; 


    [HideInInspector]
    public bool isRun = true;

    /// <summary>
    /// 炮弹是否造成伤害
    /// </summary>
    [HideInInspector]
    public bool isDamage = false;

    [HideInInspector]
    public WarShip ship;

    [HideInInspector]
    public WarShip target;

    public bool isSpellBall;

    public bool isRandomSpell;


    public float unitDamage; //default 0
    public bool IsCrit;

    //我为Miss
    public bool isVisMiss;

    /// <summary>
    /// Its range is the radius of the overlap check. SetFightProperty swaps in a new object, so a
    /// range set earlier by SetInfoId stays on the old one.
    /// </summary>
    private FightProperty attribute = new FightProperty();

    /// <summary>
    /// Checks the shell's own renderer and its direct children only; deeper descendants are not
    /// examined.
    /// </summary>
    public bool isVisible
    {
        get
        {
            if(renderer && renderer.isVisible)
                return true;

            for(int i = 0; i < transform.childCount; i++)
            {
                if(transform.GetChild(i).renderer && transform.GetChild(i).renderer.isVisible)
                    return true;
            }
            return false;
        }
    }

    private ShellData _data;

    public ShellData data
    {
        get
        {
            if (_data == null)
            {
                _data = ArtilleryPool.GetInfo(shellInfoId);
            }
            return _data;
        }
    }


    public Vector3 speed;
    /// <summary>
    /// 发射
    /// </summary>
    /// <param name="tSpeed"></param>
    public void SetShell(Vector3 tSpeed)
    {
        isRun = true;
        transform.forward = tSpeed;
        speed = tSpeed;
    }


    private AdvancedShellController advancedShellController
    {
        get { return (AdvancedShellController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.AdvancedShell); }
    }


    /// <summary>
    /// 发射后调用
    /// </summary>
    public void OnHit()
    {
        // Coroutines cannot start on an inactive GameObject, hence the activity check before
        // scheduling removal.
        isRun = false;
        if (gameObject != null && gameObject.activeInHierarchy)
            StartCoroutine(ToDestory());
    }

    public void OnNoHit()
    {
        // The splash effect plays only when some part of the shell is on screen.
        if(isVisible)
        {
            EffectController.instance.Play(EffectConfig.hitWater, Quaternion.identity, transform.position);
        }
        isRun = false;
        StartCoroutine(ToDestory());
    }

    
    void Update()
    {
        if (trail != null)
        {
            // The trail shows for this team's shells only while fired count is below the shell
            // count, the switch is on and the shell id is at least 4.
            if (ship.team == FightCamp.Own)
            {
                if (advancedShellController.myFireCount < advancedShellController.myShellCount && advancedShellController.shellSwitch && advancedShellController.myShellId >= 4)
                {
                    trail.SetActive(true);
                }
                else
                {
                    trail.SetActive(false);
                }
            }
            if (ship.team == FightCamp.Enemy)
            {
                if (advancedShellController.enemyFireCount < advancedShellController.enemyShellCount && advancedShellController.shellSwitch && advancedShellController.enemyShellId >= 4)
                {
                    trail.SetActive(true);
                }
                else
                {
                    trail.SetActive(false);
                }
            }
        }
       

     

        // Pause and skill states freeze movement, but the trail toggling above still runs.
        if (BattleController.gameState == FightStatus.Pause || BattleController.gameState == FightStatus.UseSkill ) //暂停
            return;

        if (isRun )
        {

            UpdateMove();

        }
    }
    /// <summary>
    /// 运动
    /// </summary>
    /// <returns></returns>
    public bool UpdateMove()
    {
        // A missing or inactive object is reported as finished.
        if (gameObject == null)
            return true;

        if (!gameObject.activeInHierarchy)
            return true;

        bool isHit = false;
        if (transform.position.y > 0)
        {
            // Velocity is updated before position. With gravity -9.8 and a 0.02s frame, speed.y
            // drops by 0.196 per frame.
            speed.y += GameManager.GetInstance().gravity * Time.deltaTime;

            transform.forward = speed;

            transform.position += speed * Time.deltaTime;
            if (isDamage)
            {
                Collider[] colliders = Physics.OverlapSphere(transform.position, attribute.range);
                if (colliders.Length > 0)
                {
                    
                        WarShip target_ship;
                        for (int i = 0; i < colliders.Length; i++)
                        {

                            target_ship = colliders[i].collider.GetComponent<WarShip>();
                            // Only the designated target on the other team counts; any other ship
                            // inside the sphere is ignored, and the loop stops at the first match.
                            if (target_ship && target_ship.belongTo.team != ship.team && target_ship == target)
                            {
                                target_ship.belongTo.OnReceiveDamage(this);
                                isHit = true;
                                break;
                            }
                        }
                    
                   
                }
            }
           
        }
        else
        {
            // Reaching y=0 with damage enabled hits the target directly, whether or not it was
            // ever inside the sphere.
            if (isDamage)
            {
                target.OnReceiveDamage(this,false);
                isHit = true;
            }
            else
            {

                OnNoHit();
                isHit = true;

                // Miss text appears only when isVisMiss is set and the target has a number
                // display.
                if (isVisMiss && target.bloodNumText != null)
                {
                    target.bloodNumText.Add("Miss", HUDNumText.NumType.Miss, 0.5f, Vector3.zero);
                }
            }
        }

        // Update ignores this result.
        return isHit;

    }

    IEnumerator ToDestory()
    {
        // With timeToDisappear 0 the shell is released after 0.1 seconds.
        yield return new WaitForSeconds(timeToDisappear + 0.1f);
        OnDestroy();
    }

    public FightProperty GetFightProperty()
    {
        return attribute;
    }

    public void SetFightProperty(FightProperty att)
    {
        attribute = att;
        attack = att.atk;
    }

    public void SetInfoId(int id)
    {
        shellInfoId = id;
        attribute.range = 0.5f;
    }


    public Vector3 GetCoordinate()
    {
        return pos;
    }

    public void SetLocalPosition(Vector3 coordinate)
    {
        pos = coordinate;
    }

  
    public void OnDestroy()
    {
        try
        {
            // Any exception from the release is logged, not rethrown.
            BulletController.Instance.Destroy(gameObject);
        }
        catch (System.Exception e)
        {
            Debug.Log(e);
        }
        
    }
}

/// <summary>
/// Per-id shell definition, as returned by ArtilleryPool.GetInfo, with a default speed of 1000 and
/// a default model name.
/// </summary>
public class ShellData
{
    public int id;
    public string name;
    public FightProperty fightProperty;
    public float speed = 1000;
    public string model = "cannonBall1";

    public ShellData() { }

    public void SetFightProperty(FightProperty att)
    {
        fightProperty = att;
    }

}
