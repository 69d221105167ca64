/*
 * Reuses copies of a prefab. Make instantiates a copy and records it in all, Spawn pops a copy
 * from the free stack or makes one, Destroy deactivates a copy and pushes it back, and Clear
 * destroys every copy ever made. Copies on the free stack are inactive.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reuses copies of a prefab: Spawn takes a free one (or makes one), Destroy puts it back.
/// </summary>
public class GameObjectPool
{
    private readonly GameObject prefab;
    private readonly Transform parent;
    private readonly Stack<GameObject> free = new Stack<GameObject>();
    private readonly List<GameObject> all = new List<GameObject>();

    /// <summary>With isPrewarm the count copies are made at once.</summary>
    public GameObjectPool(GameObject prefab, uint count, Transform parent, bool isPrewarm)
    {
        this.prefab = prefab;
        this.parent = parent;
        if (isPrewarm)
        {
            // Each prewarmed copy goes through Destroy, so it starts inactive and on the free
            // stack. A count of 0 makes none.
            for (uint i = 0; i < count; i++) Destroy(Make());
        }
    }

    private GameObject Make()
    {
        GameObject go = prefab != null ? (GameObject)Object.Instantiate(prefab) : new GameObject();
        if (parent != null) go.transform.parent = parent;
        all.Add(go);
        return go;
    }

    public GameObject Spawn(Vector3 position, Quaternion rotation)
    {
        GameObject go = null;
        while (go == null && free.Count > 0) go = free.Pop();
        // Popped copies that were destroyed elsewhere compare equal to null in Unity and are
        // skipped. When no live copy is left, a new one is made.
        if (go == null) go = Make();
        go.transform.position = position;
        go.transform.rotation = rotation;
        go.SetActive(true);
        return go;
    }

    public void Destroy(GameObject go)
    {
        if (go == null) return;
        go.SetActive(false);
        // The Contains check keeps a copy from being stacked twice, which would let two Spawns
        // return the same object.
        if (!free.Contains(go)) free.Push(go);
    }

    public void Clear()
    {
        foreach (GameObject go in all)
        {
            if (go != null) Object.Destroy(go);
        }
        all.Clear();
        free.Clear();
    }
}
