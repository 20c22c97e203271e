/// <summary>
/// Character choices; None is zero, so it is the default value.
/// </summary>
public enum CharacterEnum
{
  None,
  Assian,
  King,
  Innocent,
  Queen,
}
