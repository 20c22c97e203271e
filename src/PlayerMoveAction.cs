/*
 * Applies the player ship's movement. Outside gravity, the transform is lerped toward the target
 * and velocity is zeroed. Inside gravity, velocity is set from the offset to the target times
 * m_GravitySpeed, plus the stored pull.
 */
using UnityEngine;

public class PlayerMoveAction : RoleMoveAction
{
    private bool m_UseGravity;
    private Vector2 m_GravityValue;
    private Vector3 m_LastPos;
    private float m_GravitySpeed;
    private float m_MoveSpeed;

    protected override void OnUpdate()
    {
    }

    protected override void OnFixedUpdate()
    {
    }
    protected override void OnInit()
    {
    }

    protected override void DestroySelf()
    {
    }

    protected override void GetMemberReference()
    {
        base.GetMemberReference();
    }

    public void PlayerUpSpeed()
    {
        // PlayerUpSpeed and RecoverNormalSpeed must be paired; two boosts in a row give 6.25 times
        // the speed.
        m_MoveSpeed *= 2.5f;
    }

    public void RecoverNormalSpeed()
    {
        m_MoveSpeed /= 2.5f;
    }

    public void SetMoveAndGravitySpeed(float speed)
    {
        // Example: ship speed 10 gives a lerp fraction of 0.2 and a gravity steering factor of 5.
        m_MoveSpeed = speed / 50;
        m_GravitySpeed = speed / 2;
    }

    public void UpdateGravity(Vector2 gravity)
    {
        m_GravityValue = gravity;
    }

    public void StopPlayerVelocity()
    {
        m_Rigibody.velocity = Vector2.zero;
    }

    public void SetPlayerPos(Vector3 pos, bool gravity)
    {
        if (gravity)
        {
            Vector2 vel = Vector2.zero;
            // The stored pull is applied alone first. If the target changed since the last call,
            // it is replaced by steering plus pull.
            if (vel.magnitude < 1f)
            {
                vel = m_GravityValue;
                m_Rigibody.velocity = vel;
            }
            if (m_LastPos != pos)
            {
                vel = pos - transform.position;
                // Example: a target 2 units right of the ship, m_GravitySpeed 5 and a pull of
                // (0,-1) give a velocity of (10,-1).
                vel = vel * m_GravitySpeed + m_GravityValue;
                m_LastPos = pos;
                m_Rigibody.velocity = vel;
            }
        }
        else
        {
            // Vector3.Lerp clamps its fraction to 0..1. At 0.2, the ship covers 20% of the
            // remaining distance on each frame.
            transform.position = Vector3.Lerp(transform.position, pos, m_MoveSpeed);
            m_Rigibody.velocity = Vector2.zero;
        }
    }
}
