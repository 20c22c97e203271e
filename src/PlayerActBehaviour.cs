/*
 * Controls the player ship. Input targets from MobileInput are clamped to the border fields and
 * then applied through PlayerMoveAction. Outside gravity, Update moves the ship by lerping its
 * position. Inside gravity, FixedUpdate steers it by velocity that includes the pull. While
 * movement is off, gravity and velocity are cleared on each frame. Drifting more than 1 unit past
 * any border while movement is on sends GameOver.
 */
using System;
using UnityEngine;

public class PlayerActBehaviour : AbstractRoleBehaviour
{
    private PlayerMoveAction m_PlayerMoveAction;
    private AbstractInput m_InputCtrl;
    /// <summary>
    /// Set only through EnableMove. It gates input, incoming gravity and the game-over check.
    /// </summary>
    private bool m_EnableMove;

    private PlayerCollideAction m_ColliderAction;
    /// <summary>
    /// Chooses which loop moves the ship: Update when false, FixedUpdate when true.
    /// </summary>
    private bool m_EnterGravity;

    // 小飞机的图片
    private SpriteRenderer m_SpriteRender;
    private SpriteRenderer m_WindowSprite;

    // 火焰
    private GameObject m_FireAnim;
    /// <summary>
    /// The flame's starting local position and scale are saved so RecoverNormalSpeed can restore
    /// them after a boost.
    /// </summary>
    private Vector3 m_FirePos;
    private Vector3 m_FireScale;

    // 飞船行动边界
    [SerializeField]
    private float m_UpBorder;
    [SerializeField]
    private float m_BottomBorder;
    [SerializeField]
    private float m_LeftBorder;
    [SerializeField]
    private float m_RightBorder;

    /// <summary>
    /// Set by MoveForward. Nothing in this class clears it.
    /// </summary>
    private bool m_MoveForward;

    protected override void DestroySelf()
    {
    }

    protected override void GetMemberReference()
    {
        m_PlayerMoveAction = GetComponent<PlayerMoveAction>();
        m_ColliderAction = GetComponent<PlayerCollideAction>();
        m_InputCtrl = new MobileInput();
        m_SpriteRender = GetComponent<SpriteRenderer>();

        m_Animator = BaseOption.FindChild<Animator>(gameObject, "Anim");
        m_FireAnim = BaseOption.FindChild(gameObject, "FireAnim");
        // The FireAnim child is required, because its transform is read right away. The Window
        // child is optional.
        m_FirePos = m_FireAnim.transform.localPosition;
        m_FireScale = m_FireAnim.transform.localScale;

        var tempWindow = BaseOption.FindChild(gameObject, "Window");
        if (tempWindow != null)
        {
            m_WindowSprite = tempWindow.transform.GetComponent<SpriteRenderer>();
        }

    }

    protected override void OnInit()
    {

    }

    protected override void OnUpdate()
    {
        base.OnUpdate();

        if (m_EnableMove && !m_EnterGravity)
        {
            Vector3 pos = m_InputCtrl.CheckMove(transform.position, m_EnableMove);
            // With no target, the return also skips the dead-zone check for this frame.
            if (pos == Vector3.zero)
            {
                return;
            }
            pos = CheckBorder(pos);
            m_PlayerMoveAction.SetPlayerPos(pos, false);
        }

        if (!m_EnableMove)
        {
            m_InputCtrl.CheckMove(transform.position, m_EnableMove);
            // While movement is off, the pull and velocity are cleared on every frame so the ship
            // stays still.
            m_PlayerMoveAction.UpdateGravity(Vector2.zero);
            m_PlayerMoveAction.StopPlayerVelocity();
        }

        // Input targets are clamped by CheckBorder, so this fires when something else, such as
        // gravity velocity, carries the ship more than 1 unit past a border. It repeats on every
        // frame while the ship stays out there.
        if (DeadZone(transform.position) && m_EnableMove)
        {
            Singleton<EventObserverMgr>.Instance.Dispatch(ObserverEventType.SceneActEvent, ObserverEventContent.GameOver, null);
        }
    }

    protected override void OnFixedUpdate()
    {
        base.OnFixedUpdate();

        if (m_EnableMove && m_EnterGravity)
        {
            Vector3 pos = m_InputCtrl.CheckMove(transform.position, m_EnableMove);
            if (pos == Vector3.zero)
            {
                // This early return also skips the forward push below for this step.
                return;
            }
            pos = CheckBorder(pos);
            m_PlayerMoveAction.SetPlayerPos(pos, true);
        }

        if (!m_EnableMove)
        {
            m_PlayerMoveAction.UpdateGravity(Vector2.zero);
            m_PlayerMoveAction.StopPlayerVelocity();
        }

        if (m_MoveForward)
        {
            // Asks for a target 10 units straight up, through the velocity path, on each physics
            // step.
            m_PlayerMoveAction.SetPlayerPos(new Vector3(transform.position.x, transform.position.y + 10, transform.position.z), true);
        }
    }

    public void PlayerUpSpeed()
    {
        m_PlayerMoveAction.PlayerUpSpeed();
        // The Eagle ship moves its flame down by 0.1 and all other ships by 0.5. In both cases the
        // flame grows 1.5 times, with its z scale forced to 1.
        if (gameObject.name.Equals(GameTags.Eagle))
        {
            m_FireAnim.gameObject.transform.localPosition = new Vector3(m_FirePos.x, m_FirePos.y - 0.1f, m_FirePos.z);
        }
        else
        {
            m_FireAnim.gameObject.transform.localPosition = new Vector3(m_FirePos.x, m_FirePos.y - 0.5f, m_FirePos.z);
        }
        m_FireAnim.gameObject.transform.localScale = new Vector3(m_FireScale.x * 1.5f, m_FireScale.y * 1.5f, 1);
    }

    public void DisableSkillCoolDown()
    {
    }

    public void RecoverNormalSpeed()
    {
        m_PlayerMoveAction.RecoverNormalSpeed();
        m_FireAnim.gameObject.transform.localPosition = m_FirePos;
        m_FireAnim.gameObject.transform.localScale = new Vector3(m_FireScale.x, m_FireScale.y, 1);
    }

    public void MoveForward()
    {
        // The collider is turned off first, so enemy contact can't end the game during the flight
        // out.
        m_ColliderAction.EnableTrigger(false);
        m_MoveForward = true;
    }

    public void SetMoveAndGravitySpeed(float speed)
    {
        m_PlayerMoveAction.SetMoveAndGravitySpeed(speed);
    }

    public void UpdateGravity(Vector2 gravity)
    {
        // Pulls that arrive while movement is off are dropped.
        if (m_EnableMove)
            m_PlayerMoveAction.UpdateGravity(gravity);
    }
    public void InitMovePos()
    {
        m_InputCtrl.InitPos(transform.position);
    }
    public void EnterGravity(bool enter)
    {
        m_EnterGravity = enter;
        if (!enter)
        {
            // Leaving the field clears the stored pull, so an old pull is not added to later
            // velocity.
            m_PlayerMoveAction.UpdateGravity(Vector2.zero);
        }
    }
    public void EnableMove(bool enable)
    {
        m_EnableMove = enable;
    }

    public bool CheckEnableMove()
    {
        return m_EnableMove;
    }
    public void SetPlayerAnimGameOver(bool gameOver)
    {
        m_SpriteRender.enabled = !gameOver;
        if (m_WindowSprite != null)
        {
            m_WindowSprite.enabled = !gameOver;
        }
        // m_Animator must have been found in GetMemberReference, or this call throws.
        m_Animator.SetBool(GameTags.AnimGameOver, gameOver);
        m_FireAnim.SetActive(!gameOver);
    }

    public void EnableTrigger(bool trigger)
    {
        m_ColliderAction.EnableTrigger(trigger);
    }


    public Vector3 CheckBorder(Vector3 pos)
    {
        // Example: with borders up 4 and bottom -4, the point (0,5) becomes (0,4).
        if (pos.y > m_UpBorder)
        {
            pos.y = m_UpBorder;
        }
        if (pos.y < m_BottomBorder)
        {
            pos.y = m_BottomBorder;
        }
        if (pos.x < m_LeftBorder)
        {
            pos.x = m_LeftBorder;
        }
        if (pos.x > m_RightBorder)
        {
            pos.x = m_RightBorder;
        }
        return pos;
    }

    public bool DeadZone(Vector3 pos)
    {
        // Example: with an up border of 4, y = 5.2 is dead but 4.8 is not.
        if (pos.y > m_UpBorder + 1f)
        {
            return true;
        }
        if (pos.y < m_BottomBorder - 1f)
        {
            return true;
        }
        if (pos.x < m_LeftBorder - 1f)
        {
            return true;
        }
        if (pos.x > m_RightBorder + 1f)
        {
            return true;
        }
        return false;
    }
}
