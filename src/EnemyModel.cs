using System.Globalization;

/// <summary>
/// 敌人实体初始化
/// </summary>
public class EnemyModel : AbstractModel<EnemyModel, EnemyEntity>
{
    protected override string FileName
    {
        get { return "Enemy.data"; }
    }

    /// <summary>
    /// float.Parse reads the table's dot decimals whatever the device's culture. A blank or
    /// non-numeric cell throws, which stops the whole table load. The EnemyType cast accepts any
    /// integer.
    /// </summary>
    protected override EnemyEntity MakeEntity(GameDataTableParser parse)
    {
        return new EnemyEntity()
        {
            Id = int.Parse(parse.GetFieldValue("Id")),
            EnemyName = parse.GetFieldValue("EnemyName"),
            GravityRadius = float.Parse(parse.GetFieldValue("GravityRadius"), CultureInfo.InvariantCulture),
            GravityValue = float.Parse(parse.GetFieldValue("GravityValue"), CultureInfo.InvariantCulture),
            MoveSpeed = float.Parse(parse.GetFieldValue("MoveSpeed"), CultureInfo.InvariantCulture),
            Sprite = parse.GetFieldValue("Sprite"),
            SpawnPos = parse.GetFieldValue("SpawnPos"),
            MoveDir = int.Parse(parse.GetFieldValue("MoveDir")),
            SpawnInterval = float.Parse(parse.GetFieldValue("SpawnInterval"), CultureInfo.InvariantCulture),
            EnableChangeDir = int.Parse(parse.GetFieldValue("EnableChangeDir")),
            SpawnAdjustVal = float.Parse(parse.GetFieldValue("SpawnAdjustVal"), CultureInfo.InvariantCulture),
            EnemyType = (EnemyTypeEnum)int.Parse(parse.GetFieldValue("EnemyType")),
        };
    }
}
