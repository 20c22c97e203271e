/// <summary>
/// Pool identifiers: Enemy is zero and EnemyBlood is one.
/// </summary>
public enum PoolName
{
  Enemy,
  EnemyBlood,
}
