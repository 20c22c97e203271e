/// <summary>
/// Ship kinds: Rocket 1, Eagle 2, HuntSky 3; zero is unnamed.
/// </summary>
public enum ShipTypeEnum
{
  Rocket = 1,
  Eagle,
  HuntSky,
}
