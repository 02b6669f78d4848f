// The test world: a reset engine and game, started as the example starts it, driven by its commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using com.obritra.sdk;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class World
{
    private static readonly StringWriter log = new StringWriter();

    /// <summary>What the game and the engine logged since the start.</summary>
    public static string Log => log.ToString();

    /// <summary>Resets the world and the game's static state, then starts the game as the example does.</summary>
    public static void Start()
    {
        log.GetStringBuilder().Clear();
        Console.SetError(log);
        EngineHost.Reset();
        U3dPlugin.Reset();
        UnityCallSDK.timeDone = false;
        UnityCallSDK.timer = 0f;
        Clear(typeof(UnityCallSDK), "listEvent");
        Clear(typeof(TimerScheduler), "timers");
        typeof(GameConst).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(UIWindowManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        GameController.isFinish = false;
        GameConfig.realScreenWidth = 0f;
        vp_TimeUtility.Paused = false;
        Program.Start();
    }

    private static void Clear(System.Type type, string field)
    {
        object collection = type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        collection.GetType().GetMethod("Clear").Invoke(collection, null);
    }

    /// <summary>Runs the example's commands, one a line; returns what they print.</summary>
    public static string Do(params string[] commands)
    {
        return string.Concat(commands.Select(Program.Run));
    }

    public static T Find<T>(string name) where T : Component
    {
        return EngineHost.Objects.Where(o => o.name == name).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public static bool Shows(string name)
    {
        return EngineHost.Objects.Any(o => o.name == name && o.activeInHierarchy);
    }

    public static string Text(string name)
    {
        return Find<UnityEngine.UI.Text>(name).text;
    }

    /// <summary>The ad SDK calls whose id is the given one.</summary>
    public static IEnumerable<string> SdkCalls(string method, string id)
    {
        return U3dPlugin.Calls.Where(c => c.StartsWith(method + " " + id + " "));
    }
}
