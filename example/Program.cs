/*
 * Drives the game without a screen, from text commands. Main reads console lines, turns each into
 * a command word and an argument, and calls a Player method. That method hands mouse, key, tap or
 * collision input to Host and then steps one or more frames of FrameTime. The Player constructor
 * must run first: it sets Host's platform, layer names and report callback, loads PlayerPrefs,
 * builds the scene with Scene.Build, and caches the Canvas transform that Press resolves every
 * path against. Show and Describe turn the live object tree into indented text. The game's quit
 * and open-URL requests come back through the report callback, which also ends Main's loop.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player: does what Unity's player does on the phone. It loads the scene, runs the frames and
/// hands the player's input to the scripts. Tests drive the game through the same calls.
/// </summary>
public class Player
{
    /// <summary>
    /// One step of simulated time, 0.05 s. Every input method advances exactly one frame of this
    /// length after giving its input.
    /// </summary>
    public const float FrameTime = 1f / 20;
    /// <summary>
    /// Found once after the scene is built, so Press paths are relative to the canvas and leave out
    /// "Canvas/".
    /// </summary>
    readonly Transform canvas;

    /// <param name="prefsFile">where PlayerPrefs are kept; null keeps them in memory</param>
    /// <param name="report">told "quit" and "open URL" when the game asks for them</param>
    public Player(string prefsFile, Action<string> report)
    {
        // These are set before Host.Load so that everything the scene's scripts do during loading
        // already sees them. The layer names map to the same GameData numbers that Scene puts on
        // the wall and the cross prefab.
        Host.platform = RuntimePlatform.Android;
        Host.layers["Room"] = GameData.ROOMLAYER;
        Host.layers["Cross"] = GameData.CROSSLAYER;
        Host.report = report;
        PlayerPrefs.Load(prefsFile);
        Host.Load(Scene.Build);
        // GameObject.Find returns only active objects; BuildCanvas leaves Canvas active, so this
        // lookup succeeds.
        canvas = GameObject.Find("Canvas").transform;
    }

    public void Wait(float seconds)
    {
        // Rounds the time to whole frames. For example, 1 s gives 20 frames, 0.12 s gives 2.4,
        // which rounds to 2, and 0.02 s gives 0.4, which rounds to 0, so nothing runs. Negative
        // times also run no frames.
        for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
            Host.Frame(FrameTime);
    }

    /// <summary>The mouse to screen point (x, y), origin bottom left.</summary>
    public void Move(float x, float y) => Host.MoveMouse(x, y);

    public void Click(float x, float y)
    {
        // The mouse is moved before the press, and one frame follows so that the press is seen
        // during that frame's updates.
        Host.MoveMouse(x, y);
        Host.PressMouse();
        Host.Frame(FrameTime);
    }

    /// <summary>A tap on the UI control at the path under the canvas; false when it is not shown.</summary>
    public bool Press(string path)
    {
        Transform control = canvas.FindChild(path);
        // FindChild also finds inactive objects, so this check is what makes a control on a hidden
        // screen report false.
        if (control == null || !control.gameObject.activeInHierarchy)
            return false;
        // The frame runs first, with the pointer on the control and the mouse pressed, and only
        // then are the control's handlers called directly. A control with both a Button and a
        // Toggle gets both.
        Host.PointAt(control.gameObject);
        Host.PressMouse();
        Host.Frame(FrameTime);
        control.GetComponent<Button>()?.onClick.Invoke();
        Toggle toggle = control.GetComponent<Toggle>();
        if (toggle != null)
            toggle.isOn = !toggle.isOn;
        return true;
    }

    public void Key(KeyCode key)
    {
        Host.PressKey(key);
        Host.Frame(FrameTime);
    }

    /// <summary>The newest weapon in flight touches the active object with that name; false when either is missing.</summary>
    public bool Hit(string name)
    {
        // Only the cross prefab is built on CROSSLAYER, and Copy carries the layer over, so thrown
        // copies are found by layer. The last one in Host.Objects order is taken.
        GameObject weapon = Host.Objects().LastOrDefault(go => go.layer == GameData.CROSSLAYER);
        // The name may also be a path such as "Root/child". Only active objects match.
        GameObject target = GameObject.Find(name);
        if (weapon == null || target == null)
            return false;
        Host.Collide(weapon, target);
        return true;
    }

    /// <summary>The active objects (under the path), one a line, with what the screen shows of each.</summary>
    public string Show(string path = null)
    {
        // The banner line appears only in the full listing, not under a path.
        StringBuilder text = new StringBuilder(path == null && BannerView.Showing ? "[banner ad]\n" : "");
        GameObject top = path == null ? null : GameObject.Find(path);
        if (path != null && top == null)
            return "not shown: " + path + "\n";
        foreach (GameObject go in Host.Objects(top?.transform))
        {
            int depth = 0;
            // Counts ancestors up to, but not including, top's parent, so the object at the path
            // itself gets depth 0. In the full listing top is null, so the count runs to the root
            // and roots get depth 0.
            for (Transform t = go.transform.parent; t != null && t != top?.transform.parent; t = t.parent)
                depth++;
            // Indents two spaces a level: "Canvas", then "  UIMain", then "    PauseBtn".
            text.Append(new string(' ', 2 * depth)).Append(go.name);
            text.Append(Describe(go)).Append('\n');
        }
        return text.ToString();
    }

    /// <summary>
    /// Builds the suffix in a fixed order: label text, visible sprite, playing clip, toggle state,
    /// position and z rotation. The result is empty when none of these apply.
    /// </summary>
    static string Describe(GameObject go)
    {
        StringBuilder parts = new StringBuilder();
        Text label = go.GetComponent<Text>();
        if (label != null)
            parts.Append(" \"" + label.text + "\"");
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null && sprite.enabled && sprite.sprite != null)
            parts.Append(" sprite " + sprite.sprite.name + " order " + sprite.sortingOrder);
        AudioSource audio = go.GetComponent<AudioSource>();
        if (audio != null && audio.isPlaying)
            parts.Append(" playing " + audio.clip.name);
        Toggle toggle = go.GetComponent<Toggle>();
        if (toggle != null)
            parts.Append(toggle.isOn ? " on" : " off");
        Vector3 local = go.transform.localPosition;
        // A UI-layer object at its local origin omits its position; any other object always shows
        // its world position.
        if (go.layer != LayerMask.NameToLayer("UI") || local.x != 0 || local.y != 0 || local.z != 0)
            parts.Append(" at " + go.transform.position);
        if (go.transform.localEulerAngles.z != 0)
            parts.Append($" rot {go.transform.localEulerAngles.z:0.0}");
        return parts.ToString();
    }
}

public static class Program
{
    /// <summary>
    /// Printed for any unknown command and for any command whose argument fails its check.
    /// </summary>
    const string Usage = "commands: wait S | move X Y | click X Y | press PATH | key NAME | hit NAME | show [PATH] | quit";

    public static void Main()
    {
        // File.Delete does nothing when the file is absent, so each run starts a fresh log either
        // way.
        File.Delete("Player.log");
        Host.logPath = "Player.log";
        bool quit = false;
        Player player = new Player("PlayerPrefs.txt", said =>
        {
            Console.WriteLine(said);
            // A reported "quit" sets the captured flag, so the loop stops before it reads another
            // line.
            quit |= said == "quit";
        });
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            // Splits into at most two words, the command and the rest. A path containing spaces
            // therefore stays whole in words[1], which is trimmed next because extra spaces can
            // remain at its start.
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            string arg = words.Length > 1 ? words[1].Trim() : null;
            // Computed for every command but read only by move and click. "click 10 20" gives
            // twoNumbers true, while "click 10" fails the guard and falls through to Usage.
            string[] xy = (arg ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
            bool twoNumbers = xy.Length == 2 && float.TryParse(xy[0], out _) && float.TryParse(xy[1], out _);
            switch (words[0])
            {
                // Each when guard sends a missing or unparsable argument to default. For example,
                // "wait abc" prints Usage.
                case "wait" when float.TryParse(arg, out float seconds):
                    player.Wait(seconds);
                    break;
                case "move" when twoNumbers:
                    player.Move(float.Parse(xy[0]), float.Parse(xy[1]));
                    break;
                case "click" when twoNumbers:
                    player.Click(float.Parse(xy[0]), float.Parse(xy[1]));
                    break;
                case "press" when arg != null:
                    if (!player.Press(arg))
                        Console.WriteLine("not shown: " + arg);
                    break;
                // Enum.TryParse is case-sensitive here, so "key Escape" works and "key escape"
                // prints Usage. A plain number also parses as a KeyCode value.
                case "key" when Enum.TryParse(arg, out KeyCode key):
                    player.Key(key);
                    break;
                case "hit" when arg != null:
                    if (!player.Hit(arg))
                        Console.WriteLine("nothing to hit: no weapon in flight or no " + arg);
                    break;
                case "show":
                    Console.Write(player.Show(arg));
                    break;
                // Returns at once, without running a frame.
                case "quit":
                    return;
                default:
                    Console.WriteLine(Usage);
                    break;
            }
        }
    }
}
