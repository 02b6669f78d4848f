// The start: loads the first scene, then plays the player's commands from standard input, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using com.obritra.sdk;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Prints the command list once and then runs one command per input line. Each line gets its
    /// own try, so a missing argument, an unknown key name or an unreadable number throws, is
    /// printed as "bad command: " plus the message, and the next line is still read.
    /// </summary>
    public static void Main()
    {
        Start();
        Console.WriteLine("Commands: click NAME | key KEY | axis NAME VALUE | wait SECONDS | send OBJECT METHOD [ARG] | ads ID STATE | show | quit");
        string line;
        // The flag is tested before each read, so after "quit" no further line is read. The loop
        // also ends when standard input closes, because ReadLine then returns null.
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            try
            {
                // Run's text already ends in its own newlines and is empty for most commands, so
                // Write is used rather than WriteLine.
                Console.Write(Run(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("bad command: " + e.Message);
            }
        }
    }

    /// <summary>Registers the scenes and assets and loads the first scene, as the player would.</summary>
    public static void Start()
    {
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene("Launch");
        // This is the same call the wait command makes, here with one second, before the first
        // command is read.
        EngineHost.Run(1f);
    }

    /// <summary>Runs one command and returns what it prints.</summary>
    public static string Run(string line)
    {
        // "  click   Play " splits to ["click", "Play"]; a blank or all-space line gives no words
        // and prints nothing.
        string[] args = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (args.Length == 0)
        {
            return string.Empty;
        }
        switch (args[0])
        {
            case "click":
                // With several objects of that name, the first one that is active in the hierarchy
                // and has an enabled, interactable Button is used. Inactive or disabled ones are
                // skipped, not reported.
                Button button = EngineHost.Objects.Where(o => o.name == args[1] && o.activeInHierarchy)
                    .Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null && b.enabled && b.interactable);
                if (button == null)
                {
                    return "no active button " + args[1] + "\n";
                }
                button.onClick.Invoke();
                // Like key and send, a click is followed by one EngineHost frame; axis, wait, ads
                // and quit run none.
                EngineHost.Frame();
                return string.Empty;
            case "key":
                // The name is parsed ignoring case, so "key escape" and "key Escape" give the same
                // KeyCode.
                EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), args[1], true));
                EngineHost.Frame();
                return string.Empty;
            case "axis":
                // All words between the command and the last one form the axis name, and the last
                // one is the value, read with '.' as the decimal point. "axis Mouse X 0.5" sets
                // "Mouse X" to 0.5.
                EngineHost.SetAxis(string.Join(" ", args.Skip(1).Take(args.Length - 2)), float.Parse(args.Last(), CultureInfo.InvariantCulture));
                return string.Empty;
            case "wait":
                EngineHost.Run(float.Parse(args[1], CultureInfo.InvariantCulture));
                return string.Empty;
            case "send":
                // GameObject.Find returns only active objects, so an inactive one is reported as
                // missing.
                GameObject target = GameObject.Find(args[1]);
                if (target == null)
                {
                    return "no active object " + args[1] + "\n";
                }
                // All words after the method name are joined into one string argument: "send
                // Player Hit 10 20" passes "10 20". With no such words, null is passed.
                target.SendMessage(args[2], args.Length > 3 ? string.Join(" ", args.Skip(3)) : null);
                EngineHost.Frame();
                return string.Empty;
            case "ads":
                // Only the state for ad id args[1] is recorded here; no frame is run.
                U3dPlugin.States[args[1]] = args[2];
                return string.Empty;
            case "show":
                return Show();
            case "quit":
                EngineHost.QuitRequested = true;
                return string.Empty;
            default:
                return "unknown command " + args[0] + "\n";
        }
    }

    // What the player would see and hear: the scene, the active texts, buttons and images in drawing
    // order, the music, the player with its camera and sounds, the enemies, the money and the saved prefs.
    private static string Show()
    {
        System.Text.StringBuilder text = new System.Text.StringBuilder();
        text.AppendFormat(CultureInfo.InvariantCulture, "scene {0}, time {1:F1} s, timeScale {2}\n", EngineHost.ActiveScene, Time.unscaledTime, Time.timeScale);
        // Starts only from root objects and walks each tree with Drawn, so every object is listed
        // once, in hierarchy order. The filter then drops inactive and hidden ones.
        IEnumerable<GameObject> drawn = EngineHost.Objects.Where(o => o.transform.parent == null).SelectMany(o => Drawn(o.transform));
        foreach (GameObject go in drawn.Where(o => o.activeInHierarchy && o.hideFlags == HideFlags.None))
        {
            Text label = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            // The checks run in order. A Button is listed as a button even if it also has a Text
            // or an Image, and its caption is the first Text on it or below it. An empty Text is
            // skipped, and an object named "Text" is never listed as an image.
            if (go.GetComponent<Button>() != null)
            {
                string caption = go.GetComponentInChildren<Text>()?.text;
                text.Append("  [button] " + go.name + (string.IsNullOrEmpty(caption) ? string.Empty : " \"" + caption + "\"") + "\n");
            }
            else if (label != null && label.text.Length > 0)
            {
                // Line breaks in a label become spaces, so each item stays on one output line.
                text.Append("  [text] " + go.name + ": " + label.text.Replace("\n", " ") + "\n");
            }
            else if (image != null && image.enabled && image.sprite != null && go.name != "Text")
            {
                text.Append("  [image] " + go.name + ": " + image.sprite.name + "\n");
            }
        }
        // The music is the first AudioSource found that is both looping and playing.
        AudioSource music = UnityEngine.Object.FindObjectsOfType<AudioSource>().FirstOrDefault(s => s.loop && s.isPlaying);
        if (music != null)
        {
            text.Append("music " + music.clip.name + "\n");
        }
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            // This part is printed only while a Player-tagged object exists, which means a battle
            // scene.
            text.Append("time left " + vp_GlobalEventReturn<int>.Send("GetTimeLeft") + ", enemies left " + vp_GlobalEventReturn<string>.Send("GetEnemyInfo") + "\n");
            text.Append("player at " + player.transform.position + (player.GetComponent<vp_PlayerEventHandler>().Dead.Active ? ", dead" : string.Empty) + "\n");
            Transform camera = Camera.main.transform;
            text.AppendFormat(CultureInfo.InvariantCulture, "camera at {0}, pitch {1:F0}\n", camera.localPosition, camera.localEulerAngles.x);
            List<string> sounds = player.GetComponent<AudioSource>().played;
            text.Append("player sounds " + string.Join(" ", sounds) + "\n");
            // Clearing the list after printing means the next show lists only the sounds played
            // since this one.
            sounds.Clear();
            // Every object carrying a Health counts as an enemy here.
            text.Append("enemies " + string.Join(" ", EngineHost.Objects.Where(o => o.GetComponent<Health>() != null).Select(Enemy)) + "\n");
        }
        text.Append("money " + ArchiveData.GetInstance().GetPlayerMoney() + "\n");
        text.Append("prefs " + string.Join(", ", PlayerPrefs.Entries.Select(e => e.Key + "=" + e.Value)) + "\n");
        return text.ToString();
    }

    // Drawing order: an object, then its children by sibling index, depth first.
    private static IEnumerable<GameObject> Drawn(Transform transform)
    {
        // A root A with children B (which has child C) and D yields A, B, C, D.
        return new[] { transform.gameObject }.Concat(Enumerable.Range(0, transform.childCount).SelectMany(i => Drawn(transform.GetChild(i))));
    }

    private static string Enemy(GameObject enemy)
    {
        Animation animation = enemy.GetComponent<Animation>();
        // The position text follows the name with no space between them, and only the last clip in
        // the played list is named.
        return enemy.name + enemy.transform.position + (animation != null && animation.played.Count > 0 ? " playing " + animation.played.Last() : string.Empty);
    }
}
