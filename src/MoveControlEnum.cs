/// <summary>
/// Movement options: CharacterController, or Rigibody; CharacterController is the zero default.
/// </summary>
public enum MoveControlEnum
{
  CharacterController,
  Rigibody,
}
