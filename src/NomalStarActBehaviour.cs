/*
 * Moves an ordinary star vertically through the shared move action and reports when it passes the
 * screen edge it is heading toward.
 */
using UnityEngine;

public class NomalStarActBehaviour : AbstractStarActBehaviour
{
    protected override void GetMemberReference()
    {
        base.GetMemberReference();
    }

    protected override void OnInit()
    {
        base.OnInit();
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
        // Only the border ahead is checked. Moving up with y of 9.2 sends the pass event; moving
        // down, a y of 9.2 is ignored.
        float yPos = transform.position.y;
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
