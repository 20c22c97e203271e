/// <summary>
/// Animation identifiers; MoveBlend is the only member, with value zero.
/// </summary>
public enum AnimationName
{
  MoveBlend,
}
