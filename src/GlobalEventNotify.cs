using System.Collections.Generic;

public delegate void gq(int eventId, object data);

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
    private readonly Dictionary<int, gq> _events = new Dictionary<int, gq>();

    public void AddEventLis(int id, gq handler)
    {
        gq handlers;
        _events.TryGetValue(id, out handlers);
        _events[id] = handlers + handler;
    }

    public void RemoveEventLis(int id, gq handler)
    {
        gq handlers;
        if (_events.TryGetValue(id, out handlers))
        {
            _events[id] = handlers - handler;
        }
    }

    public void Notify(int id, object data)
    {
        gq handlers;
        if (_events.TryGetValue(id, out handlers) && handlers != null)
        {
            handlers(id, data);
        }
    }
}
