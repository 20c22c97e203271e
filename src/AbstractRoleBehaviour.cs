using UnityEngine;

/// <summary>
/// Base of the ship and enemy behaviours.
/// </summary>
public abstract class AbstractRoleBehaviour : AbstractBehaviour
{
    protected Animator m_Animator;
}
