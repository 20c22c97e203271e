/*
 * Moves a black hole vertically through the shared star move action and reports when it leaves the
 * screen edge it is heading toward.
 */
using UnityEngine;

public class BlackHoleActBehaviour : AbstractStarActBehaviour
{
    protected override void GetMemberReference()
    {
        base.GetMemberReference();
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
        // Only the border ahead is checked. Example: with direction -1 and y of -9.5, the pass
        // event is sent, and it is sent again on each later step while the object stays beyond the
        // border.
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
