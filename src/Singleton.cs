/// <summary>
/// Plain singleton: the instance is made on first use of Instance.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T s_Instance;

    public static T Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new T();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Drops the instance, so the next use of Instance makes a new one.
    /// </summary>
    public virtual void Dispose()
    {
        s_Instance = null;
    }
}
