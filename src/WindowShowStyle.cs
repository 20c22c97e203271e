/// <summary>
/// Window show styles, numbered zero to five, with Normal as the default.
/// </summary>
public enum WindowShowStyle
{
	Normal,
	CenterToBig,
	FromTop,
	FromDown,
	FromLeft,
	FromRight,
}
