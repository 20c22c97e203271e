/// <summary>
/// Window UI kinds numbered zero to nine; None is the default.
/// </summary>
public enum WindowUIType
{
  None,
  UIMineralExchange,
  UISetting,
  UIShipHouse,
  UISign,
  UIGameOver,
  UIReStart,
  UISuccess,
  UILaunch,
  UILevelSelect,
}
