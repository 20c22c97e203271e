/// <summary>
/// Two display modes, Normal and Banner; Normal is zero.
/// </summary>
public enum YomobMode
{
	Normal,
	Banner,
}
