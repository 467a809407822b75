// The player's commands: tap, drag, type, touch, gui, wait and show.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Commands
{
    // A fresh world with the menu loaded; a seed makes Random repeatable.
    public static void Start(int? seed = null)
    {
        // The order matters. Build is hooked to sceneLoaded before LoadScene(0), so loading the
        // first scene, MainMenu, reaches it. The frame afterwards lets that load take effect.
        Engine.Reset();
        if (seed.HasValue) UnityEngine.Random.InitState(seed.Value);
        Engine.Scenes = Scenes.Names;
        SceneManager.sceneLoaded += Scenes.Build;
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // RemoveEmptyEntries makes a run of spaces count as a single separator.
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // rest is the text after the second word, found by searching for w[1] after the first
        // word. It is only set when there are three or more words. For example, "type Name0 hello
        // world" gives "hello world".
        string rest = w.Length > 2 ? line.Trim().Substring(line.Trim().IndexOf(w[1], w[0].Length) + w[1].Length).Trim() : "";
        try
        {
            switch (w[0])
            {
                case "tap": Engine.Tap(Need(w[1])); break;
                case "drag":
                    GameObject from = Need(w[1]);
                    // With four or more words the drag uses a numeric offset. Otherwise the target
                    // path is resolved through the callback, which prints an error and yields null
                    // when nothing is found.
                    if (w.Length > 3) Engine.Drag(from, null, new Vector2(Number(w[2]), Number(w[3])));
                    else Engine.Drag(from, () => Find(w[2]) ?? Say("unknown path: " + w[2]), Vector2.zero);
                    break;
                case "type":
                    InputField field = Need(w[1]).GetComponent<InputField>() ?? throw new Exception("no input field: " + w[1]);
                    Engine.Type(field, rest);
                    break;
                case "touch":
                    // The phase name is parsed without regard to case, so "began" works. An
                    // optional sixth word names the touched object.
                    var phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[2], true);
                    Engine.Touch(int.Parse(w[1]), phase, new Vector2(Number(w[3]), Number(w[4])), w.Length > 5 ? Need(w[5]) : null);
                    break;
                // gui takes the whole trimmed line after its first three characters, so spaces
                // inside the label are kept.
                case "gui": Engine.PressGui(line.Trim().Substring(3).Trim()); break;
                case "wait": Engine.Wait(Number(w[1])); break;
                case "show":
                    // With no path given, every root object of the active scene is printed along
                    // with its active descendants.
                    foreach (GameObject g in w.Length > 1 ? new[] { Need(w[1]) } : SceneManager.GetActiveScene().GetRootGameObjects())
                        Show(g.transform, 0);
                    break;
                default: Console.WriteLine("unknown command: " + w[0]); break;
            }
        }
        catch (Exception e)
        {
            // Any parse failure, missing word or unknown path is printed here instead of ending
            // the input loop.
            Console.WriteLine("error: " + e.Message);
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same way under any locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static GameObject Say(string error)
    {
        Console.WriteLine("error: " + error);
        return null;
    }

    /// <summary>
    /// The exception thrown here becomes the printed "error:" line in Run.
    /// </summary>
    static GameObject Need(string path) => Find(path) ?? throw new Exception("unknown path: " + path);

    // GameObject.Find's name or path; #N as a part is the child at sibling index N.
    public static GameObject Find(string path)
    {
        // The first part goes to GameObject.Find, which only finds active objects. Each later part
        // is matched among direct children only, and the first child with that name wins.
        string[] parts = path.Split('/');
        GameObject g = GameObject.Find(parts[0]);
        for (int i = 1; i < parts.Length && g; i++)
        {
            Transform t = g.transform;
            if (parts[i].StartsWith("#"))
            {
                // The text after # is parsed with int.Parse, so anything but an integer throws. An
                // index at or past childCount yields null.
                int n = int.Parse(parts[i].Substring(1));
                g = n < t.childCount ? t.GetChild(n).gameObject : null;
            }
            else g = t.Cast<Transform>().Select(c => c.gameObject).FirstOrDefault(c => c.name == parts[i]);
            // An inactive child ends the walk with null, so hidden objects cannot be reached by
            // path. The loop also stops once g is null.
            if (g && !g.activeInHierarchy) g = null;
        }
        return g;
    }

    static void Show(Transform t, int depth)
    {
        // An object that is itself inactive is skipped together with its whole subtree.
        if (!t.gameObject.activeSelf) return;
        var line = new StringBuilder(new string(' ', depth * 2));
        // The angle is read from where the rotation sends the x axis. A 90° turn about z maps
        // right to (0, 1), and Atan2 then gives 90.
        Vector3 p = t.position, s = t.lossyScale, r = t.rotation * Vector3.right;
        line.Append($"#{t.GetSiblingIndex()} {t.name} ({F(p.x)}, {F(p.y)})");
        // Scale and angle are printed only when they differ from 1 and 0 by more than small
        // tolerances.
        if ((s - Vector3.one).magnitude > 0.01f) line.Append($" scale=({F(s.x)}, {F(s.y)})");
        float angle = (float)(Math.Atan2(r.y, r.x) * 180 / Math.PI);
        if (Math.Abs(angle) > 0.5f) line.Append($" angle={F(angle)}");
        if (t.gameObject.layer != 0) line.Append($" layer={t.gameObject.layer}");
        foreach (Component c in t.GetComponents<Component>()) line.Append(State(c));
        Console.WriteLine(line);
        foreach (Transform child in t) Show(child, depth + 1);
    }

    static string State(Component c)
    {
        // off is set for a disabled Behaviour and is added to that component's text.
        string off = c is Behaviour b && !b.enabled ? "(off)" : "";
        // The switch takes the first case that matches, so SpriteRenderer has to come before
        // Renderer, and the UI types before the general Behaviour case.
        switch (c)
        {
            case Text x: return $" \"{x.text}\"{off}";
            case InputField x: return $" [{x.text}]{off}";
            // An enabled Image with no sprite prints only its tint, and nothing at all if it is
            // white.
            case Image x: return x.sprite || off != "" ? $" image{off}={Name(x.sprite)}{Tint(x.color)}" : Tint(x.color);
            case RawImage x: return $" texture{off}={Name(x.texture)}";
            case SpriteRenderer x: return $" sprite{off}={Name(x.sprite)}{Tint(x.color)}";
            case Renderer x: return $" renderer{off}{Tint(x.material.color)}";
            // An enabled, interactable Button prints nothing.
            case Button x: return x.IsInteractable() && off == "" ? "" : $" button{off}{(x.IsInteractable() ? "" : " locked")}";
            case Slider x: return $" slider={F(x.value)}/{F(x.maxValue)}";
            case CanvasGroup x: return (x.alpha != 1 ? $" alpha={F(x.alpha)}" : "") + (x.blocksRaycasts ? "" : " no-raycasts") + (x.interactable ? "" : " locked");
            case Canvas x: return x.enabled ? "" : " canvas(off)";
            case Rigidbody2D x: return $" velocity=({F(x.velocity.x)}, {F(x.velocity.y)}){(x.isKinematic ? " kinematic" : "")}";
            case Behaviour x: return off == "" ? "" : $" {x.GetType().Name}{off}";
            default: return "";
        }
    }

    /// <summary>
    /// Objects with an empty name show their type and instance ID. Null or destroyed objects show
    /// "none".
    /// </summary>
    static string Name(UnityEngine.Object o) => o ? (o.name != "" ? o.name : o.GetType().Name + "#" + o.GetInstanceID()) : "none";
    static string Tint(Color c) => c.r == 1 && c.g == 1 && c.b == 1 && c.a == 1 ? "" : $" color={c}";
    /// <summary>
    /// Rounds to one decimal and formats with the invariant culture, so 12.345 prints as "12.3".
    /// </summary>
    static string F(float v) => Math.Round(v, 1).ToString(CultureInfo.InvariantCulture);
}
