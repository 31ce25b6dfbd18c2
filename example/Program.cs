// The start: hosts the game's levels in the engine stand-in and turns typed commands, one a line,
// into input and frames (see README.md). Each frame is one fixed step of 0.02 s.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    public static int Main(string[] args)
    {
        // A missing or unknown level prints the usage line and ends with exit code 2.
        if (args.Length < 1 || !Levels.Names.Contains(args[0]))
        {
            Console.Error.WriteLine("usage: example LEVEL [PLATFORM]   levels: " + string.Join(", ", Levels.Names));
            return 2;
        }
        // The platform name is parsed without regard to case and defaults to WindowsPlayer.
        Start(args[0], args.Length > 1 ? Enum.Parse<RuntimePlatform>(args[1], true) : RuntimePlatform.WindowsPlayer);
        string line;
        // Reading stops at the end of input or as soon as a script has asked to quit.
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            // Bad numbers, unknown names and missing words print "? " with the message, and the
            // loop goes on to the next line.
            try
            {
                Run(line);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("? " + e.Message);
            }
        }
        if (Engine.quit) Console.WriteLine("quit");
        return 0;
    }

    static void Frames(int n)
    {
        // Frames stop early once quit is set, so a long wait ends with the quit.
        for (int i = 0; i < n && !Engine.quit; i++) Engine.Frame();
    }

    // Builds the level and runs its first frame, where its scripts start.
    public static void Start(string level, RuntimePlatform platform)
    {
        // The platform is set before Load, so scripts see it in their first frame. Register must
        // come before Load for the level name to be found.
        Application.platform = platform;
        Engine.quit = false;
        Levels.Register();
        Engine.Load(level);
        Frames(1);
    }

    public static void Run(string line)
    {
        // Empty entries are dropped, so runs of spaces between words do no harm.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return;
        // A missing count means one frame. For example, "key Space 5" holds the key for 5 frames.
        int count(int i) => w.Length > i ? int.Parse(w[i]) : 1;
        // The invariant culture means decimals are always written with a point.
        float number(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w[0])
        {
            case "key":
                var key = Enum.Parse<KeyCode>(w[1], true);
                Input.keys.Add(key);
                Frames(count(2));
                Input.keys.Remove(key);
                // The extra frame after the release lets GetKeyUp fire, because the last frame's
                // keys still hold the key.
                Frames(1);
                break;
            case "axis":
                Input.axes[w[1]] = number(2);
                Frames(count(3));
                // An axis gets no extra frame; its value reads 0 from the next frame on.
                Input.axes.Remove(w[1]);
                break;
            case "click":
                Input.mousePosition = new Vector3(number(1), number(2), 0);
                // The button is down for one frame and up the next, so GetMouseButtonUp is true in
                // the second frame.
                Input.mouseDown = true;
                Frames(1);
                Input.mouseDown = false;
                Frames(1);
                break;
            case "touch":
                var at = new Vector2(number(1), number(2));
                for (int i = 0, n = count(3); i < n; i++)
                {
                    // "touch 200 200 3" runs Began, Stationary, Stationary, then an Ended frame, 4
                    // frames in all, before touches are emptied.
                    Input.touches = new[] { new Touch { position = at, phase = i == 0 ? TouchPhase.Began : TouchPhase.Stationary } };
                    Frames(1);
                }
                Input.touches = new[] { new Touch { position = at, phase = TouchPhase.Ended } };
                Frames(1);
                Input.touches = new Touch[0];
                break;
            case "wait":
                Frames(count(1));
                break;
            case "send":
                // A fourth word is passed as a string argument; without one the message gets null.
                Find(w[1]).SendMessage(w[2], w.Length > 3 ? w[3] : null);
                break;
            case "list":
                Console.WriteLine(string.Join(", ", Engine.objects.Where(g => g.active).Select(g => g.name)));
                break;
            case "show":
                GameObject go = Find(w[1]);
                Console.WriteLine($"{go.name}: active {go.active}, position {go.transform.position}, rotation {go.transform.eulerAngles}");
                foreach (string path in w.Skip(2))
                    Console.WriteLine("  " + path + " = " + Convert.ToString(Resolve(go, path), CultureInfo.InvariantCulture));
                break;
            default:
                Console.WriteLine("? unknown command: " + w[0]);
                break;
        }
    }

    /// <summary>
    /// With duplicate names the first object in the scene list wins. Prefabs are out of that list
    /// and cannot be found.
    /// </summary>
    public static GameObject Find(string name) =>
        Engine.objects.FirstOrDefault(g => g.name == name) ?? throw new ArgumentException("no object " + name);

    // A dotted chain of component type names, fields and properties, from the object.
    public static object Resolve(GameObject go, string path)
    {
        // Each part is first tried as a component of the current object, or of a component's
        // object, and otherwise as a field or property. For example, "tank.Rigidbody.useGravity"
        // gives False.
        object value = go;
        foreach (string part in path.Split('.'))
        {
            GameObject owner = value as GameObject ?? (value as Component)?.gameObject;
            Component component = owner?.GetComponent(part);
            value = component ?? Member(value ?? throw new ArgumentException(path + ": null before " + part), part);
        }
        // A null final value prints as the word null.
        return value ?? "null";
    }

    static object Member(object value, string name)
    {
        // DeclaredOnly with the walk up BaseType reaches private members of base classes, which a
        // lookup on the derived type alone would not return. Fields are tried before properties at
        // each level.
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = value.GetType(); t != null; t = t.BaseType)
        {
            if (t.GetField(name, flags) is FieldInfo f) return f.GetValue(value);
            if (t.GetProperty(name, flags) is PropertyInfo p) return p.GetValue(value);
        }
        throw new ArgumentException("no member " + name + " on " + value.GetType().Name);
    }
}
