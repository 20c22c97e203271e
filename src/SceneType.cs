/// <summary>
/// Scene identifiers numbered zero to seven, with None as the default.
/// </summary>
public enum SceneType
{
	None,
	GameInit,
	CharacterSel,
	GameLoading,
	GameRun,
	GameBattle,
	GameStart,
	GameTask,
}
