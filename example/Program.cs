// The start: the engine host's part for the game scripts. Reads commands (one a line, from the file named
// as the argument or from standard input), runs frames and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Holds the state that lasts between Do calls: the output of the current call and the last text
/// seen for each watched GUIText.
/// </summary>
public static class Game
{
    /// <summary>
    /// Keeps the last text printed for each watched name, so an unchanged text is not printed
    /// again. It is cleared on Start and on each change of level.
    /// </summary>
    static readonly Dictionary<string, string> messages = new Dictionary<string, string>();
    static readonly List<string> output = new List<string>();

    /// <summary>Starts at the Menu level; PlayerPrefs live in that file (null: in memory only).</summary>
    public static void Start(string prefsPath, int? seed = null)
    {
        if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
        // Set before Host.Start, which is given the Menu level to begin with.
        Host.BuildLevel = Levels.Build;
        Host.Start("Menu", prefsPath);
        messages.Clear();
    }

    /// <summary>Carries out one command and gives back what it printed.</summary>
    public static string Do(string line)
    {
        output.Clear();
        // Only spaces separate words and repeated spaces collapse, so "tap  Goo" works but a tab
        // does not split words.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return "";
        GameObject target = w.Length > 1 ? GameObject.Find(w[1]) : null;
        // The key joins the command and the word count, so "place Player 1 2" (place/4) falls
        // through to unknown command.
        switch (w[0] + "/" + w.Length)
        {
            case "tap/2":
                var button = target?.GetComponent<GUITexture>();
                if (button == null || !button.enabled || !OnScreen(button)) { Say("no button " + w[1] + " on screen"); break; }
                Rect r = button.GetScreenRect();
                // Taps the rectangle's centre, then runs two frames so the game can react.
                Host.Tap(new Vector2(r.x + r.width / 2, r.y + r.height / 2));
                Frames(2);
                break;
            case "click/2":
                if (target == null || Camera.main == null) { Say("no " + w[1] + " to click"); break; }
                Vector3 p = Camera.main.WorldToScreenPoint(target.transform.position);
                Host.Click(new Vector2(p.x, p.y));
                Frames(2);
                break;
            case "place/5":
                if (target == null) { Say("no " + w[1] + " to place"); break; }
                // Unparsable coordinates become 0 through Number. No frame runs here, so the move
                // takes effect on the next command that runs frames.
                target.transform.position = new Vector3(Number(w[2]), Number(w[3]), Number(w[4]));
                break;
            case "wait/2":
                // Seconds become a frame count; with a deltaTime of 0.02 s, "wait 1.5" runs 75
                // frames, and zero or a negative number runs none.
                Frames((int)Math.Round(Number(w[1]) / Time.deltaTime));
                break;
            case "show/1":
                Show();
                break;
            case "quit/1":
                Application.Quit();
                Frames(1);
                break;
            default:
                Say("unknown command: " + line.Trim());
                break;
        }
        return string.Join("\n", output);
    }

    /// <summary>
    /// Parses with the invariant culture, so "1.5" reads the same on any machine; anything
    /// unparsable gives 0.
    /// </summary>
    static float Number(string s) { return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0; }

    static void Say(string line) { output.Add(line); }

    // Runs frames, printing each message that appears on screen and a change of level.
    static void Frames(int count)
    {
        for (int i = 0; i < count && !Host.Quit; i++)
        {
            string level = Application.loadedLevelName;
            Host.Frame();
            // A new level clears messages so that its texts print even when they match the last
            // level's.
            if (Application.loadedLevelName != level) { Say("level " + Application.loadedLevelName); messages.Clear(); }
            foreach (string name in new[] { "theText", "statusText" })
            {
                string text = GameObject.Find(name)?.GetComponent<GUIText>()?.text ?? "";
                // Only non-empty text that is new or changed is printed, with line breaks shown as
                // " / ". Because the empty text is stored too, a text that clears and then comes
                // back prints again.
                if (text != "" && (!messages.TryGetValue(name, out string old) || old != text)) Say("> " + text.Replace("\n", " / "));
                messages[name] = text;
            }
        }
        if (Host.Quit) Say("bye");
    }

    /// <summary>
    /// Judged by the centre alone: an element half off the edge still counts, but one whose centre
    /// is outside does not.
    /// </summary>
    static bool OnScreen(GUIElement e)
    {
        Rect r = e.GetScreenRect();
        float x = r.x + r.width / 2, y = r.y + r.height / 2;
        return x >= 0 && x < Screen.width && y >= 0 && y < Screen.height;
    }

    static string At(Vector3 v) { return "(" + v.x.ToString("0.00") + ", " + v.y.ToString("0.00") + ", " + v.z.ToString("0.00") + ")"; }

    // The level, its texts, the textures on screen, the visible world objects, the cameras, and what OnGUI drew last frame.
    static void Show()
    {
        Say("level " + Application.loadedLevelName + " at " + Time.time.ToString("0.00") + " s");
        // One snapshot is walked four times, so the output comes grouped as texts, textures,
        // objects and cameras.
        var all = Host.SceneObjects.ToList();
        foreach (GameObject g in all)
        {
            var text = g.GetComponent<GUIText>();
            if (text != null && text.text != "") Say("text " + g.name + ": " + text.text.Replace("\n", " / "));
        }
        foreach (GameObject g in all)
        {
            var tex = g.GetComponent<GUITexture>();
            if (tex != null && tex.enabled && OnScreen(tex))
                Say("texture " + g.name + " at " + tex.GetScreenRect().x.ToString("0") + "," + tex.GetScreenRect().y.ToString("0") + ": " + tex.texture?.name);
        }
        foreach (GameObject g in all)
        {
            var look = g.GetComponent<Renderer>();
            // Besides objects with visible renderers, top-level copies that Instantiate named
            // (Clone) are listed, whether visible or not.
            if ((look != null && look.isVisible) || (g.name.EndsWith("(Clone)") && g.transform.parent == null))
                Say("object " + g.name + " at " + At(g.transform.position) + " " + g.GetComponent<Animation>()?.Playing + " " + look?.material.shader?.name);
        }
        foreach (GameObject g in all)
        {
            var cam = g.GetComponent<Camera>();
            if (cam != null) Say("camera " + g.name + " at " + At(g.transform.position) + " size " + cam.orthographicSize + (cam.enabled ? " on" : " off"));
        }
        foreach (string drawn in GUI.Drawn) Say(drawn);
    }
}

public static class Program
{
    public static int Main(string[] args)
    {
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        Game.Start("PlayerPrefs.txt");
        Console.WriteLine("level Menu (commands: tap NAME, click NAME, place NAME x y z, wait SECONDS, show, quit)");
        // Reads until the input ends or the host quits.
        for (string line; !Host.Quit && (line = input.ReadLine()) != null;)
        {
            string said = Game.Do(line);
            if (said != "") Console.WriteLine(said);
        }
        // If the input ends without a quit, one is issued so the game still gets its quit frame
        // and prints what it says.
        if (!Host.Quit) Console.WriteLine(Game.Do("quit"));
        return 0;
    }
}
