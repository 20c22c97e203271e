/// <summary>
/// Compile-time constants for a host string and an integer port.
/// </summary>
public static class SocketHost
{
  public const string IP = "192.168.31.71";
  public const int Port = 8102;
}
