using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of instances by PoolName: an inactive instance of the same prefab is reused before a new
/// one is made.
/// </summary>
public class GameObjPool : Singleton<GameObjPool>
{
    private Dictionary<PoolName, List<GameObject>> m_Pools = new Dictionary<PoolName, List<GameObject>>();

    private Dictionary<GameObject, GameObject> m_Prefabs = new Dictionary<GameObject, GameObject>();

    public GameObject CreateObj(GameObject prefab, PoolName pool, Transform parent)
    {
        List<GameObject> objs;
        if (!m_Pools.TryGetValue(pool, out objs))
        {
            objs = new List<GameObject>();
            m_Pools.Add(pool, objs);
        }
        GameObject obj = objs.Find(o => o != null && !o.activeSelf && m_Prefabs[o] == prefab);
        if (obj != null)
        {
            obj.SetActive(true);
            return obj;
        }
        obj = Object.Instantiate(prefab);
        if (parent != null)
        {
            obj.transform.SetParent(parent);
        }
        objs.Add(obj);
        m_Prefabs.Add(obj, prefab);
        return obj;
    }

    /// <summary>
    /// Destroys every object of the pool.
    /// </summary>
    public void ClearEnemy(PoolName pool)
    {
        List<GameObject> objs;
        if (!m_Pools.TryGetValue(pool, out objs))
        {
            return;
        }
        foreach (GameObject obj in objs)
        {
            m_Prefabs.Remove(obj);
            Object.Destroy(obj);
        }
        objs.Clear();
    }

    public override void Dispose()
    {
        m_Pools.Clear();
        m_Prefabs.Clear();
        base.Dispose();
    }
}
