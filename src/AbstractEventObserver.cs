/*
 * Keeps a per-instance table mapping each event key to its handlers, and calls them in
 * registration order when the event is dispatched. AddEventListener creates a key's list on first
 * use. RemoveEventListener drops the key once its list empties, so the table holds only keys with
 * at least one handler. Dispatch passes the same parameter object to every non-null handler for
 * the key.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractEventObserver
{
    /// <summary>
    /// Handlers are appended without a duplicate check, so a handler added twice runs twice per
    /// dispatch.
    /// </summary>
    private Dictionary<ObserverEventContent, List<OnActionHandler>> dic = new Dictionary<ObserverEventContent, List<OnActionHandler>>();

    protected AbstractEventObserver()
    {

    }

    /// <summary>
    /// 添加事件监听器
    /// </summary>
    /// <param name="eventContent">事件内容</param>
    /// <param name="handler">事件处理器</param>
    public void AddEventListener(ObserverEventContent eventContent, OnActionHandler handler)
    {
        if (dic.ContainsKey(eventContent))
        {
            dic[eventContent].Add(handler);
        }
        else
        {
            List<OnActionHandler> lst = new List<OnActionHandler>();
            lst.Add(handler);
            dic.Add(eventContent, lst);
        }
    }
	
	/// <summary>
	/// 移除事件监听器
	/// </summary>
	/// <param name="eventContent">事件内容</param>
	/// <param name="handler">事件处理器</param>
	public void RemoveEventListener(ObserverEventContent eventContent, OnActionHandler handler)
	{
		if (dic.ContainsKey(eventContent))
		{
			List<OnActionHandler> lst = dic[eventContent];
            // List.Remove takes only the first match, so one call undoes one of several duplicate
            // registrations.
            lst.Remove(handler);
            if (lst.Count == 0)
            {
                dic.Remove(eventContent);
            }
		}
	}
	
	/// <summary>
	/// 移除所有委托
	/// </summary>
	public void RemoveAllEventListener()
	{
        foreach (ObserverEventContent key in dic.Keys)
        {
			List<OnActionHandler> lst = dic[key];
            lst.Clear();
		}
        dic.Clear();
	}
    
    /// <summary>
    /// 发送事件
    /// </summary>
    /// <param name="eventContent">事件内容</param>
    public void Dispatch(ObserverEventContent eventContent, object parameter)
    {
        // Dispatching an event that has no listeners does nothing.
        if (dic.ContainsKey(eventContent))
        {
            List<OnActionHandler> lst = dic[eventContent];
            if (lst != null && lst.Count > 0)
            {
                for (int i = 0; i < lst.Count; i++)
                {
                    if (lst[i] != null)
                    {
                        lst[i].Invoke(parameter);
                    }
                }
            }
        }
    }
}
