/// <summary>
/// Window container positions: four corners and Center, numbered zero to four.
/// </summary>
public enum WindowUIContainerType
{
	TopLeft,
	TopRight,
	BottomLeft,
	BottomRight,
	Center,
}
