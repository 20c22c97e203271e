/// <summary>
/// Level scroll directions; None is zero and the default, then Left, Right.
/// </summary>
public enum ScrollLevelDir
{
	None,
	Left,
	Right,
}
