/*
 * Replays a user's text commands against the simulated engine. Start registers every scene, loads
 * one and runs its first frame. Run splits each line into words and turns the command into key,
 * touch, button, tilt or collision input on Engine's shared lists, stepping frames as it goes; it
 * then keeps stepping while a new scene has just loaded. Bad or missing arguments raise
 * ArgumentException, which Run prints as an "error:" line. Show prints the scene's active objects,
 * GUI lines, sounds, ads and script errors, and keeps two counters so sounds and ads are reported
 * once.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

// A user's input, one command a line (screen pixels, origin bottom left; 60 frames a second):
// wait S, key K, hold K S, tap X Y, press X Y S, drag X Y DX DY S, click NAME, tilt X Y Z,
// collide A B [S], show.
public static class Commands
{
    /// <summary>
    /// Count of Engine.Played entries already printed by Show; Skip uses it so each report lists
    /// only newer sounds.
    /// </summary>
    static int shownClips;
    /// <summary>
    /// Advertisement.shown as of the last Show, so each report gives only the ads shown since then.
    /// </summary>
    static int shownAds;

    // Registers the scenes, loads the first one and runs its first frame, as the device starts
    // the game.
    public static bool Start(string scene)
    {
        Scenes.Register();
        // Both counters restart from zero, so the first Show reports every sound and ad since this
        // start.
        shownClips = 0;
        shownAds = 0;
        // An unknown scene stops here with no frame run; the caller reports the failure.
        if (!Engine.Load(scene)) return false;
        Engine.Frame();
        return true;
    }

    public static void Run(string line, TextWriter output)
    {
        // A null separator array splits on any whitespace, and empty entries are dropped, so "tap
        // 10   20" still gives three words.
        string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines whose first word begins with # do nothing.
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        try
        {
            switch (w[0])
            {
                case "wait": Engine.Run(Number(w, 1)); break;
                // A bare key lasts one frame's worth of seconds, so Hold works out exactly one
                // frame.
                case "key": Hold(Key(w), Engine.FrameTime); break;
                case "hold": Hold(Key(w), Number(w, 2)); break;
                // With zero seconds Touch has no middle frames: the finger goes down on one frame
                // and lifts on the next.
                case "tap": Touch(w, 0f, 0f, 0f); break;
                case "press": Touch(w, 0f, 0f, Number(w, 3)); break;
                case "drag": Touch(w, Number(w, 3), Number(w, 4), Number(w, 5)); break;
                case "click": Click(Arg(w, 1)); break;
                // Tilt values may be negative; one frame runs so scripts read the new
                // acceleration.
                case "tilt": Engine.Acceleration = new Vector3(Number(w, 1), Number(w, 2), Number(w, 3)); Engine.Frame(); break;
                case "collide": Collide(w); break;
                case "show": Show(output); break;
                default: throw new ArgumentException("unknown command '" + w[0] + "'");
            }
            // No input reaches a scene before its first frame, as on the device.
            while (Engine.SceneLoaded) Engine.Frame();
        }
        catch (ArgumentException ex)
        {
            // Only argument errors are caught here; any other exception leaves Run.
            output.WriteLine("error: " + ex.Message);
        }
    }

    static string Arg(string[] w, int i)
    {
        // w[0] is the command word, which always exists because Run returns on an empty line.
        if (w.Length <= i) throw new ArgumentException("'" + w[0] + "' needs more arguments");
        return w[i];
    }

    static float Number(string[] w, int i)
    {
        float v;
        // Since && binds tighter than ||, this fails on text that does not parse, or on a negative
        // value unless the command is drag or tilt. The invariant culture keeps "." as the decimal
        // point on any locale.
        if (!float.TryParse(Arg(w, i), NumberStyles.Float, CultureInfo.InvariantCulture, out v) || v < 0 && w[0] != "drag" && w[0] != "tilt")
            throw new ArgumentException("bad number '" + w[i] + "'");
        return v;
    }

    static KeyCode Key(string[] w)
    {
        KeyCode k;
        // The key name is matched ignoring case, so "space" and "Space" give the same KeyCode.
        if (!Enum.TryParse(Arg(w, 1), true, out k)) throw new ArgumentException("no key '" + w[1] + "'");
        return k;
    }

    static void Hold(KeyCode key, float seconds)
    {
        // KeysDown holds the key only during the first frame and is cleared after it, while Keys
        // holds it on every frame, like a press followed by holding.
        Engine.KeysDown.Add(key);
        // Seconds become whole frames, at least one: at 60 frames a second, "hold Space 0.5" gives
        // 30 frames and 0.001 still gives 1.
        int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / Engine.FrameTime));
        for (int i = 0; i < frames; i++)
        {
            Engine.Keys.Add(key);
            Engine.Frame();
            Engine.KeysDown.Clear();
        }
        Engine.Keys.Clear();
    }

    // One finger: down, held or moved for the seconds given, then lifted.
    static void Touch(string[] w, float dx, float dy, float seconds)
    {
        Vector2 at = new Vector2(Number(w, 1), Number(w, 2));
        Feed(at, Vector2.zero, TouchPhase.Began);
        // Worked example: "drag 100 100 300 0 0.5" at 60 frames a second gives 30 frames and a
        // step of (10, 0), so the finger lifts at (400, 100).
        int frames = seconds > 0f ? Mathf.Max(1, Mathf.RoundToInt(seconds / Engine.FrameTime)) : 0;
        Vector2 step = frames > 0 ? new Vector2(dx, dy) / frames : Vector2.zero;
        for (int i = 0; i < frames; i++)
        {
            at += step;
            // A press never moves, so its frames report Stationary; a drag's frames report Moved
            // with the per-frame step as delta.
            Feed(at, step, step == Vector2.zero ? TouchPhase.Stationary : TouchPhase.Moved);
        }
        Feed(at, Vector2.zero, TouchPhase.Ended);
    }

    public static void Feed(Vector2 position, Vector2 delta, TouchPhase phase)
    {
        // Each touch is finger 0 and lives for exactly one frame; the list is emptied afterwards
        // so the next frame sees no stale touch.
        Engine.Touches.Add(new Touch { fingerId = 0, position = position, deltaPosition = delta, phase = phase });
        Engine.Frame();
        Engine.Touches.Clear();
    }

    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) throw new ArgumentException("no active object '" + name + "'");
        return go;
    }

    static void Click(string name)
    {
        // Walks every root's tree parent-first. Among active objects with this name, the first
        // that has a Button wins, skipping same-named objects without one.
        Button button = Engine.Roots().SelectMany(Tree).Where(g => g.name == name && g.activeInHierarchy)
            .Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
        if (button == null) throw new ArgumentException("no active button '" + name + "'");
        if (!button.interactable || !button.enabled) throw new ArgumentException("button '" + name + "' is not interactable");
        // Listeners run directly, then one frame lets scripts react.
        button.onClick.Invoke();
        Engine.Frame();
    }

    static void Collide(string[] w)
    {
        GameObject a = Find(Arg(w, 1)), b = Find(Arg(w, 2));
        // Without a duration the contact lasts one frame time.
        float seconds = w.Length > 3 ? Number(w, 3) : Engine.FrameTime;
        Engine.Collide(a, b, true);
        Engine.Run(seconds);
        // Unity's bool conversion is false for a destroyed object, so if either side is destroyed
        // during contact, no end of contact is sent.
        if (a && b) Engine.Collide(a, b, false);
    }

    static IEnumerable<GameObject> Tree(GameObject go)
    {
        yield return go;
        foreach (Transform child in go.transform)
            foreach (GameObject g in Tree(child.gameObject)) yield return g;
    }

    public static void Show(TextWriter output)
    {
        output.WriteLine("scene " + Application.loadedLevel + " " + Application.loadedLevelName + "  time " + Time.time.ToString("F2", CultureInfo.InvariantCulture)
            + "s  timeScale " + Time.timeScale.ToString("0.###", CultureInfo.InvariantCulture));
        foreach (GameObject root in Engine.Roots()) Show(output, root, 0);
        foreach (string g in Engine.Gui) output.WriteLine("gui " + g);
        // Skip(shownClips) leaves out the sounds printed by earlier reports.
        output.WriteLine("sounds: " + string.Join(", ", Engine.Played.Skip(shownClips)));
        output.WriteLine("ads: " + (Advertisement.shown - shownAds));
        foreach (string e in Engine.Errors) output.WriteLine("script error: " + e);
        // Counters advance only after printing, and errors are cleared, so each sound, ad and
        // error appears in one report.
        shownClips = Engine.Played.Count;
        shownAds = Advertisement.shown;
        Engine.Errors.Clear();
    }

    static void Show(TextWriter output, GameObject go, int depth)
    {
        // Returning here also hides the whole subtree under an inactive object.
        if (!go.activeSelf) return;
        Vector3 p = go.transform.position;
        List<string> parts = new List<string> { new string(' ', depth * 2) + go.name };
        if (p != Vector3.zero) parts.Add(p.ToString());
        foreach (Component c in go.GetComponents<Component>())
        {
            // Disabled behaviours get an "(off)" mark on the Text, Image and Camera lines.
            string hidden = c is Behaviour b && !b.enabled ? " (off)" : string.Empty;
            // Alpha is shown only below 1 and fill only below 1, so opaque text and full images
            // print briefly.
            if (c is Text t) parts.Add("text \"" + t.text + "\"" + (t.color.a < 1f ? " alpha " + t.color.a.ToString("0.##", CultureInfo.InvariantCulture) : string.Empty) + hidden);
            else if (c is Image i) parts.Add("image " + (i.sprite == null ? "-" : i.sprite.name) + (i.fillAmount < 1f ? " fill " + i.fillAmount.ToString("0.##", CultureInfo.InvariantCulture) : string.Empty) + hidden);
            else if (c is Button btn) parts.Add(btn.interactable ? "button" : "button locked");
            else if (c is Animator a && a.Bools.Any()) parts.Add(string.Join(" ", a.Bools.Select(x => x.Key + "=" + x.Value.ToString().ToLower())));
            else if (c is Camera cam) parts.Add("camera fov " + cam.fieldOfView + hidden);
            else if (c is Animation anim) parts.Add(anim.clip != null ? "clip " + anim.clip.name + " speed " + anim[anim.clip.name].speed.ToString("0.##", CultureInfo.InvariantCulture)
                : "playing " + string.Join(",", anim.Cast<AnimationState>().Where(s => s.enabled).Select(s => s.name)));
            else if (c is ParticleEmitter spray) parts.Add(spray.emit ? "spraying" : "not spraying");
            else if (c is Renderer r) parts.Add("color " + r.material.color);
            else if (c is AnimalBehavior deer) parts.Add("deer state " + deer.state + " health " + deer.health + (deer.thisIsTarget ? " target" : string.Empty));
        }
        // Parts are joined by two spaces after the name, which is indented two spaces per depth
        // level.
        output.WriteLine(string.Join("  ", parts));
        foreach (Transform child in go.transform) Show(output, child.gameObject, depth + 1);
    }
}
