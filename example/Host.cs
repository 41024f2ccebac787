// The host example: it plays the engine's part for the game's scripts. It builds each scene the
// scripts look up (Scenes.cs), runs the frame loop on the stand-in engine, and takes typed commands:
// click, down, up, key, wait, screen, show, move, collide, trigger and prefs (see the README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public partial class Host
{
    /// <summary>
    /// Where every line of output goes; the same delegate is handed to Engine.output, so the host's
    /// listings and the engine's log share one stream.
    /// </summary>
    readonly Action<string> print;
    /// <summary>
    /// Pointer position in GUI coordinates, with the origin at the top left and y growing down, as
    /// `screen` prints them; Frame flips y before handing it to Input.
    /// </summary>
    Vector2 pointer;
    /// <summary>
    /// True from a press until the next up or click; it tells Press whether to start a new press or
    /// to drag the one held.
    /// </summary>
    bool holding;

    public Host(RuntimePlatform platform, string prefsFile, Action<string> print)
    {
        // The invariant culture makes float.Parse of command numbers such as 0.5, and the printed
        // vectors and rects, use a dot whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        this.print = print;
        Engine.Reset();
        Engine.platform = platform;
        Engine.output = print;
        // Scenes are built by Build, in the other part of this class, which makes each scene's
        // objects and returns the scene's name.
        Engine.sceneBuilder = Build;
        // Opening the prefs file clears any values held and reads the saved ones.
        PlayerPrefs.Open(prefsFile);
    }

    public void Start(int scene)
    {
        Engine.LoadScene(scene);
        // One frame right after the load lets the new scene run once before the first command is
        // read.
        Frame();
    }

    // One frame, with the pointer pressed, held or released as the commands left it.
    void Frame(bool press = false, bool release = false)
    {
        // GUI y is flipped to screen y: with Screen.height 600, a pointer y of 100 becomes 500.
        // The press and release flags hold for this frame only.
        Input.SetPointer(pointer.x, Screen.height - pointer.y, press, holding, release);
        Engine.Frame();
    }

    public void Run(string line)
    {
        // Text after # is dropped and the rest is split on any whitespace (a null separator
        // array), so "click PlayButton  # go" gives click and PlayButton; a blank or comment-only
        // line does nothing.
        string[] a = line.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return;
        switch (a[0])
        {
            case "click":
                Press(a);
                // Holding is cleared before the release frame, so a click is a press frame
                // followed by a release frame with the button no longer held.
                holding = false;
                Frame(release: true);
                break;
            case "down":
                Press(a);
                break;
            case "up":
                holding = false;
                Frame(release: true);
                break;
            case "key":
                // Key names parse case-insensitively, so "key escape" works; the key is down for
                // one frame and up on the next.
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), a[1], true);
                Input.SetKey(key, true);
                Frame();
                Input.SetKey(key, false);
                Frame();
                break;
            case "wait":
                // Seconds become frames at 60 a second, rounded: wait 0.5 runs 30 frames, while
                // wait 0.005 gives 0.3, rounds to 0 and runs none.
                for (int i = (int)Math.Round(float.Parse(a[1]) * 60); i > 0; i--) Frame();
                break;
            case "screen":
                foreach (GUIDraw d in Engine.draws) print(d.ToString());
                foreach (SpriteRenderer s in Active().SelectMany(g => Engine.Components(g)).OfType<SpriteRenderer>())
                {
                    Vector2 p = ScreenPoint(s.gameObject);
                    // Sprites are listed as a 64 by 64 box centred on their screen point, the size
                    // Sprite.rect reports.
                    print("sprite " + s.name + " " + new Rect(p.x - 32, p.y - 32, 64, 64));
                }
                break;
            case "show":
                Show(Named(a[1]));
                break;
            case "move":
                Transform moved = Named(a[1]).transform;
                // With onto, the object goes one unit above the other object's position; otherwise
                // the three numbers are world x, y and z.
                moved.position = a[2] == "onto" ? Named(a[3]).transform.position + Vector3.up
                    : new Vector3(float.Parse(a[2]), float.Parse(a[3]), float.Parse(a[4]));
                break;
            case "collide":
                Engine.Collide(Named(a[1]).GetComponent<Collider>(), Named(a[2]).GetComponent<Collider>());
                break;
            case "trigger":
                Engine.Trigger(Named(a[1]).GetComponent<Collider>(), Named(a[2]).GetComponent<Collider>());
                break;
            case "prefs":
                foreach (KeyValuePair<string, object> p in PlayerPrefs.All) print(p.Key + " = " + p.Value);
                break;
            default:
                print("Unknown command: " + a[0]);
                break;
        }
    }

    // Presses at the point, or drags there when the pointer is already down.
    void Press(string[] a)
    {
        // Two numbers after the command are a GUI point; a single word is a name for Resolve.
        pointer = a.Length > 2 ? new Vector2(float.Parse(a[1]), float.Parse(a[2])) : Resolve(a[1]);
        // Only the first down of a hold is a press; a later down or click while held just moves
        // the pointer, as a drag.
        bool press = !holding;
        holding = true;
        Frame(press: press);
    }

    // A GUI control as `screen` lists it (skin, texture or text), else a scene object on screen.
    Vector2 Resolve(string name)
    {
        // Button draws come first, so a button beats any other draw with the same name or text;
        // the full list follows, so a label or texture still matches when no button does.
        GUIDraw d = Engine.draws.Where(x => x.kind == "button").Concat(Engine.draws).FirstOrDefault(x => x.name == name || x.text == name);
        // With no matching draw, the name must be a scene object, and Named throws when it is not.
        return d != null ? d.rect.center : ScreenPoint(Named(name));
    }

    static Vector2 ScreenPoint(GameObject g)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(g.transform.position);
        // Screen y is flipped back to GUI y, so these points are in the same frame as pointer.
        return new Vector2(p.x, Screen.height - p.y);
    }

    static IEnumerable<GameObject> Active() { return Engine.Objects.Where(g => g.activeInHierarchy).ToList(); }

    public static GameObject Named(string name)
    {
        // When Find gives null, the engine's whole object list is searched by name and the first
        // match is taken; with neither, the command fails with an ArgumentException that Program
        // prints.
        GameObject g = GameObject.Find(name) ?? Engine.Objects.FirstOrDefault(x => x.name == name);
        if (g == null) throw new ArgumentException("No object named " + name);
        return g;
    }

    void Show(GameObject g)
    {
        print(g.name + (g.activeInHierarchy ? " active " : " inactive ") + g.transform.position);
        foreach (Component c in Engine.Components(g).Skip(1))
        {
            IEnumerable<string> fields = c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)
                .Select(f => f.Name + "=" + Text(f.GetValue(c)));
            PropertyInfo enabled = c.GetType().GetProperty("enabled");
            // Components with an enabled property get it listed ahead of their public fields.
            if (enabled != null) fields = new[] { "enabled=" + enabled.GetValue(c) }.Concat(fields);
            print("  " + c.GetType().Name + ": " + string.Join(" ", fields));
        }
    }

    static string Text(object v)
    {
        // A Unity object prints its name, or null when its implicit bool test fails; arrays print
        // their items through the same rules, as [a,b].
        if (v is UnityEngine.Object) return ((UnityEngine.Object)v) ? ((UnityEngine.Object)v).name : "null";
        if (v is Array) return "[" + string.Join(",", ((Array)v).Cast<object>().Select(Text)) + "]";
        return v == null ? "null" : v.ToString();
    }
}
