using UnityEngine;

/// <summary>
/// Base of the move actions; they move the role through its Rigidbody2D.
/// </summary>
public abstract class RoleMoveAction : AbstractRoleAction
{
    protected Rigidbody2D m_Rigibody;

    protected override void GetMemberReference()
    {
        m_Rigibody = GetComponent<Rigidbody2D>();
    }
}
