/*
 * Handles the ship's collider. The first contact with an Enemy-tagged trigger sends GameOver and
 * turns the collider off, so no further contacts are reported until EnableTrigger(true).
 */
using System;
using UnityEngine;

public class PlayerCollideAction : RoleCollideAction
{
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

    public void EnableTrigger(bool trigger)
    {
        // m_Collider is turned on or off as a whole, so its trigger events stop as well.
        m_Collider.enabled = trigger;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag.Equals(GameTags.Enemy))
        {
            Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.GameOver, null);
            EnableTrigger(false);
        }
    }
}
