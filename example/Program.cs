/*
 * Reads game commands from standard input one line at a time and drives the scenes through Host.
 * Main points PlayerPrefs at a file under the user's application data, registers the scenes, loads
 * INTRO and runs it for a tenth of a second, then passes each line to Execute. An error in a
 * command is printed and the loop goes on. Click and the pointer commands find a target with Find
 * and refuse it when Cover finds a blocker drawn over it; otherwise they call its handlers
 * directly and advance one frame. The list and show commands print the hierarchy, and show dumps
 * components by reflection through Plain.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Plays the game from typed commands: the host registers the scenes, runs the frame loop and turns
/// each line into taps, drags and keys.
/// </summary>
public static class Program
{
    const float FrameTime = 1f / 60f;
    /// <summary>
    /// Parsing and printing with the invariant culture makes "0.5" read as one half whatever the
    /// machine's locale is.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Main(string[] args)
    {
        PlayerPrefs.FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "platformer-example", "prefs.json");
        Scenes.Register();
        Host.LoadScene("INTRO");
        Host.Run(0.1f);
        Console.WriteLine("Scene: INTRO. Commands: click, down, drag, up, key, mouse, wait, list, show, quit.");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // RemoveEmptyEntries drops the empty words that doubled spaces would leave, so "click
            // Main Camera" gives three words.
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            if (words[0] == "quit") break;
            string scene = Host.ActiveScene;
            // F throws FormatException on a non-number. A missing word, or Rest with nothing after
            // the command, throws IndexOutOfRangeException. Any other exception is reported by
            // type and message.
            try { Execute(words); }
            catch (FormatException) { Console.WriteLine("Bad number in: " + line); }
            catch (IndexOutOfRangeException) { Console.WriteLine("Missing argument in: " + line); }
            catch (Exception e) { Console.WriteLine($"Exception: {e.GetType().Name}: {e.Message}"); }
            if (Host.ActiveScene != scene) Console.WriteLine("Scene: " + Host.ActiveScene);
        }
    }

    static float F(string s) => float.Parse(s, Inv);

    static void Execute(string[] w)
    {
        switch (w[0])
        {
            case "click": Click(Rest(w)); break;
            // The name is the second word alone. The next two words are the screen x and y given
            // to the event.
            case "down": case "drag": case "up": Pointer(w[0], w[1], new Vector2(F(w[2]), F(w[3]))); break;
            case "key": Input.SetAxis(w[1], F(w[2])); Console.WriteLine($"{w[1]} held at {w[2]}"); break;
            case "mouse": Input.SetMouse(new Vector3(F(w[1]), F(w[2])), w[3] == "1"); Host.Frame(FrameTime); Console.WriteLine($"pointer at {w[1]} {w[2]}, {(w[3] == "1" ? "pressed" : "released")}"); break;
            case "wait": Host.Run(F(w[1])); Console.WriteLine($"waited {w[1]} s"); break;
            // Only active roots are listed, and List checks activeSelf at every level, so an
            // object under an inactive parent never appears.
            case "list": foreach (GameObject root in Host.Objects.Where(g => g.transform.parent == null && g.activeSelf)) List(root, 0); break;
            case "show": Show(Rest(w)); break;
            default: Console.WriteLine("Unknown command: " + w[0]); break;
        }
    }

    /// <summary>The rest of the line after the command, so a name may hold spaces ("Main Camera").</summary>
    static string Rest(string[] w) => w.Length > 1 ? string.Join(" ", w[1..]) : throw new IndexOutOfRangeException();

    /// <summary>An object by name; NAME#2 is the second of that name.</summary>
    static GameObject Find(string name, bool activeOnly)
    {
        int index = 1;
        int hash = name.LastIndexOf('#');
        if (hash > 0 && int.TryParse(name.Substring(hash + 1), out index)) name = name.Substring(0, hash);
        // OrderByDescending puts active objects first. It is a stable sort, so Host.Objects order
        // is kept within each group and #1 picks the first active match when there is one.
        var found = Host.Objects.Where(g => g.name == name).OrderByDescending(g => g.activeInHierarchy).ToList();
        if (activeOnly) found = found.Where(g => g.activeInHierarchy).ToList();
        if (index >= 1 && index <= found.Count) return found[index - 1];
        Console.WriteLine(activeOnly ? $"No active object named {name}" : $"No object named {name}");
        return null;
    }

    /// <summary>Draw order: later in the hierarchy is drawn on top and takes the tap first.</summary>
    static int Order(GameObject target)
    {
        // Numbers objects in pre-order: a parent comes before its children, and roots follow
        // Host.Objects order. With root A holding B and C, then root D, the numbers are A 0, B 1,
        // C 2, D 3. The result is -1 when the target is under no root.
        int i = 0, found = -1;
        void Walk(Transform t) { if (t.gameObject == target) found = i; i++; foreach (Transform c in t) Walk(c); }
        foreach (GameObject root in Host.Objects.Where(g => g.transform.parent == null)) Walk(root.transform);
        return found;
    }

    /// <summary>An active blocker drawn over the target's position, within one of the target's parents, takes the tap instead.</summary>
    static GameObject Cover(GameObject target)
    {
        int order = Order(target);
        Vector3 p = target.transform.position;
        foreach (GameObject b in Host.Objects.Where(g => g.activeInHierarchy && g.name.Contains("Blocker") && g.transform is RectTransform))
        {
            // Skips a blocker that is the target or one of its ancestors, and a root blocker. It
            // also skips one whose parent is not an ancestor of the target, the target itself
            // included, so a blocker only shields objects inside its own parent.
            if (target.transform.IsChildOfObject(b) || b.transform.parent == null || !target.transform.IsChildOfObject(b.transform.parent.gameObject)) continue;
            Vector2 size = ((RectTransform)b.transform).sizeDelta, c = b.transform.position;
            // sizeDelta is taken as the full width and height centred on the blocker, so a 1280 by
            // 720 blocker at (0,0) covers |x| ≤ 640 and |y| ≤ 360. Only the target's pivot is
            // tested, and the blocker must come later in Order. The first match in Host.Objects
            // order wins.
            if (Math.Abs(p.x - c.x) <= size.x / 2 && Math.Abs(p.y - c.y) <= size.y / 2 && Order(b) > order) return b;
        }
        return null;
    }
    static bool IsChildOfObject(this Transform t, GameObject ancestor) { for (; t != null; t = t.parent) if (t.gameObject == ancestor) return true; return false; }

    static void Click(string name)
    {
        GameObject go = Find(name, true);
        if (go == null) return;
        Button button = go.GetComponent<Button>();
        GameObject cover = Cover(go);
        // The checks run in order: not a button, not interactable, covered, and the first that
        // fails is reported. Otherwise onClick runs without any pointer event, then one frame.
        if (button == null) Console.WriteLine($"{name} is not a button");
        else if (!button.interactable) Console.WriteLine($"{name} is not interactable");
        else if (cover != null) Console.WriteLine($"{name} is covered by {cover.name}");
        else { button.onClick.Invoke(); Host.Frame(FrameTime); Console.WriteLine("clicked " + name); }
    }

    static void Pointer(string kind, string name, Vector2 at)
    {
        GameObject go = Find(name, true);
        if (go == null) return;
        GameObject cover = Cover(go);
        if (cover != null) { Console.WriteLine($"{name} is covered by {cover.name}"); return; }
        var data = new PointerEventData { position = at, pressEventCamera = Camera.main };
        int handled = 0;
        // Every component that implements the interface for this kind gets the same event data.
        // The frame below runs even when none did.
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
        {
            if (kind == "down" && mb is IPointerDownHandler d) { d.OnPointerDown(data); handled++; }
            if (kind == "drag" && mb is IDragHandler g) { g.OnDrag(data); handled++; }
            if (kind == "up" && mb is IPointerUpHandler u) { u.OnPointerUp(data); handled++; }
        }
        Host.Frame(FrameTime);
        Console.WriteLine(handled > 0 ? $"pointer {kind} on {name} at {at.x} {at.y}" : $"{name} takes no pointer {kind}");
    }

    static void List(GameObject go, int depth)
    {
        Console.WriteLine(new string(' ', depth * 2) + go.name);
        foreach (Transform child in go.transform) if (child.gameObject.activeSelf) List(child.gameObject, depth + 1);
    }

    static void Show(string name)
    {
        GameObject go = Find(name, false);
        if (go == null) return;
        Console.WriteLine($"{go.name}: active {go.activeInHierarchy}, position {go.transform.position}, tag {go.tag}");
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is Transform) continue;
            // Lists public instance fields and readable, non-indexed public properties, leaving
            // out those declared on Component or UnityEngine.Object themselves. A member whose
            // value Plain rejects is dropped. A getter that throws ends the command through Main's
            // handler.
            var parts = c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Select(f => (f.Name, f.FieldType, Value: (Func<object>)(() => f.GetValue(c))))
                .Concat(c.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                    .Where(p => p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object) && p.GetIndexParameters().Length == 0 && p.CanRead)
                    .Select(p => (p.Name, p.PropertyType, Value: (Func<object>)(() => p.GetValue(c)))))
                .Select(m => { string v = Plain(m.Value(), 0); return v == null ? null : m.Name + "=" + v; })
                .Where(s => s != null);
            Console.WriteLine($"  {c.GetType().Name}: {string.Join(", ", parts)}");
        }
    }

    /// <summary>A plain value as text; null for what is not plain.</summary>
    static string Plain(object v, int depth)
    {
        // Case order matters: string comes before IEnumerable, so text is not split into
        // characters. Delegates return null, so event fields drop out of show.
        switch (v)
        {
            case null: return "null";
            case string s: return "\"" + s + "\"";
            case System.Collections.Generic.KeyValuePair<string, bool> b: return b.Key + "=" + b.Value;
            case float f: return f.ToString(Inv);
            case bool or int or long or double or Enum: return Convert.ToString(v, Inv);
            case Vector2 or Vector3 or Color: return v.ToString();
            case UnityEngine.Object o: return o ? o.name : "null";
            case Delegate: return null;
            // Collections expand only at depth 0, with their items at depth 1. One item that is
            // not plain, such as a nested list among three items, makes the whole value print as
            // "[3 items]".
            case IEnumerable a when depth == 0:
                var items = a.Cast<object>().Select(x => Plain(x, 1)).ToList();
                return items.Any(i => i == null) ? $"[{items.Count} items]" : "[" + string.Join(", ", items) + "]";
        }
        Type t = v.GetType();
        // A [Serializable] class at the top level prints its public fields one level deep, with
        // "…" for each value that is not plain. Anything else returns null and its member is left
        // out.
        if (depth == 0 && t.IsClass && t.IsDefined(typeof(SerializableAttribute), false))
            return "{" + string.Join(", ", t.GetFields(BindingFlags.Instance | BindingFlags.Public).Select(f => f.Name + "=" + (Plain(f.GetValue(v), 1) ?? "…"))) + "}";
        return null;
    }
}
