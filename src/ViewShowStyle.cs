/// <summary>
/// View show styles, numbered zero to five, with Normal as the default.
/// </summary>
public enum ViewShowStyle
{
	Normal,
	ConterToBig,
	FromTop,
	FromDown,
	FromLeft,
	FromRight,
}
