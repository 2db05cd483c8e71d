/*
 * Routes UI events by id through one combined delegate per id, which listeners join and leave with
 * delegate + and -. Dispatch wraps the id and parameters in a new HUIEvent, runs every listener in
 * registration order, then calls Clear on it.
 */
using System.Collections.Generic;

/// <summary>
/// UI事件中心：按enUIEventID登记监听，派发时把参数装进HUIEvent交给每个监听者
/// </summary>
public class HUIEventManager : Singleton<HUIEventManager>
{
    public delegate void OnUIEventHandler(HUIEvent uiEvent);

    private readonly Dictionary<enUIEventID, OnUIEventHandler> handlers = new Dictionary<enUIEventID, OnUIEventHandler>();

    public void AddUIEventListener(enUIEventID eventID, OnUIEventHandler handler)
    {
        OnUIEventHandler current;
        // When the id is absent, current stays null, and null + handler is just handler.
        handlers.TryGetValue(eventID, out current);
        handlers[eventID] = current + handler;
    }

    public void RemoveUIEventListener(enUIEventID eventID, OnUIEventHandler handler)
    {
        OnUIEventHandler current;
        if (handlers.TryGetValue(eventID, out current))
        {
            // Removing the last listener stores null rather than dropping the key, which is why
            // dispatch tests for null.
            handlers[eventID] = current - handler;
        }
    }

    public void DispatchUIEvent(enUIEventID eventID)
    {
        DispatchUIEvent(eventID, new stUIEventParams());
    }

    public void DispatchUIEvent(enUIEventID eventID, stUIEventParams par)
    {
        OnUIEventHandler current;
        if (!handlers.TryGetValue(eventID, out current) || current == null)
        {
            return;
        }
        HUIEvent uiEvent = new HUIEvent { m_eventID = eventID, m_eventParams = par, m_inUse = true };
        current(uiEvent);
        uiEvent.Clear();
    }
}
