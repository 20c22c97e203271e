/*
 * Runs a timed auto-attack loop for a role. A target is locked with LockEnemy or with
 * CheckIfLockEnemy, which locks only within m_AttackDistance. StartAttack and StopAttack switch
 * the per-frame Attack call on and off. Attack turns toward the target through
 * RotateToAttackDelegate and fires StartAttackDelegate when the cooldown allows, calling
 * CoolDownAttackDelegate on each waiting frame.
 */
using System;
using UnityEngine;

/// <summary>
/// 玩家攻击行为
/// </summary>
public class RoleAttackAction : AbstractRoleAction
{
    #region MemberField

    //玩家攻击的最大距离
    protected float m_AttackDistance = 0.5f;

    //玩家攻击频率间隔
    protected float m_AttackCoolDown = 1;

    //锁定的敌人
    private GameObject m_LockGameObject;

    //玩家是否锁定敌人，如果玩家锁定敌人，就会自动攻击（假自动）
    private bool m_Attack;

    //玩家攻击的伤害值
    protected double m_AttackValue;

    //玩家攻击时间冷却计时器
    private float m_AttackCoolDownTimer;

    /// <summary>
    /// The fire callback; the cooldown starts only when this is assigned.
    /// </summary>
    public Action StartAttackDelegate;

    public Action CoolDownAttackDelegate;

    public Action<Vector3> RotateToAttackDelegate;
    #endregion

    #region Logic

    public GameObject GetLockEnemyObj
    {
        get { return this.m_LockGameObject; }
    }

    /// <summary>
    /// While m_Attack is set, Attack runs every frame and turns toward the locked object, if any.
    /// Lock a target with LockEnemy or CheckIfLockEnemy before StartAttack.
    /// </summary>
    protected override void OnUpdate()
    {
        base.OnUpdate();

        if (this.m_Attack)
        {
            this.Attack(this.m_LockGameObject);
        }
    }

    protected override void GetMemberReference()
    {
    }

    protected override void OnInit()
    {
    }

    protected override void DestroySelf()
    {
        this.m_LockGameObject = null;

        StartAttackDelegate = null;

        CoolDownAttackDelegate = null;

        RotateToAttackDelegate = null;
    }

    /// <summary>
    /// The float damage value is stored in a double field.
    /// </summary>
    public void SetMemberAttackInfo(float attackCoolDown, float attackDistance, float attackValue)
    {
        this.m_AttackCoolDown = attackCoolDown;
        this.m_AttackDistance = attackDistance;
        this.m_AttackValue = attackValue;
    }

    public void StartAttack()
    {
        this.m_Attack = true;
    }

    public void StopAttack()
    {
        this.m_Attack = false;
    }

    public void CancelLockEnemy()
    {
        this.m_LockGameObject = null;
    }

    /// <summary>
    /// 攻击方法
    /// </summary>
    /// <param name="obj"></param>
    private void Attack(GameObject obj)
    {
        // A cancelled lock or a destroyed target leaves nothing to turn toward.
        if (this.RotateToAttackDelegate != null && obj != null)
        {
            Vector3 tDir = obj.transform.position - this.transform.position;
            tDir.Normalize();
            this.RotateToAttackDelegate(tDir);
        }

        // A timer of exactly 0 means "never fired", which holds only before the first shot;
        // StopAttack does not reset it. If no fire callback is assigned, the timer stays 0 and
        // nothing fires.
        if (this.m_AttackCoolDownTimer == 0)
        {
            //攻击
            if (this.StartAttackDelegate != null)
            {
                this.StartAttackDelegate();
                // Restarting at 0.1 rather than 0 keeps the "never fired" branch from running
                // again. The wait is therefore cooldown minus 0.1: with a cooldown of 1, about 0.9
                // s plus one frame between shots.
                this.m_AttackCoolDownTimer = .1f;
            }
        }
        else
        {
            // Firing does not depend on a locked target; it goes on even when obj is null.
            if (this.m_AttackCoolDownTimer < this.m_AttackCoolDown)
            {
                this.m_AttackCoolDownTimer += Time.deltaTime;

                if (this.CoolDownAttackDelegate != null)
                {
                    this.CoolDownAttackDelegate();
                }
            }
            else
            {
                this.m_AttackCoolDownTimer = .1f;
                //攻击
                if (this.StartAttackDelegate != null)
                {
                    this.StartAttackDelegate();
                }
            }
        }
    }

    public void LockEnemy(GameObject obj)
    {
        this.m_LockGameObject = obj;
    }

    public void ForwardEnemy()
    {
        // A lock must be set first; with none, reading its transform throws.
        this.transform.LookAt(this.m_LockGameObject.transform);
    }

    /// <summary>
    /// 检测锁定的敌人
    /// </summary>
    /// <param name="lockEnemy"></param>
    /// <returns></returns>
    public bool CheckIfLockEnemy(GameObject lockEnemy)
    {
        float tDistance = Vector3.Distance(this.transform.position, lockEnemy.transform.position);
        // At attack distance 0.5, a target 0.4 away is locked and true returned. Out of range, the
        // earlier lock is left as it was.
        if (tDistance <= this.m_AttackDistance)
        {
            this.LockEnemy(lockEnemy);

            return true;
        }
        else
        {
            return false;
        }
    }


    #endregion
}
