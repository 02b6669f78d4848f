// Stand-in for UFPS global events: vp_GlobalEvent, vp_GlobalEvent<T> and vp_GlobalEventReturn<T>, by event name.
using System;
using System.Collections.Generic;

// The callbacks of one delegate type, by event name.
internal static class vp_GlobalEventTable<D> where D : class
{
    private static readonly Dictionary<string, Delegate> table = new Dictionary<string, Delegate>();

    public static void Register(string name, Delegate callback)
    {
        Delegate current;
        table.TryGetValue(name, out current);
        table[name] = Delegate.Combine(current, callback);
    }

    public static void Unregister(string name, Delegate callback)
    {
        Delegate current;
        if (table.TryGetValue(name, out current))
        {
            table[name] = Delegate.Remove(current, callback);
        }
    }

    public static D Get(string name)
    {
        Delegate current;
        table.TryGetValue(name, out current);
        return current as D;
    }
}

public static class vp_GlobalEvent
{
    /// <summary>
    /// This stub's vp_GlobalEvent has only Send, so it runs Action callbacks only when other code
    /// puts them in the table; UFPS's class also has Register and Unregister.
    /// </summary>
    public static void Send(string name) { vp_GlobalEventTable<Action>.Get(name)?.Invoke(); }
}

public static class vp_GlobalEvent<T>
{
    public static void Register(string name, Action<T> callback) { vp_GlobalEventTable<Action<T>>.Register(name, callback); }
    public static void Unregister(string name, Action<T> callback) { vp_GlobalEventTable<Action<T>>.Unregister(name, callback); }
    public static void Send(string name, T arg) { vp_GlobalEventTable<Action<T>>.Get(name)?.Invoke(arg); }
}

public static class vp_GlobalEventReturn<T>
{
    public static void Register(string name, Func<T> callback) { vp_GlobalEventTable<Func<T>>.Register(name, callback); }
    public static void Unregister(string name, Func<T> callback) { vp_GlobalEventTable<Func<T>>.Unregister(name, callback); }

    // The last registered callback's answer; default(T) when nobody answers.
    public static T Send(string name)
    {
        Func<T> callback = vp_GlobalEventTable<Func<T>>.Get(name);
        return callback == null ? default(T) : callback();
    }
}
