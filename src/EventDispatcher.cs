/*
 * Routes byte buffers to callbacks kept in one dictionary keyed by ushort protocol code. Listeners
 * are added and removed per code. Dispatch passes the raw buffer to each listener for that code in
 * registration order, and the handler does any parsing.
 */
using System.Collections.Generic;

/// <summary>
/// 消息分发
/// </summary>
public class EventDispatcher : Singleton<EventDispatcher>
{
    //回调的集合
    private Dictionary<ushort, List<OnActionHandler>> dic = new Dictionary<ushort, List<OnActionHandler>>();

    /// <summary>
    /// 添加消息的监听
    /// </summary>
    /// <param name="protoCode">消息指令</param>
    /// <param name="handler">消息的回调</param>
    public void AddEventListener(ushort protoCode, OnActionHandler handler)
    {
        // Adding the same handler twice stores it twice, so Dispatch calls it twice.
        if (dic.ContainsKey(protoCode))
        {
            dic[protoCode].Add(handler);
        }
        else
        {
            List<OnActionHandler> list = new List<OnActionHandler>();
            list.Add(handler);
            dic.Add(protoCode, list);
        }
    }


    /// <summary>
    /// 移除
    /// </summary>
    /// <param name="protoCode">消息的指令</param>
    /// <param name="handler">回调</param>
    public void RemoveEventListener(ushort protoCode, OnActionHandler handler)
    {
        if (dic.ContainsKey(protoCode))
        {
            List<OnActionHandler> list = dic[protoCode];
            list.Remove(handler);
            // Removing a code's last handler drops its key, so a present key always means a
            // non-empty list; Remove clears only one copy of a duplicate.
            if (list.Count == 0)
            {
                dic.Remove(protoCode);
            }
        }
    }

    /// <summary>
    /// 分发
    /// </summary>
    public void Dispatch(ushort protoCode,byte[] buffer)
    {
        if (dic.ContainsKey(protoCode))
        {
            List<OnActionHandler> list = dic[protoCode];
            if (list != null && list.Count > 0)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    // Null entries added through AddEventListener are skipped rather than invoked.
                    if (list[i] != null)
                    {
                        list[i].Invoke(buffer);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 回调声明
    /// </summary>
    public delegate void OnActionHandler(byte[] buffer);

}
