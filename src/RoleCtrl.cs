/// <summary>
/// Base of the scene controllers that pass calls on to a role.
/// </summary>
public abstract class RoleCtrl : AbstractBehaviour
{
}
