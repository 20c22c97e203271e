/// <summary>
/// Observer event categories: scene activity and player control, numbered zero and one.
/// </summary>
public enum ObserverEventType
{
  SceneActEvent,
  PlayerCtrlEvent,
}
