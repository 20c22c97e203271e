/// <summary>
/// Shared compile-time constants for UI names, animation tags and layers, object tags, sound names,
/// button effects and an int of 5. The three names ending in "(Clone)" follow Unity's naming for
/// instantiated prefab copies. AnimTagForward and AnimForward hold the same string, so they compare
/// equal.
/// </summary>
public static class GameTags
{
  public const string UIMineralExchange = "UIMineralExchange";
  public const string UISetting = "UISetting";
  public const string AnimTagForward = "Forward";
  public const string AnimTagJump = "Jump";
  public const string AnimAttack = "Attack";
  public const string AnimBattleLayer = "Battle";
  public const string AnimForward = "Forward";
  public const string AnimGameOver = "GameOver";
  public const string Enemy = "Enemy";
  public const string Player = "Player";
  public const string LoginBgSound = "LoginBgSound";
  public const string GameBgSound = "GameBgSound";
  public const string ButEffect1 = "ButEffect1";
  public const string ButEffect2 = "ButEffect2";
  public const string ButEffect3 = "ButEffect3";
  public const string UIIgnoreTag = "UIIgnoreTag";
  public const string Eagle = "Eagle(Clone)";
  public const string HuntSky = "HuntSky(Clone)";
  public const string Rocket = "Rocket(Clone)";
  public const int ShipRelifeHP = 5;
}
