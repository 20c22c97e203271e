/// <summary>
/// Input choices: keyboard or joystick, with KeyBoard as the default.
/// </summary>
public enum PlayOptionEnum
{
  KeyBoard,
  JoyStick,
}
