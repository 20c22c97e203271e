/// <summary>
/// Star spawn directions; None is zero, then Up, Down, Left, Right.
/// </summary>
public enum StarSpawnDir
{
	None,
	Up,
	Down,
	Left,
	Right,
}
