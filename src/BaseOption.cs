using UnityEngine;

/// <summary>
/// Lookups and small helpers shared by the scripts.
/// </summary>
public static class BaseOption
{
    /// <summary>
    /// The first descendant of that name, depth first, inactive ones too; null when absent.
    /// </summary>
    public static GameObject FindChild(GameObject parent, string name)
    {
        foreach (Transform child in parent.transform)
        {
            if (child.gameObject.name == name)
            {
                return child.gameObject;
            }
            GameObject found = FindChild(child.gameObject, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    public static T FindChild<T>(GameObject parent, string name) where T : Component
    {
        GameObject child = FindChild(parent, name);
        return child == null ? null : child.GetComponent<T>();
    }

    public static string[] SpliteStr(char separator, string str)
    {
        return str.Split(separator);
    }

    /// <summary>
    /// A random point on the circle of that radius around the centre, in the x-z plane.
    /// </summary>
    public static Vector3 CircleRandomPos(Vector3 center, float radius)
    {
        float angle = UnityEngine.Random.Range(0f, 2 * (float)System.Math.PI);
        return new Vector3(center.x + radius * (float)System.Math.Cos(angle), center.y, center.z + radius * (float)System.Math.Sin(angle));
    }

    /// <summary>
    /// The active canvas object of that name.
    /// </summary>
    public static GameObject GetCanvas(string name)
    {
        return GameObject.Find(name);
    }
}
