using System.Collections.Generic;

public delegate void GlobalEventHandler(int eventId, object data);

/// <summary>
/// Ids of client events; the raw ids 5 (language changed), 15 (jackpot winners) and 19 (quick-seat
/// info) are in use as well.
/// </summary>
public enum EGlobalEventNotifyType
{
    updateHeadIcon = 1,
    ChipsChange = 2,
}

/// <summary>
/// The client's event bus: handlers by event id.
/// </summary>
public class GlobalEventNotify : LMMonoSingleton<GlobalEventNotify>
{
    private readonly Dictionary<int, GlobalEventHandler> _events = new Dictionary<int, GlobalEventHandler>();

    public void AddEventLis(int id, GlobalEventHandler handler)
    {
        GlobalEventHandler handlers;
        _events.TryGetValue(id, out handlers);
        _events[id] = handlers + handler;
    }

    public void RemoveEventLis(int id, GlobalEventHandler handler)
    {
        GlobalEventHandler handlers;
        if (_events.TryGetValue(id, out handlers))
        {
            _events[id] = handlers - handler;
        }
    }

    public void Notify(int id, object data)
    {
        GlobalEventHandler handlers;
        if (_events.TryGetValue(id, out handlers) && handlers != null)
        {
            handlers(id, data);
        }
    }
}
