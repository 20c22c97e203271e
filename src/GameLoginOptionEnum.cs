/// <summary>
/// Two login choices, Register and Login, with Register as the default.
/// </summary>
public enum GameLoginOptionEnum
{
	Register,
	Login,
}
