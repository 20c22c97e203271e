/*
 * Drives a moving star or enemy. SetEntityData loads speed, direction and gravity from an
 * EnemyEntity. On each physics step, the subclass Move or StopMove runs depending on m_EnableMove,
 * and then PassBorder checks the exit edge. m_EnableMove turns on in OnEnable through ObjEnable,
 * and LaunchGame player events can switch it either way. The LaunchGame listener is registered in
 * GetMemberReference and removed in DestroySelf.
 */
using System;
using UnityEngine;

public abstract class AbstractStarActBehaviour : AbstractRoleBehaviour
{
    [SerializeField]
    protected float m_MoveSpeed = 0.5f;
    /// <summary>
    /// Y limits used by the subclasses' PassBorder checks, one for each direction of travel.
    /// </summary>
    protected float m_DestoryDownBorder = -9;
    protected float m_DestoryUpBorder = 9;
    /// <summary>
    /// Vertical sign: 1 moves up and -1 moves down. SetEntityData treats 0 from data as "choose
    /// one".
    /// </summary>
    protected int m_MoveDirection = 1;
    private GameObject m_GravityWarningObj;
    protected NomalStarMoveAction m_NormalStarMove;
    protected AbstractGravity m_Gravity;
    protected bool m_EnableMove;

    protected override void DestroySelf()
    {
        Singleton<EventObserverMgr>.Instance.RemoveEventListener(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.LaunchGame, LaunchGameMethod);
    }

    protected override void GetMemberReference()
    {
        m_NormalStarMove = GetComponent<NomalStarMoveAction>();
        m_Gravity = GetComponent<AbstractGravity>();
        m_GravityWarningObj = BaseOption.FindChild(gameObject, "Gravity");
        Singleton<EventObserverMgr>.Instance.RegisterAction(ObserverEventType.PlayerCtrlEvent, ObserverEventContent.LaunchGame, LaunchGameMethod);
    }


    protected override void OnInit()
    {
    }

    private void OnEnable()
    {
        ObjEnable();
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
    }

    protected override void OnFixedUpdate()
    {
        base.OnFixedUpdate();
        if (m_EnableMove)
        {
            Move();
        }
        else
        {
            StopMove();
        }

        PassBorder();
    }

    public void HideGravityWarning()
    {
        if (m_GravityWarningObj != null)
        {
            m_GravityWarningObj.SetActive(false);
        }
    }


    private void LaunchGameMethod(object parameter)
    {
        // The event must carry a boxed bool; any other payload makes the cast throw.
        bool enable = (bool)parameter;
        m_EnableMove = enable;
    }

    protected virtual void ObjEnable()
    {
        m_EnableMove = true;
    }

    public void SetEntityData(EnemyEntity data, StarSpawnDir dir)
    {
        m_MoveSpeed = data.MoveSpeed;
        m_MoveDirection = data.MoveDir;
        // Up spawns move down and Down spawns move up. For any other side, Random.Range(1,10)
        // returns 1..9, so 6..9 (4 of 9) gives up and 1..5 (5 of 9) gives down.
        if (m_MoveDirection == 0)
        {
            if (dir == StarSpawnDir.Up)
            {
                m_MoveDirection = -1;
            }
            else if (dir == StarSpawnDir.Down)
            {
                m_MoveDirection = 1;
            }
            else
            {
                int rangeVal = UnityEngine.Random.Range(1, 10);
                if (rangeVal > 5)
                {
                    m_MoveDirection = 1;
                }
                else
                {
                    m_MoveDirection = -1;
                }
            }
        }
        // Fetched here as well in case data arrives before GetMemberReference has run.
        if (m_Gravity == null)
        {
            m_Gravity = GetComponent<AbstractGravity>();
        }
        m_Gravity.SetGravity(data);
        // Without EnableChangeDir, the move action keeps whatever horizontal drift it already had,
        // which is 0 on a fresh object.
        if (data.EnableChangeDir > 0)
        {
            m_NormalStarMove.SetSpawnDir(dir);
        }
    }

    protected abstract void Move();
    protected abstract void StopMove();
    protected abstract void PassBorder();
}
