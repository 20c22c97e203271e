/*
 * Holds one enemy-table row as public fields; EnemyModel fills every field except LastSpawnTime,
 * which starts at 0.
 */
using UnityEngine;

public class EnemyEntity : AbstractEntity
{
    public string EnemyName;
    public float GravityRadius;
    public float GravityValue;
    public float MoveSpeed;
    public string Sprite;
    public string SpawnPos;
    public int MoveDir;
    public int EnableChangeDir;
    public float SpawnInterval;
    public float SpawnAdjustVal;
    public EnemyTypeEnum EnemyType;
    public float LastSpawnTime;
}
