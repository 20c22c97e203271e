using UnityEngine;

/// <summary>
/// Component singleton: Instance finds the object in the scene or creates one, and keeps it across
/// scene loads.
/// </summary>
public class SingletonMono<T> : MonoBehaviour where T : SingletonMono<T>, new()
{
    private static T s_Instance;

    public static T Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType<T>();
                if (s_Instance == null)
                {
                    GameObject tObj = new GameObject(typeof(T).Name);
                    s_Instance = tObj.AddComponent<T>();
                }
                DontDestroyOnLoad(s_Instance.gameObject);
            }
            return s_Instance;
        }
    }
}
