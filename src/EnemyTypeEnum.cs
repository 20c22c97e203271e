/// <summary>
/// Enemy kinds numbered one to four; zero is the unnamed default.
/// </summary>
public enum EnemyTypeEnum
{
  SpaceTrash = 1,
  Meteorolite = 2,
  Star = 3,
  StaticMeteorolite = 4,
}
