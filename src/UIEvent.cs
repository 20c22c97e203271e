/// <summary>
/// UI events; SelectServerClose is the only member, with value zero.
/// </summary>
public enum UIEvent
{
  SelectServerClose,
}
