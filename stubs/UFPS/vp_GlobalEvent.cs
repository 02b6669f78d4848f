// Stand-in for UFPS global events: vp_GlobalEvent, vp_GlobalEvent<T> and vp_GlobalEventReturn<T>, by event name.
using System;
using System.Collections.Generic;

public static class vp_GlobalEvent
{
    private static readonly Dictionary<string, Action> table = new Dictionary<string, Action>();

    public static void Register(string name, Action callback)
    {
        Action current;
        table.TryGetValue(name, out current);
        table[name] = current + callback;
    }

    public static void Unregister(string name, Action callback)
    {
        Action current;
        if (table.TryGetValue(name, out current))
        {
            table[name] = current - callback;
        }
    }

    public static void Send(string name)
    {
        Action current;
        if (table.TryGetValue(name, out current) && current != null)
        {
            current();
        }
    }
}

public static class vp_GlobalEvent<T>
{
    private static readonly Dictionary<string, Action<T>> table = new Dictionary<string, Action<T>>();

    public static void Register(string name, Action<T> callback)
    {
        Action<T> current;
        table.TryGetValue(name, out current);
        table[name] = current + callback;
    }

    public static void Unregister(string name, Action<T> callback)
    {
        Action<T> current;
        if (table.TryGetValue(name, out current))
        {
            table[name] = current - callback;
        }
    }

    public static void Send(string name, T arg)
    {
        Action<T> current;
        if (table.TryGetValue(name, out current) && current != null)
        {
            current(arg);
        }
    }
}

public static class vp_GlobalEventReturn<T>
{
    private static readonly Dictionary<string, Func<T>> table = new Dictionary<string, Func<T>>();

    public static void Register(string name, Func<T> callback)
    {
        Func<T> current;
        table.TryGetValue(name, out current);
        table[name] = current + callback;
    }

    public static void Unregister(string name, Func<T> callback)
    {
        Func<T> current;
        if (table.TryGetValue(name, out current))
        {
            table[name] = current - callback;
        }
    }

    // The last registered callback's answer; default(T) when nobody answers.
    public static T Send(string name)
    {
        Func<T> current;
        if (table.TryGetValue(name, out current) && current != null)
        {
            return current();
        }
        return default(T);
    }
}
