/// <summary>
/// Base of the actions a role is made of (move, collide, gravity, attack, hurt, search).
/// </summary>
public abstract class AbstractRoleAction : AbstractBehaviour
{
}
