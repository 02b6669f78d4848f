// Stand-in for LeanTween's event system: addListener, removeListener, dispatchEvent and LTEvent.
using System;
using System.Collections.Generic;

public class LTEvent
{
}

public static class LeanTween
{
    private static readonly Dictionary<int, Action<LTEvent>> listeners = new Dictionary<int, Action<LTEvent>>();

    public static void addListener(int eventId, Action<LTEvent> callback)
    {
        Action<LTEvent> current;
        listeners.TryGetValue(eventId, out current);
        listeners[eventId] = current + callback;
    }

    public static void removeListener(int eventId, Action<LTEvent> callback)
    {
        Action<LTEvent> current;
        if (listeners.TryGetValue(eventId, out current))
        {
            listeners[eventId] = current - callback;
        }
    }

    public static void dispatchEvent(int eventId)
    {
        Action<LTEvent> current;
        if (listeners.TryGetValue(eventId, out current) && current != null)
        {
            // This stub's LTEvent carries nothing; LeanTween's LTEvent holds the event id and
            // data.
            current(new LTEvent());
        }
    }
}
