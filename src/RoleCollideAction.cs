/*
 * Caches the Collider2D on this object in m_Collider for derived roles; collision handling itself
 * is not done here.
 */
using UnityEngine;

/// <summary>
/// 角色敌人碰撞行为
/// </summary>
public class RoleCollideAction : AbstractRoleAction
{
    #region MemberField
    protected Collider2D m_Collider;
    #endregion

    #region Logic
    protected override void OnUpdate()
    {
        base.OnUpdate();
    }

    protected override void OnInit()
    {
    }

    protected override void DestroySelf()
    {
    }

    protected override void GetMemberReference()
    {
        this.m_Collider = GetComponent<Collider2D>();
    }
    #endregion
}
