/// <summary>
/// Callback taking one optional object; calls may omit it and pass null.
/// </summary>
public delegate void OnActionHandler(object parameter = null);
