/*
 * Builds ShipEntity rows from Ship.data and reads decimal columns with the invariant culture, so a
 * dot decimal parses on any device.
 */
using System.Globalization;

/// <summary>
/// 飞船实体初始化
/// </summary>
public class ShipModel : AbstractModel<ShipModel, ShipEntity>
{
    protected override string FileName
    {
        get { return "Ship.data"; }
    }

    /// <summary>
    /// Each speed column must hold a number; a blank or non-numeric cell throws and aborts the
    /// whole table load from the AbstractModel constructor.
    /// </summary>
    protected override ShipEntity MakeEntity(GameDataTableParser parse)
    {
        return new ShipEntity()
        {
            Id = int.Parse(parse.GetFieldValue("Id")),
            ShipName = parse.GetFieldValue("ShipName"),
            ShipSpeed = float.Parse(parse.GetFieldValue("ShipSpeed"), CultureInfo.InvariantCulture),
            ShipSprite = parse.GetFieldValue("ShipSprite"),
            ShipDepict = parse.GetFieldValue("ShipDepict"),
            ShipMaxSpeed = float.Parse(parse.GetFieldValue("ShipMaxSpeed"), CultureInfo.InvariantCulture),
            ShipTempSpeed = float.Parse(parse.GetFieldValue("ShipTempSpeed"), CultureInfo.InvariantCulture),
        };
    }
}
