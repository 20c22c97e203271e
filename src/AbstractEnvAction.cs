using UnityEngine;

/// <summary>
/// Base of the environment's actions, such as spawning enemies. OnDestroy runs DestroySelf.
/// </summary>
public abstract class AbstractEnvAction : AbstractBehaviour
{
    protected abstract void DestroySelf();

    protected sealed override void DestorySelf()
    {
        DestroySelf();
    }
}
