using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads prefabs and sprites from Resources; each ResourceType is a folder ("Role_Ship" is
/// "Role/Ship/").
/// </summary>
public class ResourcesMgr : Singleton<ResourcesMgr>
{
    public enum ResourceType
    {
        UIOther,
        PlayerSprite,
        Role_Ship,
        Role_SpaceTrash,
        Role_Meteorelite,
        Role_Star,
        Role_StaticMeteorolite,
    }

    private Dictionary<string, Object> m_Cache = new Dictionary<string, Object>();

    /// <summary>
    /// The prefab, or a new instance of it when clone is set; cache keeps the prefab for later loads.
    /// </summary>
    public GameObject Load(ResourceType type, string name, bool cache, bool clone)
    {
        GameObject prefab = LoadAsset<GameObject>(type, name, cache);
        return clone ? Object.Instantiate(prefab) : prefab;
    }

    public Sprite LoadSprite(ResourceType type, string name, bool cache = false)
    {
        return LoadAsset<Sprite>(type, name, cache);
    }

    private T LoadAsset<T>(ResourceType type, string name, bool cache) where T : Object
    {
        string path = type.ToString().Replace('_', '/') + "/" + name;
        Object asset;
        if (m_Cache.TryGetValue(path, out asset))
        {
            return (T)asset;
        }
        T loaded = Resources.Load<T>(path);
        if (cache)
        {
            m_Cache[path] = loaded;
        }
        return loaded;
    }
}
