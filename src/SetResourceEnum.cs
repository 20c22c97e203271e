/// <summary>
/// Resource-setting actions for mineral, power and stone, numbered zero to two.
/// </summary>
public enum SetResourceEnum
{
  SetMineral,
  SetPower,
  SetStone,
}
