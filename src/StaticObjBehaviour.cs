/*
 * A star that moves and leaves the screen like the others and may also spin in place. Whether it
 * spins is decided again on each enable, so an object reused from a pool can change between
 * spinning and still.
 */
using System;
using UnityEngine;

public class StaticObjBehaviour : AbstractStarActBehaviour
{
    private int m_RotateVal;
    [SerializeField]
    private float m_RotateSpeed = 3;

    protected override void ObjEnable()
    {
        // The base call turns movement back on.
        base.ObjEnable();
        // Random.Range(0,10) returns 0..9, and only 6..9 spin, which is 4 chances in 10.
        m_RotateVal = UnityEngine.Random.Range(0, 10);
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();

        if (m_RotateVal > 5)
        {
            // It turns m_RotateSpeed degrees per frame, so the spin rate depends on the frame rate.
            transform.Rotate(new Vector3(0, 0, -m_RotateSpeed));
        }
    }


    protected override void Move()
    {
        if (m_NormalStarMove != null)
        {
            m_NormalStarMove.Move(m_MoveSpeed, m_MoveDirection);
        }
    }

    protected override void StopMove()
    {
        if (m_NormalStarMove != null)
        {
            m_NormalStarMove.StopMove();
        }
    }

    protected override void PassBorder()
    {
        float yPos = transform.position.y;
        // Only the border in the direction of travel is checked, with the same limits of -9 and 9
        // as the other stars.
        if (m_MoveDirection < 0)
        {
            if (yPos < m_DestoryDownBorder)
            {
                Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.EnemyPassBorder, gameObject);
            }
        }
        else
        {
            if (yPos > m_DestoryUpBorder)
            {
                Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.EnemyPassBorder, gameObject);
            }
        }
    }
}
