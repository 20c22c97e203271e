/*
 * Builds GameLevel entities from GameLevel.data, one per parser row, for AbstractModel to store.
 */
using System.Globalization;

/// <summary>
/// 游戏关卡实体初始化
/// </summary>
public class GameLevelModel : AbstractModel<GameLevelModel, GameLevel>
{
    protected override string FileName
    {
        get { return "GameLevel.data"; }
    }

    /// <summary>
    /// Decimal columns use the invariant culture, so "2.5" reads as 2.5 on any device; EnemyType
    /// stays raw text, and a non-numeric number cell throws and aborts the load.
    /// </summary>
    protected override GameLevel MakeEntity(GameDataTableParser parse)
    {
        return new GameLevel()
        {
            Id = int.Parse(parse.GetFieldValue("Id")),
            LevelDuration = float.Parse(parse.GetFieldValue("LevelDuration"), CultureInfo.InvariantCulture),
            GetValue = int.Parse(parse.GetFieldValue("GetValue")),
            GetBounce = int.Parse(parse.GetFieldValue("GetBounce")),
            EnemyType = parse.GetFieldValue("EnemyType"),
            Background = parse.GetFieldValue("Background"),
            ScrollSpeed = float.Parse(parse.GetFieldValue("ScrollSpeed"), CultureInfo.InvariantCulture),
            BounceType = int.Parse(parse.GetFieldValue("BounceType")),
            LevelTitle = parse.GetFieldValue("LevelTitle"),
        };
    }
}
