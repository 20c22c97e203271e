/*
 * Moves a star by setting its Rigidbody2D velocity. The vertical part is direction times speed,
 * and the horizontal drift comes from the spawn side chosen in SetSpawnDir.
 */
using System;
using UnityEngine;

public class NomalStarMoveAction : RoleMoveAction
{
    private float m_XMoveDir;
    private StarSpawnDir m_SpawnDir;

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

    public void SetSpawnDir(StarSpawnDir dir)
    {
        m_SpawnDir = dir;
        float xDir = 0;
        // Up and Down spawns draw a float drift in -1..1.1. Right spawns drift left (-1) and Left
        // spawns drift right (1). Any other value gives no drift.
        if (m_SpawnDir == StarSpawnDir.Up || m_SpawnDir == StarSpawnDir.Down)
        {
            xDir = UnityEngine.Random.Range(-1, 1.1f);
        }
        else if (m_SpawnDir == StarSpawnDir.Right)
        {
            xDir = -1;
        }
        else if (m_SpawnDir == StarSpawnDir.Left)
        {
            xDir = 1;
        }

        m_XMoveDir = xDir;
    }

    public void Move(float speed, int direction)
    {
        if (m_Rigibody != null)
        {
            // The drift is not scaled by speed. Example: drift 0.5, speed 2 and direction -1 give
            // a velocity of (0.5,-2).
            m_Rigibody.velocity = new Vector2(m_XMoveDir, direction * speed);
        }
    }

    public void StopMove()
    {
        if (m_Rigibody != null)
        {
            m_Rigibody.velocity = Vector2.zero;
        }
    }
}
