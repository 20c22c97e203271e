using UnityEngine;

/// <summary>
/// Base of the scene controllers that pass calls on to a role. OnDestroy runs DestroySelf.
/// </summary>
public abstract class RoleCtrl : AbstractBehaviour
{
    protected abstract void DestroySelf();

    protected sealed override void DestorySelf()
    {
        DestroySelf();
    }
}
