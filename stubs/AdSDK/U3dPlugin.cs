// Stand-in for the Android ad SDK com.obritra.sdk.U3dPlugin: ad states per id, recorded calls, answers on the next frame.
using System.Collections.Generic;
using UnityEngine;

namespace com.obritra.sdk
{
    public static class U3dPlugin
    {
        // Ad state per id: "1" (the default) an ad is ready, e.g. "2" none.
        public static readonly Dictionary<string, string> States = new Dictionary<string, string>();
        public static readonly List<string> Calls = new List<string>();
        // The banner's refresh interval and its interval after closing, in seconds.
        private const string TimeInterval = "20";
        private const string Act = "60";

        public static void Reset()
        {
            States.Clear();
            Calls.Clear();
        }

        private static string StateOf(string id)
        {
            string state;
            return States.TryGetValue(id, out state) ? state : "1";
        }

        private static void Record(string call)
        {
            Calls.Add(call);
            Debug.Log("[SDK] " + call);
        }

        private static void Answer(string method, string arg)
        {
            EngineHost.Post(() => EngineHost.UnitySendMessage("UnityCallSDK", method, arg));
        }

        // Init (800) answers 801; any other numeric id: the ad was shown and closed (watched to the end).
        public static void U3dCallIOS(string id, string a, string b)
        {
            Record("U3dCallIOS " + id + " " + a + " " + b);
            int number;
            if (int.TryParse(id, out number))
            {
                Answer("SDKCallU3D", id == "800" ? "801" : id + "|1");
            }
        }

        public static string U3dCallIOSBackString(string id, string a, string b)
        {
            Debug.Log("[SDK] U3dCallIOSBackString " + id + " " + a + " " + b + " -> " + StateOf(id));
            return StateOf(id);
        }

        public static string getAndRe(string id, string a, string b)
        {
            Record("getAndRe " + id + " " + a + " " + b);
            Answer("ThreadGetState", "{\"id\":\"" + id + "\",\"state\":\"" + StateOf(id) + "\",\"timeInterval\":\"" +
                                     TimeInterval + "\",\"act\":\"" + Act + "\"}");
            return "";
        }

        public static void getGameProgress(string a, string b, string c, string d, string e)
        {
            Record("getGameProgress " + a + " " + b + " " + c + " " + d + " " + e);
        }

        public static void getGameProgressZYSDK(string key, string value)
        {
            Record("getGameProgressZYSDK " + key + " " + value);
        }

        public static void U3dCallAdListener(string id, string a, string b)
        {
            Record("U3dCallAdListener " + id + " " + a + " " + b);
        }
    }
}
