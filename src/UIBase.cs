using UnityEngine;

/// <summary>
/// Base of the UI components. OnDestroy runs DestroySelf.
/// </summary>
public abstract class UIBase : AbstractBehaviour
{
    protected abstract void DestroySelf();

    protected sealed override void DestorySelf()
    {
        DestroySelf();
    }
}
