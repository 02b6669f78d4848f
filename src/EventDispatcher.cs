/*
 * One EventManager, reached through EventDispatcher.GetInstance, holds delegates in lists keyed by
 * event name. Each add appends, so a listener added twice runs twice per trigger, while each
 * remove takes out one equal entry. A trigger only runs the entries that can be cast to its own
 * Action shape, so a listener added as Action<int> is skipped by TriggerEvent<long> under the same
 * name.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 全局事件分发: one event manager shared by the whole game.
/// </summary>
public class EventDispatcher
{
    private static EventDispatcher instance;

    private readonly EventManager eventManager = new EventManager();

    public static EventDispatcher GetInstance()
    {
        // The instance is made on the first call and reused afterwards, so every caller shares the
        // same listener table.
        if (instance == null)
        {
            instance = new EventDispatcher();
        }
        return instance;
    }

    public EventManager GetEventManagerInstance
    {
        get { return eventManager; }
    }
}

/// <summary>
/// Listeners keyed by event name. A trigger calls the listeners of that name whose delegate type
/// matches its arguments; listeners may be added or removed while a trigger runs.
/// </summary>
public class EventManager
{
    private readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

    public void AddEventListener(string eventName, Action listener)
    {
        Add(eventName, listener);
    }

    public void AddEventListener<T>(string eventName, Action<T> listener)
    {
        Add(eventName, listener);
    }

    public void AddEventListener<T1, T2, T3>(string eventName, Action<T1, T2, T3> listener)
    {
        Add(eventName, listener);
    }

    public void RemoveEventListener(string eventName, Action listener)
    {
        Remove(eventName, listener);
    }

    public void RemoveEventListener<T>(string eventName, Action<T> listener)
    {
        Remove(eventName, listener);
    }

    public void RemoveEventListener<T1, T2, T3>(string eventName, Action<T1, T2, T3> listener)
    {
        Remove(eventName, listener);
    }

    public void TriggerEvent(string eventName)
    {
        foreach (Action listener in Listeners<Action>(eventName))
        {
            listener();
        }
    }

    public void TriggerEvent<T>(string eventName, T arg)
    {
        foreach (Action<T> listener in Listeners<Action<T>>(eventName))
        {
            listener(arg);
        }
    }

    public void TriggerEvent<T1, T2, T3>(string eventName, T1 arg1, T2 arg2, T3 arg3)
    {
        foreach (Action<T1, T2, T3> listener in Listeners<Action<T1, T2, T3>>(eventName))
        {
            listener(arg1, arg2, arg3);
        }
    }

    private void Add(string eventName, Delegate listener)
    {
        if (!listeners.ContainsKey(eventName))
        {
            // A name gets its list on the first add. The list stays in the table even after every
            // listener has been removed.
            listeners.Add(eventName, new List<Delegate>());
        }
        listeners[eventName].Add(listener);
    }

    private void Remove(string eventName, Delegate listener)
    {
        // Removing from an unknown name, or removing a listener that was never added, changes
        // nothing.
        if (listeners.ContainsKey(eventName))
        {
            listeners[eventName].Remove(listener);
        }
    }

    // A copy of the matching listeners, so the list may change while they run.
    private List<D> Listeners<D>(string eventName) where D : class
    {
        List<D> found = new List<D>();
        if (listeners.ContainsKey(eventName))
        {
            foreach (Delegate listener in listeners[eventName])
            {
                // Delegate types are matched at run time here, which lets one list hold listeners
                // of different argument shapes.
                if (listener is D)
                {
                    found.Add(listener as D);
                }
            }
        }
        return found;
    }
}
