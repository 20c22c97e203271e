/// <summary>
/// Square colours; None is zero and the default value here.
/// </summary>
public enum SquareType
{
  None,
  White,
  Black,
  Grey,
}
