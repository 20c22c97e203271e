/// <summary>
/// Reward kinds: Mineral is 1, GemStone 2; zero has no name.
/// </summary>
public enum LevelBounceType
{
  Mineral = 1,
  GemStone,
}
