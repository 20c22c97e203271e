/// <summary>
/// View UI kinds; None is zero, GameOverPanel is one.
/// </summary>
public enum ViewUIType
{
	None,
	GameOverPanel,
}
