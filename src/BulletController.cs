/*
 * Pools bullet and aircraft GameObjects for battle, keyed by prefab path plus model name. Get
 * takes an object from that key's free list or loads a new one, and records it in usingList.
 * Destroy moves an in-use object back to the free list found through its name, which Get set to
 * the same key. IsFlying scans usingList for a ship's running shells. Clear, also run by Init,
 * destroys every pooled and in-use object.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 战斗中的炮弹与舰载机：按模型名复用对象，跟踪飞行中的炮弹
/// </summary>
public class BulletController : MonoBehaviour
{
    public const string BulletPath = "Prefabs/Bullet/";
    public const string AircraftPath = "Prefabs/Aircraft/";

    private static BulletController instance;

    public static BulletController Instance
    {
        get
        {
            // Created on first access if none exists. AddComponent runs Awake, which also sets
            // instance, and a controller placed in a scene takes over the same way.
            if (instance == null)
            {
                instance = new GameObject("BulletController").AddComponent<BulletController>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Keyed by path plus model, e.g. "Prefabs/Bullet/" + "A" gives "Prefabs/Bullet/A". Each list
    /// holds inactive objects ready for reuse.
    /// </summary>
    private Dictionary<string, List<GameObject>> freeTable = new Dictionary<string, List<GameObject>>();
    /// <summary>
    /// Objects handed out and not yet returned. Only these are accepted by Destroy and checked by
    /// IsFlying.
    /// </summary>
    private List<GameObject> usingList = new List<GameObject>();

    void Awake()
    {
        instance = this;
    }

    public void Init()
    {
        Clear();
    }

    public Shell GetBullet(string model, Vector3 position, Vector3 speed)
    {
        GameObject go = Get(BulletPath, model, position);
        Shell shell = go.GetComponent<Shell>();
        if (shell == null)
        {
            shell = go.AddComponent<Shell>();
        }
        // The speed is set on every call, because a reused shell still holds the values from its
        // last flight.
        shell.SetShell(speed);
        return shell;
    }

    public Aircraft GetAircraft(string model, Vector3 position, Vector3 dir)
    {
        GameObject go = Get(AircraftPath, model, position);
        go.transform.forward = dir;
        Aircraft aircraft = go.GetComponent<Aircraft>();
        if (aircraft == null)
        {
            aircraft = go.AddComponent<Aircraft>();
        }
        return aircraft;
    }

    private GameObject Get(string path, string model, Vector3 position)
    {
        string key = path + model;
        GameObject go = null;
        List<GameObject> freeList;
        if (freeTable.TryGetValue(key, out freeList))
        {
            // Pops from the end and skips entries Unity has already destroyed, since those compare
            // equal to null.
            while (go == null && freeList.Count > 0)
            {
                go = freeList[freeList.Count - 1];
                freeList.RemoveAt(freeList.Count - 1);
            }
        }
        if (go == null)
        {
            GameObject prefab = ResManager.LoadExist(key) as GameObject;
            // With no prefab at the key, an empty GameObject named after the model is used, so
            // callers still get an object.
            go = prefab != null ? Instantiate(prefab) as GameObject : new GameObject(model);
            // Naming it by key lets Destroy find the right free list from go.name.
            go.name = key;
            if (ShipController.Instance != null && ShipController.Instance.bulletParent != null)
            {
                go.transform.parent = ShipController.Instance.bulletParent.transform;
            }
        }
        go.transform.position = position;
        go.SetActive(true);
        usingList.Add(go);
        return go;
    }

    /// <summary>
    /// 回收
    /// </summary>
    public void Destroy(GameObject go)
    {
        // Returns early for null or objects not handed out by Get, so a second Destroy on the same
        // object cannot put it in a free list twice.
        if (go == null || !usingList.Remove(go))
        {
            return;
        }
        Shell shell = go.GetComponent<Shell>();
        if (shell != null)
        {
            // Reset so a reused shell starts neither running nor dealing damage.
            shell.isRun = false;
            shell.isDamage = false;
        }
        go.SetActive(false);
        List<GameObject> freeList;
        if (!freeTable.TryGetValue(go.name, out freeList))
        {
            freeList = new List<GameObject>();
            freeTable.Add(go.name, freeList);
        }
        freeList.Add(go);
    }

    /// <summary>
    /// 该船发出的炮弹是否还在飞（spellOnly 只看技能炮弹）
    /// </summary>
    public bool IsFlying(WarShip ship, bool spellOnly)
    {
        foreach (GameObject go in usingList)
        {
            Shell shell = go != null ? go.GetComponent<Shell>() : null;
            // With spellOnly false, any running shell from the ship counts.
            if (shell != null && shell.ship == ship && shell.isRun && (!spellOnly || shell.isSpellBall))
            {
                return true;
            }
        }
        return false;
    }

    public void Clear()
    {
        foreach (GameObject go in usingList)
        {
            // Object.Destroy is written out because inside this class a plain Destroy call would
            // reach the recycling method above.
            if (go != null) Object.Destroy(go);
        }
        foreach (List<GameObject> list in freeTable.Values)
        {
            foreach (GameObject go in list)
            {
                if (go != null) Object.Destroy(go);
            }
        }
        usingList.Clear();
        freeTable.Clear();
    }
}
