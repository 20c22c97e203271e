using System.Collections.Generic;

/// <summary>
/// The game's event bus: one observer for each event type keeps the handlers of each event content.
/// </summary>
public class EventObserverMgr : Singleton<EventObserverMgr>
{
    private Dictionary<ObserverEventType, AbstractEventObserver> m_Observers = new Dictionary<ObserverEventType, AbstractEventObserver>()
    {
        { ObserverEventType.SceneActEvent, new StoryEventObserver() },
        { ObserverEventType.PlayerCtrlEvent, new OptionEventObserver() },
    };

    public void RegisterAction(ObserverEventType type, ObserverEventContent content, OnActionHandler handler)
    {
        m_Observers[type].AddEventListener(content, handler);
    }

    public void RemoveEventListener(ObserverEventType type, ObserverEventContent content, OnActionHandler handler)
    {
        m_Observers[type].RemoveEventListener(content, handler);
    }

    public void Dispatch(ObserverEventType type, ObserverEventContent content, object parameter = null)
    {
        m_Observers[type].Dispatch(content, parameter);
    }
}
