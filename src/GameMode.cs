/// <summary>
/// Game modes; Classic is zero and therefore the default value.
/// </summary>
public enum GameMode
{
  Classic,
  Arcade,
}
