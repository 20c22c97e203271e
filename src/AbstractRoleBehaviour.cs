using UnityEngine;

/// <summary>
/// Base of the ship and enemy behaviours. OnDestroy runs DestroySelf.
/// </summary>
public abstract class AbstractRoleBehaviour : AbstractBehaviour
{
    protected Animator m_Animator;

    protected abstract void DestroySelf();

    protected sealed override void DestorySelf()
    {
        DestroySelf();
    }
}
