/*
 * Gives an ordinary star a gravity field that acts only on colliders tagged Player. An enter
 * stores the collider and turns the pull on, and the base class's drag then runs on each physics
 * step. An exit only turns the flag off. A star with zero gravity strength ignores both.
 */
using System;
using UnityEngine;

public class NomalStarGravityAction : AbstractGravity
{
    protected override void GravityRadiusEnter(Collider2D collision)
    {
        if (m_GravityValue == 0)
            return;
        if (collision.tag.Equals(GameTags.Player))
        {
            m_DragObj = collision;
            // Also sends EnterGravity true to player listeners.
            EnableGravity(true);
        }
    }

    protected override void GravityRadiusExit(Collider2D collision)
    {
        if (m_GravityValue == 0)
            return;
        if (collision.tag.Equals(GameTags.Player))
        {
            EnableGravity(false);
        }
    }

    private void EnableGravity(bool enable)
    {
        isEnableGravity = enable;
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.EnterGravity, enable);
    }

    private void GrivityDrag(Rigidbody2D rigiBody)
    {
        Vector2 pos = transform.position - rigiBody.transform.position;
        pos.Normalize();
        if (isEnableGravity)
        {
            Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.UpdateGravity, pos * m_GravityValue);
        }
    }
}
