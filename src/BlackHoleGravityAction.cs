/*
 * Gives a black hole a pull that reaches the whole scene. Outside its trigger radius, each physics
 * step sends a pull toward the hole of strength m_GravityValue. Inside the radius, GrivityDrag
 * replaces this with a fixed strength of 4, or zero within 1 unit. OnEnable and OnDisable send
 * EnterGravity true and false, so the player is told about gravity for as long as a black hole is
 * active.
 */
using System;
using UnityEngine;

public class BlackHoleGravityAction : AbstractGravity
{
    private Rigidbody2D m_Player;

    protected override void GetMemberReference()
    {
        base.GetMemberReference();
        // Needs an object tagged Player with a Rigidbody2D when references are gathered.
        m_Player = GameObject.FindWithTag(GameTags.Player).GetComponent<Rigidbody2D>();
    }

    protected override void OnFixedUpdate()
    {
        Debug.Log("Fixed");
        // The base step runs GrivityDrag first, and only while the player is inside the radius.
        base.OnFixedUpdate();
        // After an exit, m_DragObj is kept but the flag is false, so the whole-scene pull takes
        // over again.
        if (!isEnableGravity)
        {
            Debug.Log("AllScene");
            Vector2 dir = transform.position - m_Player.transform.position;
            dir.Normalize();

            SafeGravity(dir);
        }
    }

    private void OnEnable()
    {
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.EnterGravity, true);
    }
    private void OnDisable()
    {
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.EnterGravity, false);
    }

    public void SafeGravity(Vector2 dir)
    {
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.UpdateGravity, dir * m_GravityValue);
    }
    protected override void GravityRadiusEnter(Collider2D collision)
    {
        Debug.Log("EnterGravity");
        // With zero strength, enter and exit are ignored, and the whole-scene pull sends zero
        // vectors.
        if (m_GravityValue == 0)
            return;
        if (collision.tag.Equals(GameTags.Player))
        {
            m_DragObj = collision;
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

    protected override void GrivityDrag(Rigidbody2D rigiBody)
    {
        Debug.Log("Dead Zone");
        Vector2 pos = transform.position - rigiBody.transform.position;
        pos.Normalize();
        if (isEnableGravity)
        {
            if (Vector3.Distance(transform.position, rigiBody.transform.position) > 1f)
            {
                // Example: a player 3 units below the hole gets (0,1)*4 = (0,4), whatever
                // m_GravityValue is.
                Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.UpdateGravity, pos * 4);
            }
            else
            {
                Debug.Log("0Velocity");
                Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.UpdateGravity, Vector2.zero);
            }
        }
    }
}
