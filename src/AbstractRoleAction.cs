using UnityEngine;

/// <summary>
/// Base of the actions a role is made of (move, collide, gravity, attack, hurt, search). OnDestroy runs DestroySelf.
/// </summary>
public abstract class AbstractRoleAction : AbstractBehaviour
{
    protected abstract void DestroySelf();

    protected sealed override void DestorySelf()
    {
        DestroySelf();
    }
}
