using UnityEngine;

/// <summary>
/// Base of the scene managers, the first scripts a scene runs. OnDestroy runs DestroySelf.
/// </summary>
public abstract class AbstractMgrBase : AbstractBehaviour
{
    protected abstract void DestroySelf();

    protected sealed override void DestorySelf()
    {
        DestroySelf();
    }
}
