/// <summary>
/// Level bar item kinds: start, run and success, numbered zero to two.
/// </summary>
public enum LevelBarItemType
{
	GameStartItem,
	GameRunItem,
	GameSuccessItem,
}
