/// <summary>
/// Names of the canvases that hold the windows.
/// </summary>
public static class UIWindowName
{
    public const string GameStartCanvas = "GameStartCanvas";
    public const string GameRunCanvas = "GameRunCanvas";
}
