/*
 * Gives a star a gravity field. A CircleCollider2D trigger sized by m_GravityRadius marks the
 * field, and subclasses use GravityRadiusEnter and GravityRadiusExit to set m_DragObj and
 * isEnableGravity. On each physics step where the pull is on and m_DragObj is known, the dragged
 * collider's Rigidbody2D goes to GrivityDrag. GrivityDrag does not move the body: it sends a pull
 * vector as an UpdateGravity scene event. SetGravity reads m_StarCollider, so GetMemberReference
 * must have run before it.
 */
using System;
using UnityEngine;

public abstract class AbstractGravity : AbstractRoleAction
{
    /// <summary>
    /// Set by subclasses when the player enters the field and cleared when it leaves. GrivityDrag
    /// also clears it when the player can't move, and the pull then stays off until a new enter
    /// event.
    /// </summary>
    protected bool isEnableGravity;
    protected Collider2D m_DragObj;
    private Rigidbody2D m_DragRigiBody;

    [SerializeField]
    protected float m_GravityRadius;
    [SerializeField]
    protected float m_GravityValue;

    private PlayerActBehaviour m_Player;

    protected CircleCollider2D m_StarCollider;

    protected override void DestroySelf()
    {
    }

    protected override void GetMemberReference()
    {
        // A CircleCollider2D is needed on the same object. The serialized radius sizes the trigger
        // until SetGravity replaces it.
        m_StarCollider = GetComponent<CircleCollider2D>();
        m_StarCollider.radius = m_GravityRadius;
    }

    protected override void OnInit()
    {
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
    }

    protected override void OnFixedUpdate()
    {
        base.OnFixedUpdate();

        if (isEnableGravity)
        {
            if (m_DragObj != null)
            {
                // The body is looked up once, from the first dragged collider, and then kept. A
                // later change to m_DragObj does not refresh it.
                if (m_DragRigiBody == null)
                {
                    m_DragRigiBody = m_DragObj.GetComponent<Rigidbody2D>();
                }
                GrivityDrag(m_DragRigiBody);
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        GravityRadiusEnter(other);
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        GravityRadiusExit(other);
    }

    public void SetGravity(EnemyEntity enemy)
    {
        m_GravityValue = enemy.GravityValue;
        m_GravityRadius = enemy.GravityRadius;
        m_StarCollider.radius = m_GravityRadius;
        // A zero radius turns the trigger off, so no enter or exit events reach this object; a
        // positive one turns it on again for a pooled body reused with other data.
        m_StarCollider.enabled = m_GravityRadius != 0;
    }
    private void EnableGravity(bool enable)
    {
        isEnableGravity = enable;
        // The same bool is sent with the EnterGravity player event, so listeners learn when the
        // pull starts and stops.
        Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.EnterGravity, enable);
    }

    protected virtual void GrivityDrag(Rigidbody2D rigiBody)
    {
        Vector2 pos = transform.position - rigiBody.transform.position;
        pos.Normalize();

        // The pull only applies beyond 1 unit from the center. Example: star at (0,3), player at
        // (0,0) and m_GravityValue 2 give the direction (0,1) and a pull of (0,2). Closer than 1
        // unit, nothing is sent.
        if (Vector3.Distance(transform.position, rigiBody.transform.position) > 1f && isEnableGravity)
        {
            if (!m_Player)
            {
                // The player component is cached from the first body that is dragged.
                m_Player = rigiBody.GetComponent<PlayerActBehaviour>();
            }
            if (m_Player.CheckEnableMove())
            {
                Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.UpdateGravity, pos * m_GravityValue);
            }
            else
            {
                if (isEnableGravity)
                    isEnableGravity = false;
            }
        }
    }

    protected abstract void GravityRadiusEnter(Collider2D collision);
    protected abstract void GravityRadiusExit(Collider2D collision);
}
