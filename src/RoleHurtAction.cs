/*
 * Keeps a role's hit points and defence, set through SetMemberRoleInfo, and applies hits in Hurt,
 * reporting each through HurtDelegate or DeadDelegate.
 */
using System;
using UnityEngine;

/// <summary>
/// 角色受伤行为
/// </summary>
public class RoleHurtAction : AbstractRoleAction
{
    #region MemberField

    private float m_CurrentHP;

    private float m_Defend;


    public Action HurtDelegate;

    public Action DeadDelegate;
    #endregion

    #region Logic

    protected override void DestroySelf()
    {
        if (this.HurtDelegate != null)
        {
            this.HurtDelegate = null;
        }
        if (this.DeadDelegate != null)
        {
            this.DeadDelegate = null;
        }
    }

    protected override void GetMemberReference()
    {
        
    }

    protected override void OnInit()
    {
        
    }

    public void Hurt(float attack)
    {
        // Defence takes off part of the hit, never more than all of it.
        float resultAttackVal = Mathf.Max(attack - this.m_Defend, 0);
        this.m_CurrentHP -= resultAttackVal;
        // HP 10, defence 2 and a hit of 5 give 3 damage and HP 7, so HurtDelegate runs. A
        // zero-damage hit also counts as a hurt. Every hit at HP 0 or below calls DeadDelegate
        // again.
        if (this.m_CurrentHP > 0)
        {
            if (this.HurtDelegate != null)
            {
                this.HurtDelegate();
            }
        }
        else
        {
            if (this.DeadDelegate != null)
            {
                this.DeadDelegate();
            }
        }
    }

    public virtual void SetMemberRoleInfo(float currentHP, float defend)
    {
        this.m_CurrentHP = currentHP;
        this.m_Defend = defend;
    }

    #endregion
}
