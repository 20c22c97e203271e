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
    /// float.Parse and int.Parse use the current culture and throw on a blank or non-numeric cell,
    /// which stops the whole table load. The EnemyType cast accepts any integer.
    /// </summary>
    protected override EnemyEntity MakeEntity(GameDataTableParser parse)
    {
        return new EnemyEntity()
        {
            Id = int.Parse(parse.GetFieldValue("Id").ToString()),
            EnemyName = parse.GetFieldValue("EnemyName"),
            GravityRadius = float.Parse(parse.GetFieldValue("GravityRadius")),
            GravityValue = float.Parse(parse.GetFieldValue("GravityValue")),
            MoveSpeed = float.Parse(parse.GetFieldValue("MoveSpeed")),
            Sprite = parse.GetFieldValue("Sprite"),
            SpawnPos = parse.GetFieldValue("SpawnPos"),
            MoveDir = int.Parse(parse.GetFieldValue("MoveDir")),
            SpawnInterval = float.Parse(parse.GetFieldValue("SpawnInterval")),
            EnableChangeDir = int.Parse(parse.GetFieldValue("EnableChangeDir")),
            SpawnAdjustVal = float.Parse(parse.GetFieldValue("SpawnAdjustVal")),
            EnemyType = (EnemyTypeEnum)int.Parse(parse.GetFieldValue("EnemyType")),
        };
    }
}
