/*
 * Runs a text script against the Host. The constructor wires Host's callbacks to Print, resets
 * shared static state and loads scene 0. Run then passes each input line to Do until input ends or
 * a quit is requested. Do strips '#' comments, splits the line on whitespace and dispatches on the
 * command word joined to the word count. Commands that play input advance exactly one 1/60 s
 * frame. All output goes through Print, which holds back the latest line so that a run of
 * identical lines folds into one line with a count, and Do flushes that line after each command.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads one command a line and plays the engine's part: frames, input, contacts, animation events.
/// key, click and leave play the next frame with that input.
/// Prints Debug.Log lines (a run of the same line folded into one with a count), scene loads and
/// what show and list ask.
/// </summary>
public class Runner
{
    /// <summary>
    /// With 60 frames a second, "wait 0.5" rounds 0.5 / 0.01667 to 30 steps.
    /// </summary>
    private const float FrameTime = 1f / 60f;
    private readonly TextWriter output;
    /// <summary>
    /// The line that is held back, and how many times in a row it has been printed.
    /// </summary>
    private string lastLine;
    private int repeats;

    public Runner(TextWriter output)
    {
        this.output = output;
        Host.SetUp = Scenes.SetUp;
        Host.Log = Print;
        Host.SceneLoaded = index => Print("scene " + index + " loaded");
        Host.AnimationPlayed = (target, state) => Print(target.name + " plays " + state);
        // Static state that outlives a scene is reset here, so each Runner starts with 3 lives, a
        // zero value from SetPlayerKBbar, an unfrozen cannon, normal time scale and the same
        // random seed.
        Host.quitRequested = false;
        Host.SetAxis("Horizontal", 0);
        Host.SetAxis("Vertical", 0);
        Time.timeScale = 1f;
        // A fixed seed makes random values, such as CameraScript's shake offsets, repeat from run
        // to run.
        UnityEngine.Random.InitState(0);
        PlayerDataSingleton.Instance.SetPlayerLives(3);
        PlayerDataSingleton.Instance.SetPlayerKBbar(0);
        CannonAttack.isCannonFrozen = false;
        Host.LoadScene(0);
    }

    public bool Quit { get { return Host.quitRequested; } }

    public void Run(TextReader input)
    {
        string line;
        while (!Quit && (line = input.ReadLine()) != null) Do(line);
        // Writes whatever line is still held once input runs out or a quit stops the loop.
        Flush();
    }

    /// <summary>Runs one command line.</summary>
    public void Do(string line)
    {
        // Everything from '#' onward is ignored, so "wait 1 # settle" becomes the two words "wait"
        // and "1".
        int comment = line.IndexOf('#');
        // A null separator array splits on any whitespace, and RemoveEmptyEntries drops the gaps,
        // so blank and comment-only lines give no words.
        string[] words = (comment >= 0 ? line.Substring(0, comment) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // Only number parse failures from Int and Number are caught and reported. Any other
        // exception leaves Do.
        try
        {
            Execute(words);
        }
        catch (FormatException)
        {
            Print("bad number in: " + line.Trim());
        }
        if (Quit) Print("quit");
        // Flushing here means identical lines from two different commands are printed separately
        // rather than counted together.
        Flush();
    }

    private void Execute(string[] w)
    {
        // The switch key joins word and count, so "wait 2" gives "wait/2". A known word with the
        // wrong count falls through and ends as "unknown command".
        switch (w[0] + "/" + w.Length)
        {
            case "load/2":
                if (Scenes.Has(Int(w[1]))) Host.LoadScene(Int(w[1]));
                else Print("scene " + w[1] + " has no set-up");
                return;
            case "wait/2":
                // Steps frame by frame and stops early if a step requests a quit.
                for (int i = Mathf.RoundToInt(Number(w[1]) / FrameTime); i > 0 && !Quit; i--) Host.Step(FrameTime);
                return;
            // "key" on its own plays one frame with KeyCode.None pressed.
            case "key/1":
                Host.PressKey(KeyCode.None);
                Host.Step(FrameTime);
                return;
            case "key/2":
                if (!Enum.TryParse(w[1], out KeyCode key)) { Print("unknown key " + w[1]); return; }
                Host.PressKey(key);
                Host.Step(FrameTime);
                return;
            // Axes are stored and used by later frames; this command plays no frame.
            case "axis/3":
                Host.SetAxis("Horizontal", Number(w[1]));
                Host.SetAxis("Vertical", Number(w[2]));
                return;
            case "list/1":
            case "list/2":
                foreach (GameObject g in Host.Objects.Where(g => g.activeInHierarchy && (w.Length == 1 || g.tag == w[1])))
                    Print(Path(g) + " [" + g.tag + "] " + g.transform.position);
                return;
            case "spawn/4":
                // Looks the name up in the current scene's dictionary, which SetUp clears on every
                // load, so a prefab from an earlier scene isn't found.
                GameObject prefab = Scenes.Prefab(w[1]);
                if (prefab == null) Print("no prefab " + w[1]);
                else UnityEngine.Object.Instantiate(prefab, new Vector3(Number(w[2]), Number(w[3]), 0), Quaternion.identity);
                return;
        }
        // Every remaining command names an object in its second word. That object is looked up
        // before the command word is checked, so a misspelt object is reported ahead of an unknown
        // command.
        GameObject a = w.Length > 1 ? Find(w[1]) : null;
        GameObject b = w.Length > 2 ? Find(w[2]) : null;
        if (w.Length > 1 && a == null) { Print("no object " + w[1]); return; }
        switch (w[0] + "/" + w.Length)
        {
            case "click/2": Host.Click(a); Host.Step(FrameTime); return;
            case "leave/2": Host.MouseExit(a); Host.Step(FrameTime); return;
            case "show/2": Show(a); return;
            // With three words the message goes out with no argument; with four, the fourth word
            // is parsed as a float and sent as the argument.
            case "event/3": a.SendMessage(w[2]); return;
            case "event/4": a.SendMessage(w[2], Number(w[3])); return;
        }
        // The second object is required only for the three-word contact commands below.
        if (w.Length == 3 && b == null) { Print("no object " + w[2]); return; }
        switch (w[0] + "/" + w.Length)
        {
            case "hit/3": Host.Collide(a, b); return;
            case "enter/3": Touch("Enter", a.transform, b); return;
            case "stay/3": Touch("Stay", a.transform, b); return;
            case "exit/3": Touch("Exit", a.transform, b); return;
        }
        Print("unknown command: " + string.Join(" ", w));
    }

    /// <summary>A's colliders and those of its children with no body of their own, which the engine joins
    /// to A's body, touch B's.</summary>
    private static void Touch(string phase, Transform a, GameObject b)
    {
        // Recurses into children that have no Rigidbody2D; a child with its own body, and
        // everything under it, is skipped. On OldShieldBoss, for example, the boss and its DefBoss
        // child are touched but OldShield is not.
        Host.Trigger(phase, a.gameObject, b);
        for (int i = 0; i < a.childCount; i++)
            if (a.GetChild(i).GetComponent<Rigidbody2D>() == null) Touch(phase, a.GetChild(i), b);
    }

    /// <summary>By name or Parent/Child path: the first active match, else the first inactive one.</summary>
    public static GameObject Find(string path)
    {
        // Matches an exact path or any path that ends in "/" plus the given path. "Base" therefore
        // matches both CannonLeft/Base and CannonRight/Base, and the first active one in
        // Host.Objects order wins.
        var matches = Host.Objects.Where(g => Path(g) == path || Path(g).EndsWith("/" + path)).ToList();
        return matches.FirstOrDefault(g => g.activeInHierarchy) ?? matches.FirstOrDefault();
    }

    private static string Path(GameObject g)
    {
        // Builds the path root-first, for example "Player/Fist".
        return g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
    }

    private void Show(GameObject g)
    {
        // Velocity is printed only when the object has a Rigidbody2D.
        Rigidbody2D body = g.GetComponent<Rigidbody2D>();
        Print(Path(g) + (g.activeInHierarchy ? " active" : " inactive") + " [" + g.tag + "] at " + g.transform.position
            + (body != null ? " velocity " + body.velocity : ""));
        // Component types not handled below, such as Transform, Collider2D and AudioSource, print
        // nothing.
        foreach (Component c in g.GetComponents<Component>())
        {
            if (c is MonoBehaviour)
            {
                // Fields are listed in the order Host.SerializedFields returns them, each value
                // passed through Format.
                var fields = Host.SerializedFields(c.GetType()).Select(f => f.Name + "=" + Format(f.GetValue(c)));
                Print("  " + c.GetType().Name + (((MonoBehaviour)c).enabled ? "" : " (disabled)") + ": " + string.Join(" ", fields));
            }
            else if (c is Animator)
                Print("  Animator: " + string.Join(" ", ((Animator)c).Parameters.Select(p => p.Key + "=" + p.Value)) + (((Animator)c).currentState != null ? " state=" + ((Animator)c).currentState : ""));
            else if (c is Image)
                Print("  Image: fillAmount=" + Format(((Image)c).fillAmount));
            else if (c is SpriteRenderer)
                Print("  SpriteRenderer: color=" + ((SpriteRenderer)c).color + " sortingOrder=" + ((SpriteRenderer)c).sortingOrder);
        }
    }

    private static string Format(object value)
    {
        // Floats print with at most three decimals in invariant culture: 0.12345 prints as "0.123"
        // and 2f as "2".
        if (value is float) return ((float)value).ToString("0.###", CultureInfo.InvariantCulture);
        // The Unity object's bool conversion prints a destroyed object as "null".
        if (value is UnityEngine.Object) return (UnityEngine.Object)value ? ((UnityEngine.Object)value).name : "null";
        // Lists and arrays print recursively, as in "[Dialogue1, Dialogue2]". A string is excluded
        // because it is itself an IEnumerable of chars.
        if (value is IEnumerable && !(value is string)) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Format)) + "]";
        return value == null ? "null" : value.ToString();
    }

    private static int Int(string word) { return int.Parse(word, CultureInfo.InvariantCulture); }
    private static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    private void Print(string line)
    {
        // A line equal to the held one only raises the count. A different line first writes out
        // the held one.
        if (line == lastLine) { repeats++; return; }
        Flush();
        lastLine = line;
        repeats = 1;
    }

    private void Flush()
    {
        // Three "Mantis plays Walk" lines in a row come out as "Mantis plays Walk (x3)".
        if (lastLine != null) output.WriteLine(repeats > 1 ? lastLine + " (x" + repeats + ")" : lastLine);
        lastLine = null;
        output.Flush();
    }
}
