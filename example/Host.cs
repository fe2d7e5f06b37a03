// Plays the Unity player's part: builds and activates the scene, steps the player loop, turns
// typed commands into taps, holds and key presses, and prints the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public partial class Host
{
    /// <summary>
    /// Set by Build. Hold and Map read Player and MapRoot; MainCanvas is kept as canvas, the root
    /// below which Find, Refusal and Show start.
    /// </summary>
    public GameObject Player, MapRoot, MainCanvas;
    Transform canvas;
    /// <summary>
    /// Build makes these and also hands them to GameManager. Show reads the tip's second child and
    /// fps's GUIText, and Start keeps stepping while splash still compares unequal to null.
    /// </summary>
    GameObject splash, tip, fps;

    const string Usage = "commands: tap PATH | type PATH TEXT | hold left|right SECONDS | wait SECONDS | key NAME | show | map";

    /// <summary>
    /// Builds and activates a fresh scene (as a new launch: the scripts' static screen stack and
    /// audio pools start empty), then runs the splash until the Title screen takes taps.
    /// </summary>
    public static Host Start(int? seed = null, string prefsFile = null)
    {
        EngineHost.Reset();
        if (seed.HasValue)
            UnityEngine.Random.InitState(seed.Value);
        PlayerPrefs.UseFile(prefsFile);
        SceneManager.SceneList.Clear();
        // The audio pools are private static lists on AudioManager, so they are reached by
        // reflection. If either field name stopped matching, GetField would give null and this
        // line would throw before any scene is built.
        foreach (var pool in new[] { "List_SoundAS", "List_MusicAS" })
            ((List<AudioSource>)typeof(AudioManager).GetField(pool, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
        var host = new Host();
        // Build returns its root inactive, so switching it on here starts every script at once,
        // after all fields are wired.
        host.Build().SetActive(true);
        // Steps at most 600 frames, while the splash still exists or Refusal still has a reason to
        // refuse a tap on the Title screen. A missing Title counts as "it is not shown". If Title
        // never becomes ready, Start returns anyway, and the first tap reports why it is refused.
        for (int i = 0; i < 600 && (host.splash != null || host.Refusal(host.canvas.Find("Title")) != null); i++)
            EngineHost.Step();
        return host;
    }

    /// <summary>Runs one command line; returns what it printed, which also goes to Console.Out.</summary>
    public string Run(string line)
    {
        var o = new StringWriter();
        // Gives at most three words, and the third keeps its inner spaces. "type Redeem/Code ab
        // cd" gives type, Redeem/Code and "ab cd", so only type's text may hold spaces. "tap a b"
        // has three words and falls through to the usage line.
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // Returns before anything is written, so blank lines and lines starting with # print
            // nothing at all.
            if (words.Length == 0 || words[0].StartsWith("#"))
                return "";
            else if (words[0] == "tap" && words.Length == 2)
                Tap(words[1], o);
            else if (words[0] == "type" && words.Length >= 2)
                Type(words[1], words.Length > 2 ? words[2] : "", o);
            else if (words[0] == "hold" && words.Length == 3 && (words[1] == "left" || words[1] == "right"))
                Hold(words[1] == "left", Seconds(words[2]));
            else if (words[0] == "wait" && words.Length == 2)
                EngineHost.Run(Seconds(words[1]));
            else if (words[0] == "key" && words.Length == 2)
            {
                // Key names match KeyCode members ignoring case, so "key escape" gives
                // KeyCode.Escape. A name that matches none throws and comes out as an error line.
                Input.SetKeyDown((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                // Steps one frame, so a script polling Input in its Update gets a frame in which
                // to see the key.
                EngineHost.Step();
            }
            else if (words[0] == "show" && words.Length == 1)
                Show(o);
            else if (words[0] == "map" && words.Length == 1)
                Map(o);
            else
                o.WriteLine(Usage);
        }
        catch (Exception e)
        {
            // Any exception from parsing, or from the game code the command ran, becomes one error
            // line, so a bad command does not end the session.
            o.WriteLine("error: " + e.Message);
        }
        Console.Write(o.ToString());
        return o.ToString();
    }

    static float Seconds(string s)
    {
        // Uses the invariant culture, so "0.5" reads as half a second whatever the machine's
        // locale.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>Finds a path under MainCanvas; a segment that names no child may be a child index.</summary>
    Transform Find(string path)
    {
        var t = canvas;
        foreach (var seg in path.Split('/'))
        {
            // A child's name is tried first, so a child named "3" wins over the child at index 3.
            // The index is only the fallback, which is how the numbered segments that Segment
            // prints are found.
            var next = t.Find(seg);
            if (next == null && int.TryParse(seg, out int i) && i >= 0 && i < t.childCount)
                next = t.GetChild(i);
            if (next == null)
                return null;
            t = next;
        }
        return t;
    }

    /// <summary>Why a real tap at t would not reach it, or null when it would.</summary>
    string Refusal(Transform t)
    {
        // Uses activeInHierarchy, so a node under a hidden parent or on a hidden screen is refused
        // too.
        if (t == null || !t.gameObject.activeInHierarchy)
            return "it is not shown";
        var screen = t;
        while (screen.parent != canvas)
            screen = screen.parent;
        var ctrl = screen.GetComponent<SceneCtrl>();
        // Screens are named after their scene values, so only the current screen takes taps:
        // tapping Title/StartBtn while Shop is open gives "Title is covered by Shop". Canvas
        // children without a SceneCtrl, such as Tip, skip this check and the next.
        if (ctrl != null && SceneManager.CurrentScene.ToString() != screen.name)
            return screen.name + " is covered by " + SceneManager.CurrentScene;
        // Leaves the fade test to the screen's own raycast check, asked about a fixed point with
        // the main camera.
        if (ctrl != null && !ctrl.IsRaycastLocationValid(Vector2.zero, Camera.main))
            return screen.name + " has not faded in (alpha " + F(ctrl.CG.alpha) + ")";
        // An active ForbidClick child of the canvas refuses every tap, on any screen.
        var blocker = canvas.Find("ForbidClick");
        if (blocker != null && blocker.gameObject.activeSelf)
            return "a screen change blocks clicks";
        return null;
    }

    void Tap(string path, TextWriter o)
    {
        var t = Find(path);
        var button = t == null ? null : t.GetComponent<Button>();
        // A missing node and a node without a Button both give "no button there" before any
        // visibility check.
        var why = button == null ? "no button there" : Refusal(t);
        if (why != null)
        {
            o.WriteLine("refused: tap " + path + ": " + why);
            return;
        }
        // Runs the button's listeners directly, then steps one frame so whatever they start gets
        // its first Update.
        button.onClick.Invoke();
        EngineHost.Step();
    }

    void Type(string path, string text, TextWriter o)
    {
        var t = Find(path);
        var field = t == null ? null : t.GetComponent<InputField>();
        // On success the text is only stored and no frame is stepped, so its effects show when a
        // later command steps.
        var why = field == null ? "no input field there" : Refusal(t);
        if (why != null)
            o.WriteLine("refused: type " + path + ": " + why);
        else
            field.text = text;
    }

    void Hold(bool left, float seconds)
    {
        var pc = Player.GetComponent<PlayerCon>();
        if (left)
            pc.TurnLeft();
        else
            pc.TurnRight();
        // Holds the turn for the whole run, then cancels it in the same direction, so "hold left
        // 0.5" turns left for half a second of game time and then releases.
        EngineHost.Run(seconds);
        if (left)
            pc.CancelTurnLeft();
        else
            pc.CancelTurnRight();
    }

    /// <summary>The open screens, bottom first, each with what shows on it; then the tip.</summary>
    void Show(TextWriter o)
    {
        var music = AudioManager.Instance.GetComponent<AudioSource>();
        o.WriteLine("coins " + GameManager.instance.Coin + " | music " + (music != null && music.isPlaying ? music.clip.name + " volume " + F(music.volume) : "none")
            + " | " + fps.GetComponent<GUIText>().text);
        var blocker = canvas.Find("ForbidClick");
        if (blocker != null && blocker.gameObject.activeSelf)
            o.WriteLine("(a screen change blocks clicks)");
        // SceneList holds the open screens bottom first. Each name is looked up as a canvas child,
        // which must carry a CanvasGroup.
        foreach (var name in SceneManager.SceneList)
        {
            var screen = canvas.Find(name.ToString());
            var alpha = screen.GetComponent<CanvasGroup>().alpha;
            o.WriteLine("== " + name + " ==" + (alpha < 1 ? " (fading in, alpha " + F(alpha) + ")" : ""));
            for (int i = 0; i < screen.childCount; i++)
                ShowNode(screen.GetChild(i), name.ToString(), o);
        }
        // The tip shows only while its group alpha is above 0. Its child 1 is the Text, built
        // after the Bg image.
        if (tip.GetComponent<CanvasGroup>().alpha > 0)
            o.WriteLine("tip: " + tip.transform.GetChild(1).GetComponent<Text>().text);
    }

    void ShowNode(Transform t, string parentPath, TextWriter o)
    {
        // Checking activeSelf is enough because nodes are only reached through shown parents; a
        // hidden node hides its whole subtree.
        if (!t.gameObject.activeSelf)
            return;
        // Paths are built with Segment, so every printed path can be given back to tap or type and
        // found by Find.
        var path = parentPath + "/" + Segment(t);
        // Btn builds each button with its Text "Label" as child 0, and that label is printed on
        // the button's line instead of listing its children.
        var label = t.childCount > 0 ? t.GetChild(0).GetComponent<Text>() : null;
        if (t.GetComponent<Button>() != null)
        {
            o.WriteLine("  [" + path + "] " + (label != null ? label.text : ""));
            return;
        }
        var field = t.GetComponent<InputField>();
        var slider = t.GetComponent<Slider>();
        var text = t.GetComponent<Text>();
        var image = t.GetComponent<Image>();
        var group = t.GetComponent<CanvasGroup>();
        // Only the first kind that matches is printed, in the order input field, slider, text,
        // image. An image without a sprite prints nothing, and its colour is printed only when it
        // is not plain white.
        if (field != null)
            o.WriteLine("  " + path + " = \"" + field.text + "\"");
        else if (slider != null)
            o.WriteLine("  " + path + " = " + F(slider.value));
        else if (text != null)
            o.WriteLine("  " + path + ": " + text.text);
        else if (image != null && image.sprite != null)
            o.WriteLine("  " + path + ": " + image.sprite.name + (image.material != null ? " (" + image.material.name + ")" : "")
                + (image.color != Color.white ? " colour " + C(image.color) : ""));
        if (group != null && group.alpha < 1)
            o.WriteLine("  " + path + ": alpha " + F(group.alpha));
        // A group at alpha exactly 0 has its alpha printed but not its children.
        if (group != null && group.alpha == 0)
            return;
        for (int i = 0; i < t.childCount; i++)
            ShowNode(t.GetChild(i), path, o);
    }

    /// <summary>A child's name, or its index when a sibling has the same name (e.g. mission rows).</summary>
    static string Segment(Transform t)
    {
        // Compares the name with every sibling; one duplicate is enough to switch to the index.
        // The shop's cars, named 0 to 12, keep their names, so "Shop/Cars/5/Buy" is printed and
        // found by name.
        for (int i = 0; i < t.parent.childCount; i++)
        {
            var other = t.parent.GetChild(i);
            if (other != t && other.name == t.name)
                return t.GetSiblingIndex().ToString();
        }
        return t.name;
    }

    /// <summary>The road pieces in order, then the car and the camera.</summary>
    void Map(TextWriter o)
    {
        for (int i = 0; i < MapRoot.transform.childCount; i++)
        {
            var t = MapRoot.transform.GetChild(i);
            var road = t.GetComponent<Road>();
            // RoadType.Straight is the same value as Start, so the name is written out rather than
            // left to ToString, which could give either. A length, the y scale, is printed only
            // for straight pieces, which World builds 1 long.
            o.WriteLine(i + " " + (road.type == RoadType.Straight ? "Straight" : road.type.ToString()) + " at " + P(t.position)
                + " rot " + F(t.eulerAngles.z) + (road.type == RoadType.Straight ? " length " + F(t.localScale.y) : "")
                + (road.coinPoint != null && road.coinPoint.activeSelf ? " coins" : "")
                + (road.hole != null && road.hole.activeSelf ? " hole" : "")
                + (road.passTime > 0 ? " passed " + road.passTime : ""));
        }
        var pc = Player.GetComponent<PlayerCon>();
        // The car is hidden when inactive, driving once gameStart is set, and stopped otherwise.
        o.WriteLine("car at " + P(Player.transform.position) + " heading " + F(Player.transform.eulerAngles.z) + " speed " + F(pc.runSpeed)
            + (!Player.activeSelf ? " (hidden)" : pc.gameStart ? " (driving)" : " (stopped)") + " | camera at " + P(Camera.main.transform.position));
    }

    static string F(float v)
    {
        // Gives at most two decimals, no trailing zeros and a point: 2 gives "2", 0.5 gives "0.5",
        // 1.236 gives "1.24".
        return v.ToString("0.##", CultureInfo.InvariantCulture);
    }

    static string C(Color c)
    {
        return "(" + F(c.r) + ", " + F(c.g) + ", " + F(c.b) + ", " + F(c.a) + ")";
    }

    static string P(Vector3 v)
    {
        return "(" + F(v.x) + ", " + F(v.y) + ")";
    }
}
