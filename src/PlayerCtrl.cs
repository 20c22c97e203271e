/*
 * Forwards game-level player commands to the ship's PlayerActBehaviour. m_PlayerAct is assigned
 * only in InitPlayer, so InitPlayer must run before any other method here, or the forwarded call
 * throws.
 */
using UnityEngine;

public class PlayerCtrl : RoleCtrl
{
    private PlayerActBehaviour m_PlayerAct;

    protected override void DestroySelf()
    {
    }

    protected override void GetMemberReference()
    {
    }

    protected override void OnInit()
    {
    }

    public void PlayerUpSpeed()
    {
        m_PlayerAct.PlayerUpSpeed();
    }
    public void DisableSkillCoolDown()
    {
        m_PlayerAct.DisableSkillCoolDown();
    }
    public void RecoverNormalSpeed()
    {
        m_PlayerAct.RecoverNormalSpeed();
    }
    public void MoveForward()
    {
        m_PlayerAct.MoveForward();
    }

    public void InitMovePos()
    {
        m_PlayerAct.InitMovePos();
    }
    public void InitPlayer(ShipEntity ship)
    {
        // The ship Id is cast to ShipTypeEnum, and the enum name is used as the resource name. An
        // Id with no matching member gives its digits instead, for example "7".
        ShipTypeEnum shipType = (ShipTypeEnum)ship.Id;
        GameObject player =
          Singleton<ResourcesMgr>.Instance.Load(ResourcesMgr.ResourceType.Role_Ship, shipType.ToString(), true, true);

        m_PlayerAct = player.GetComponent<PlayerActBehaviour>();
        // The ship's speed is split into the lerp and gravity speeds; see
        // PlayerMoveAction.SetMoveAndGravitySpeed.
        m_PlayerAct.SetMoveAndGravitySpeed(ship.ShipSpeed);
    }

    public void UpdateGravity(Vector2 gravity)
    {
        m_PlayerAct.UpdateGravity(gravity);
    }
    public void EnableMove(bool enable)
    {
        m_PlayerAct.EnableMove(enable);
    }
    public void EnableTrigger(bool trigger)
    {
        m_PlayerAct.EnableTrigger(trigger);
    }
    public void SetPlayerOver(bool gameOver)
    {
        m_PlayerAct.SetPlayerAnimGameOver(gameOver);
    }

    public void ReLifePlayer()
    {
        // Only the position is reset to the origin. Movement, trigger and game-over states are
        // left as they are.
        m_PlayerAct.transform.position = Vector3.zero;
    }
    public void EnterGravity(bool enter)
    {
        m_PlayerAct.EnterGravity(enter);
    }

}
