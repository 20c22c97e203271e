/// <summary>
/// Role states; None is zero and the default, PlayerStatMove is one.
/// </summary>
public enum RoleState
{
  None,
  PlayerStatMove,
}
