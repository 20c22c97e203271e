/*
 * Holds one ship-table row; ShipModel leaves UpMineralBase and ShipHaveBuy unset, so they load as
 * 0 and false.
 */
using UnityEngine;

public class ShipEntity : AbstractEntity
{
    public string ShipName;
    public float ShipSpeed;
    public float ShipTempSpeed;
    public int UpMineralBase;
    public string ShipSprite;
    public string ShipDepict;
    public float ShipMaxSpeed;
    public bool ShipHaveBuy;
}
