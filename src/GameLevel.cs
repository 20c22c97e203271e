/*
 * Holds one level-table row; GameLevelModel fills every field from its column.
 */
using UnityEngine;
public class GameLevel : AbstractEntity
{
    public float LevelDuration;
    public int GetValue;
    public int GetBounce;
    public string EnemyType;
    public string Background;
    public float ScrollSpeed;
    public int BounceType;
    public string LevelTitle;
}
