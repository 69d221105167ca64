/*
 * A shell-like particle effect that flies from one ship to another. Play spawns the prefab 20
 * units above the firing ship, SetTarget computes a launch velocity through GetSpeed, the particle
 * size is set to half the distance between the ships, and the object is destroyed after one
 * second. Update keeps it facing the target. UpdateMove, when called, advances it under gravity
 * and reports whether it came within 50 units of the target.
 */
using UnityEngine;
using System.Collections;

public class FireToTargetEffect : MonoBehaviour {
    public Vector3 moveSpeed;
    public ParticleSystem particleSystem;
    public WarShip target;
    public bool isOver;

    void Update()
    {
        transform.forward = (target.transform.position - transform.position).normalized;
    }

    public bool UpdateMove()
    {
        bool iSOVer = false;
        // Moves only while above y = 0; at or below that, the effect is scheduled for removal and
        // false is returned.
        if (transform.position.y > 0)
        {
            moveSpeed.y = moveSpeed.y + GameManager.GetInstance().gravity * Time.deltaTime;
            transform.forward = moveSpeed;
            transform.position += moveSpeed * Time.deltaTime;

            // Returns true only when the target itself is among the colliders within 50 units;
            // other ships are ignored.
            Collider[] colliders = Physics.OverlapSphere(transform.position, 50);
            if (colliders.Length > 0)
            {
                for (int i = 0; i < colliders.Length; i++)
                {
                    WarShip warShip = colliders[i].collider.GetComponent<WarShip>();
                    if (warShip)
                    {
                        if (warShip == target)
                        {
                            iSOVer = true;
                            StartCoroutine(DestoryEffect());
                            break;
                        }
                    }
                }
            }
        }
        else
        {

            StartCoroutine(DestoryEffect());
        }

        return iSOVer;
    }

    public IEnumerator DestoryEffect()
    {
        yield return new WaitForSeconds(1f);
        // Skips Destroy when the object is already gone.
        if (gameObject)
        {
            Destroy(gameObject);
        }
    }

    public void SetCannonBall(Vector3 moveSpeed)
    {
        transform.forward = moveSpeed;
        this.moveSpeed = moveSpeed;
    }

    public void SetTarget(WarShip tTarget)
    {
        target = tTarget;
        Vector3 moveSpeed = GetSpeed(transform.position, target.transform.position, 5000);
        SetCannonBall(moveSpeed);
    }

    /// <summary>
    /// Aims straight at the hit point at bulletSpeed and adjusts y by gravity × flight time × 0.1.
    /// E.g. 10000 units at 5000 gives a time of 2, so y changes by −0.2 × gravity.
    /// </summary>
    Vector3 GetSpeed(Vector3 firePosition, Vector3 hitPosition, float bulletSpeed)
    {
        //距离
        float distance = Vector3.Distance(firePosition, hitPosition);
        Vector3 direction = (hitPosition - firePosition).normalized;
        //求出方向
        float time = distance / bulletSpeed;
        direction *= bulletSpeed;
        direction.y -= GameManager.GetInstance().gravity * time * 0.1f;
        return direction;
    }

    public static void Play(WarShip self, WarShip tTarget)
    {
        GameObject prefab = Resources.Load("Prefabs/ParticleEffect/FireToTargetEffect") as GameObject;
        GameObject obj = Instantiate(prefab) as GameObject;
        // Parented to the firing ship, so the effect moves with it.
        obj.transform.parent = self.transform;
        obj.transform.localPosition = Vector3.zero + new Vector3(0, 20, 0);
        FireToTargetEffect component = obj.GetComponent<FireToTargetEffect>();
        component.SetTarget(tTarget);
        component.particleSystem.startSize = Vector3.Distance(self.transform.position, tTarget.transform.position) / 2;
        component.StartCoroutine(component.DestoryEffect());
    }
}
