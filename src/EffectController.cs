/*
 * Keeps one pool of reusable particle-effect objects per effect name, so effects are spawned from
 * and returned to pools instead of being created and destroyed each time. Init clears every pool,
 * takes the parent transform from ShipController and prewarms six named pools. Play spawns from a
 * pool, creating a 20-slot one on first use of a name, and Destroy returns an object to the pool
 * that matches its GameObject name. SelfDisappear sits on each effect and hands its own object
 * back through the shared instance once its lifetime has passed, unless timed return is switched
 * off.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectController
{
    private static EffectController _instance;

    private GameObject effectParent;

    /// <summary>
    /// Keyed by effect name, which is also the prefab file name under Prefabs/ParticleEffect and
    /// the name Play gives every spawned object.
    /// </summary>
    private Dictionary<string, GameObjectPool> effectPoolTable = new Dictionary<string, GameObjectPool>();
    public static EffectController instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new EffectController();
            }
            return _instance;
        }
    }

    public void Init()
    {
        // Clearing first lets Init run again; InitEffectPool skips names already present, so old
        // pools would otherwise stay at their old size.
        Clear();
        effectParent = ShipController.Instance.effectParent;
        InitEffectPool(EffectConfig.heavyCannon, 10);
        InitEffectPool(EffectConfig.midCannon, 10);
        InitEffectPool(EffectConfig.lightCannon, 10);
        InitEffectPool(EffectConfig.hitWater, 20);
        InitEffectPool(EffectConfig.hitShip, 20);
        InitEffectPool(EffectConfig.UnitDamage, 1);
    }

    private void InitEffectPool(string name, uint count)
    {
        if (!effectPoolTable.ContainsKey(name))
        {
            GameObject obj = Resources.Load("Prefabs/ParticleEffect/" + name) as GameObject;
            GameObjectPool pool = new GameObjectPool(obj, count, null, false);
            effectPoolTable.Add(name, pool);
            List<SelfDisappear> tempList = new List<SelfDisappear>();
            // Spawning count objects through Play and then returning them all fills the pool with
            // ready instances; the pool was added just above, so Play reuses it rather than
            // creating a 20-slot one.
            for (int i = 0; i < count; ++i)
            {
                SelfDisappear selfDisapper= this.Play(name, Quaternion.identity, Vector3.zero);
                tempList.Add(selfDisapper);
            }
            for (int i = 0; i < count; ++i)
            {
                this.Destroy(tempList[i].gameObject);
            }
        }
    }

    public void Clear()
    {
        foreach (GameObjectPool pool in effectPoolTable.Values)
        {
            pool.Clear();
        }
        effectPoolTable.Clear();
    }

    public void Destroy(GameObject gameObject)
    {
        // Objects whose name matches no pool are left untouched, so renaming a spawned object
        // stops it from ever being returned.
        if (effectPoolTable.ContainsKey(gameObject.name))
        {
            if (this.effectParent != null)
            {
                // Moving it back under the shared parent undoes any parent given to Play before
                // the object goes back into its pool.
                gameObject.transform.parent = this.effectParent.transform;
            }
            effectPoolTable[gameObject.name].Destroy(gameObject);
        }
        
    }

    public SelfDisappear Play(string name, Quaternion rotation, Vector3 position,GameObject parentObj=null,bool isLocal=false)
    {
        if (!effectPoolTable.ContainsKey(name))
        {
            GameObject obj = Resources.Load("Prefabs/ParticleEffect/" + name) as GameObject;
            GameObjectPool pool = new GameObjectPool(obj, 20, null, false);
            effectPoolTable.Add(name, pool);
        }
        GameObject gameObject = effectPoolTable[name].Spawn(position, rotation);
        // The name is set to the pool key because Destroy finds the pool through gameObject.name.
        gameObject.name = name;
        SelfDisappear selfDispper = gameObject.GetComponent<SelfDisappear>();
        if (parentObj!=null)
        {
            selfDispper.transform.parent = parentObj.transform;
            if (isLocal)
            {
                // With isLocal the position is applied again as an offset from parentObj and the
                // scale is reset to 1.
                selfDispper.transform.localPosition=position;
                selfDispper.transform.localScale = Vector3.one;
            }
        }
        else
        {
            // Without a parentObj this needs effectParent, which Init sets.
            selfDispper.transform.parent = this.effectParent.transform;
        }
        // Toggling the object off and on reruns OnEnable on its components, which resets the
        // SelfDisappear timer each time a pooled object is reused.
        selfDispper.gameObject.SetActive(false);
        selfDispper.gameObject.SetActive(true);

        if (selfDispper.particleSystem != null)
        {
            selfDispper.particleSystem.Play();
        }

        return selfDispper;
    }
}


public class SelfDisappear : MonoBehaviour
{
    private float starttime = 0;
    public float lifetime = 0.2f;
    private bool isTimeDestory =true;
    void OnEnable()
    {
        starttime = 0;
        if (this.lifetime == 0)
        {
            Debug.LogError("特效粒子对该脚本特效生命周期=0! ==> " + this.name,this.gameObject);
        }
    }
    private void Update()
    {
        if (isTimeDestory)
        {
            starttime += Time.deltaTime;
            // Return happens once elapsed time exceeds lifetime: with lifetime 0.2 and 0.15 s
            // frames, starttime is 0.15 and then 0.30, so the object goes back on the second
            // frame.
            if (this.lifetime < starttime)
            {
                EffectController.instance.Destroy(this.gameObject);
            }
        }
    }

    public void DestoryEffect()
    {
        EffectController.instance.Destroy(this.gameObject);
    }

    //设置能否时间销毁
    public void SetIsTimeDestory(bool b)
    {
        // With false the timer stops and the object stays out until DestoryEffect is called.
        this.isTimeDestory = b;
    }

    //获得能否时间销毁
    public bool GetIsTimeDestory()
    {
        return this.isTimeDestory;
    }
}
