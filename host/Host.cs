// The host's commands (README.md): call, set, click, hold, drag, wait, show, scene.
// Each command but wait runs one frame after it; an exception is printed and the host goes on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Owns scene state across commands. Engine.sceneBuilder is pointed at this instance, so only one
/// Host should exist at a time.
/// </summary>
public class Host
{
    public string sceneName;
    /// <summary>
    /// Counts scene builds. Run compares it before and after a frame to see whether that frame
    /// loaded a scene.
    /// </summary>
    int loads;

    public Host(string saveFolder)
    {
        // as in Unity, persistentDataPath is a folder that exists
        if (!string.IsNullOrEmpty(saveFolder)) Application.persistentDataPath = saveFolder;
        // CreateDirectory does nothing when the folder already exists.
        Directory.CreateDirectory(Application.persistentDataPath);
        Engine.sceneBuilder = name => { sceneName = name; loads++; Scenes.build(name); };
    }

    public string Start()
    {
        return Catch(() => { Engine.LoadNow("mainMenu"); Engine.Frame(); return "scene mainMenu"; });
    }

    public string Run(string line)
    {
        // RemoveEmptyEntries keeps repeated spaces from making empty words. A missing argument
        // makes words[1] throw, and Catch prints that error.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        return Catch(() =>
        {
            string result = "";
            // as in Unity, the Starts still pending run before input reaches any object
            if (words[0] is "call" or "set" or "click" or "hold" or "drag") Engine.StartPending();
            switch (words[0])
            {
                case "call": result = Call(words[1], words.Skip(2).ToArray()); break;
                case "set": Set(words[1], string.Join(" ", words.Skip(2))); break;
                case "click": Pointer(Find(words[1]).gameObject, "down", "up", "click"); break;
                case "hold":
                    Pointer(Find(words[1]).gameObject, "down");
                    // Frames run while the pointer is held down, so handlers that time the press
                    // see the time pass.
                    Wait(0.6f);
                    // The object is looked up again after the wait, so if objects turned on or off
                    // meanwhile, the same spec can resolve to a different component.
                    Pointer(Find(words[1]).gameObject, "up");
                    break;
                case "drag":
                    // let go at screen point x y (Input.mousePosition), or at 0 0, the middle of the screen
                    Input.mousePosition = words.Length > 3 ? new Vector3(ToFloat(words[2]), ToFloat(words[3]), 0) : Vector3.zero;
                    Pointer(Find(words[1]).gameObject, "down", "begin", "drag", "end", "up");
                    break;
                // Wait already ran its own frames, so it skips the extra frame below.
                case "wait": Wait(ToFloat(words[1])); return "";
                case "show": result = Show(); break;
                // Returns the name without running a frame.
                case "scene": return sceneName;
                default: return "unknown command: " + words[0];
            }
            // a scene loaded at the end of the frame starts in the next one, as in Unity
            int before = loads;
            Engine.Frame();
            // Each frame that loads a scene gets one more frame. For example, a click that loads
            // gameLevel runs a frame for that load, and if that scene loads Battlefield, it runs
            // one more.
            while (loads != before) { before = loads; Engine.Frame(); }
            return result;
        });
    }

    static string Catch(Func<string> f)
    {
        try { return f(); }
        catch (Exception e)
        {
            // MethodInfo.Invoke wraps the game's exception, so it is unwrapped to report the real
            // type and message.
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            return "error: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
        }
    }

    static float ToFloat(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    public static void Wait(float seconds)
    {
        // The 1e-4 slack stops float rounding from adding a frame. With a frameTime of 0.02, a
        // wait of 0.6 runs 30 frames, not 31. Zero or negative seconds run none. frameTime must be
        // positive or the loop never ends.
        for (float t = 0; t < seconds - 1e-4f; t += Engine.frameTime) Engine.Frame();
    }

    // a type from the game (or Unity's), by name
    static Type GameType(string name, bool required = true)
    {
        // Order of lookup: the game's assembly by full name, then UnityEngine's by full name, then
        // the UI assembly by simple name.
        Type t = typeof(mainMenuControl).Assembly.GetType(name) ?? typeof(GameObject).Assembly.GetType(name)
            ?? typeof(Text).Assembly.GetTypes().FirstOrDefault(x => x.Name == name);
        if (t == null && required) throw new ArgumentException("no type " + name);
        return t;
    }

    // "name" or "name[i]": the name and the index
    static (string, int) Parse(string spec)
    {
        int index = 0, b = spec.IndexOf('[');
        // For example, "Toggle[2]" gives ("Toggle", 2). A '[' with no ']' makes Substring throw.
        if (b >= 0) { index = int.Parse(spec.Substring(b + 1, spec.IndexOf(']') - b - 1)); spec = spec.Substring(0, b); }
        return (spec, index);
    }

    // "Type[i]": the i-th live instance of the type; else "name[i]": the i-th live object of that name (a toggle), by its Transform
    public static Component Find(string spec)
    {
        (string name, int index) = Parse(spec);
        // When the name is not a type, it is taken as an object name. An object named like a type
        // is therefore reached only through the type.
        Type type = GameType(name, false);
        // Only active objects count, so the indexes shift when objects turn on or off.
        IEnumerable<GameObject> active = Engine.AllObjects().Where(o => o.activeInHierarchy);
        List<Component> live = type != null ? active.SelectMany(o => o.components.Where(c => type.IsInstanceOfType(c))).ToList()
            : active.Where(o => o.name == name).Select(o => (Component)o.transform).ToList();
        if (index >= live.Count) throw new ArgumentException("no live " + name + "[" + index + "] (" + live.Count + " live)");
        return live[index];
    }

    // Type[i].method args, or Type[i].field.method args: a button wired to a method of the component
    // or of an object it names (a close button wired to a panel's SetActive)
    static string Call(string target, string[] args)
    {
        string[] parts = target.Split('.');
        // The head must name a type, even when the call walks into one of its fields.
        Type type = GameType(Parse(parts[0]).Item1);
        object self = null;
        // Past a field, the method is looked up on the runtime type of the walked object. For
        // example, Type[0].panel.SetActive calls GameObject.SetActive.
        if (parts.Length > 2) { self = Walk(Find(parts[0]), parts); type = self.GetType(); }
        string name = parts[parts.Length - 1];
        // Overloads are chosen by name and argument count only. The first match is used and
        // argument types are not compared.
        MethodInfo m = type.GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance)
            .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
        if (m == null) throw new ArgumentException("no method " + type.Name + "." + name + " with " + args.Length + " arguments");
        // A static method needs no live instance.
        if (!m.IsStatic && self == null) self = Find(parts[0]);
        object[] values = m.GetParameters().Select((p, i) => ToValue(args[i], p.ParameterType)).ToArray();
        object r = m.Invoke(self, values);
        // Invariant culture prints floats with a '.'.
        return m.ReturnType == typeof(void) ? "" : Convert.ToString(r, CultureInfo.InvariantCulture);
    }

    // the object named by parts[1 .. last-1], starting from target
    static object Walk(object target, string[] parts)
    {
        for (int i = 1; i < parts.Length - 1; i++)
        {
            MemberInfo m = Member(target.GetType(), parts[i]);
            target = m is FieldInfo f ? f.GetValue(target) : ((PropertyInfo)m).GetValue(target);
        }
        return target;
    }

    static MemberInfo Member(Type t, string name)
    {
        // Public fields are tried before properties.
        FieldInfo f = t.GetField(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
        if (f != null) return f;
        PropertyInfo p = t.GetProperty(name);
        if (p == null) throw new ArgumentException("no member " + name + " in " + t.Name);
        return p;
    }

    static object ToValue(string value, Type type)
    {
        if (type == typeof(string)) return value;
        if (type.IsEnum) return Enum.Parse(type, value);
        // Parsing uses invariant culture, so "1.5" parses the same on every machine.
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    // Type[i].field[.member] value
    static void Set(string path, string value)
    {
        string[] parts = path.Split('.');
        Component root = Find(parts[0]);
        object target = Walk(root, parts);
        MemberInfo m = Member(target.GetType(), parts[parts.Length - 1]);
        object v = ToValue(value, m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType);
        // n is the index in parts of the member being written.
        for (int n = parts.Length - 1; ; )
        {
            if (m is FieldInfo field) field.SetValue(target, v);
            else ((PropertyInfo)m).SetValue(target, v);
            // a struct on the path (a Vector3) is a copy: store it back into what holds it
            if (--n == 0 || !target.GetType().IsValueType) break;
            v = target;
            target = Walk(root, parts.Take(n + 1).ToArray());
            m = Member(target.GetType(), parts[n]);
        }
    }

    static void Pointer(GameObject go, params string[] steps)
    {
        // One PointerEventData is shared by every step, so a value a "down" handler sets is still
        // there on "up".
        PointerEventData data = new PointerEventData { pointerEnter = go };
        // Steps run in order across all components: every component gets down before any gets up.
        // The list is copied so handlers can add or remove components.
        foreach (string step in steps)
            foreach (Component c in go.components.ToList())
            {
                if (step == "down" && c is IPointerDownHandler d) d.OnPointerDown(data);
                if (step == "up" && c is IPointerUpHandler u) u.OnPointerUp(data);
                if (step == "click" && c is IPointerClickHandler k) k.OnPointerClick(data);
                if (step == "begin" && c is IBeginDragHandler b) b.OnBeginDrag(data);
                if (step == "drag" && c is IDragHandler g) g.OnDrag(data);
                if (step == "end" && c is IEndDragHandler e) e.OnEndDrag(data);
            }
    }

    // every Text in active objects, as path: text
    public static string Show()
    {
        StringBuilder sb = new StringBuilder();
        // Walks from active roots only. Their children are reached through
        // GetComponentsInChildren.
        foreach (GameObject go in Engine.AllObjects().Where(o => o.transform.parent == null && o.activeInHierarchy))
            foreach (Text t in go.GetComponentsInChildren<Text>())
            {
                // Empty Texts are left out of the listing.
                if (t.text == "") continue;
                string p = t.gameObject.name;
                // Builds the path from the leaf up, for example Canvas/mainMenuControl/title.
                for (Transform x = t.transform.parent; x != null; x = x.parent) p = x.gameObject.name + "/" + p;
                sb.AppendLine(p + ": " + t.text);
            }
        // With nothing to show this returns "", and Program prints nothing.
        return sb.ToString().TrimEnd();
    }
}
