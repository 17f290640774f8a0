// The start: plays the engine's part for the game's scripts. It registers the scenes
// (Scenes.cs), begins in StartGame and reads one command a line from standard input
// (see README.md): call, set, touch, move, release, wait, print, show, load.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    const BindingFlags Members = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
    static bool registered;

    /// <summary>
    /// Reads commands until input ends, then saves PlayerPrefs so that what the scripts stored
    /// outlasts the run.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Execute(line);
        PlayerPrefs.Save();
    }

    public static void Start()
    {
        // The flag keeps a second Start from appending every scene to the engine's list again.
        if (!registered) Scenes.Register();
        registered = true;
        // Engine.Frame multiplies each frame's length by Time.timeScale, so a 0 left from an
        // earlier run would freeze the new one.
        Time.timeScale = 1;
        SceneManager.LoadScene("StartGame");
    }

    public static void Execute(string line)
    {
        // Splits into at most three words, so the third keeps its spaces: "call Type.Method a b"
        // passes "a b" as one argument.
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        try
        {
            switch (words[0])
            {
                case "call": Call(words[1], words.Length > 2 ? words[2] : null); break;
                case "set": Set(words[1], words[2]); break;
                // The press runs one 0.02 s frame, so Engine's pointer step sees it; move only
                // changes the position, which the next frame reads.
                case "touch": Engine.PointerDown(Number(words[1]), Number(words[2])); Engine.Frame(0.02f); break;
                case "move": Engine.PointerMove(Number(words[1]), Number(words[2])); break;
                case "release": Engine.PointerUp(); Engine.Frame(0.02f); break;
                // Runs frames of 0.02 s, so "wait 1" runs 50 frames.
                case "wait": Engine.Run(Number(words[1])); break;
                case "print": Console.WriteLine(words[1] + " = " + Format(Resolve(words[1]))); break;
                case "show": Show(); break;
                case "load": SceneManager.LoadScene(words[1]); break;
                default: Console.WriteLine("unknown command: " + line); break;
            }
        }
        catch (Exception e)
        {
            // Reflection wraps a script's exception, so it is unwrapped here. A line with too few
            // words fails with IndexOutOfRangeException, which is caught and printed like any
            // other error, so the loop goes on.
            if (e is TargetInvocationException) e = e.InnerException;
            Console.WriteLine("Error: " + e.GetType().Name + ": " + e.Message);
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Searches the game's assembly before the engine's and matches only the simple name, so a game
    /// type wins over an engine type with the same name.
    /// </summary>
    static Type Type(string name) =>
        new[] { typeof(Shot).Assembly, typeof(GameObject).Assembly }.SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == name)
        ?? throw new ArgumentException("no type " + name);

    // The component of that type in the scene, an active one first.
    static object Target(Type type) =>
        Engine.Components.Where(type.IsInstanceOfType).OrderBy(c => c.gameObject.activeInHierarchy ? 0 : 1).FirstOrDefault()
        ?? throw new ArgumentException("no " + type.Name + " in scene " + SceneManager.GetActiveScene().name);

    /// <summary>
    /// A Text becomes a new object in the current scene holding the string. An enum is parsed from
    /// its member name. Anything else goes through ChangeType with the invariant culture, so "0.5"
    /// gives a float.
    /// </summary>
    static object Convert(string value, Type type)
    {
        if (type == typeof(Text))
        {
            var text = new GameObject("Text").AddComponent<Text>();
            text.text = value;
            return text;
        }
        if (type.IsEnum) return Enum.Parse(type, value);
        return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
    }

    static void Call(string path, string arg)
    {
        var (type, name) = Split(path);
        // Takes the first public method with that name and arity: no parameters without an
        // argument, one with. Overloads with the same count can't be chosen.
        var method = type.GetMethods(Members).First(m => m.Name == name && m.GetParameters().Length == (arg == null ? 0 : 1));
        var args = arg == null ? null : new[] { Convert(arg, method.GetParameters()[0].ParameterType) };
        method.Invoke(method.IsStatic ? null : Target(type), args);
    }

    static void Set(string path, string value)
    {
        var (type, name) = Split(path);
        // Fields only: a property name gives null here, and the NullReferenceException is printed
        // by Execute.
        var field = type.GetField(name, Members);
        field.SetValue(field.IsStatic ? null : Target(type), Convert(value, field.FieldType));
    }

    static (Type, string) Split(string path)
    {
        // The type is whatever stands before the first dot. A path without a dot makes Substring
        // throw.
        int dot = path.IndexOf('.');
        return (Type(path.Substring(0, dot)), path.Substring(dot + 1));
    }

    // Type.member.member…: a number picks an item of a list, or a child of an object.
    static object Resolve(string path)
    {
        var names = path.Split('.');
        var type = Type(names[0]);
        // The walk starts from null when the first member is static, otherwise from the scene's
        // component. For example, ManagerEmnemy.PointTarget.0.transform reads the list field, then
        // item 0, then that object's Transform.
        object value = type.GetMember(names[1], Members).FirstOrDefault() is MemberInfo m && IsStatic(m) ? null : Target(type);
        foreach (var name in names.Skip(1))
        {
            if (int.TryParse(name, out int i))
                value = value is IList list ? list[i] : ((value as Component)?.gameObject ?? (GameObject)value).transform.GetChild(i).gameObject;
            else
            {
                // A member the GameObject lacks is read from its first component that has it. So a
                // path ending at a goblin's object can go on with dameGoblin.
                if (value is GameObject go && go.GetType().GetMember(name).Length == 0)
                    value = Engine.Components.First(c => c.gameObject == go && c.GetType().GetMember(name).Length > 0);
                // value is null only for a first static member, and then the declared type is
                // used.
                var t = value?.GetType() ?? type;
                var member = t.GetMember(name, Members).First();
                value = member is FieldInfo f ? f.GetValue(value) : ((PropertyInfo)member).GetValue(value);
            }
        }
        return value;
    }

    static bool IsStatic(MemberInfo m) => m is FieldInfo f ? f.IsStatic : m is PropertyInfo p && p.GetMethod.IsStatic;

    /// <summary>
    /// Floats show up to four decimals, so 1.23456 prints as 1.2346 and 2 as 2. Lists print each
    /// item the same way, including nested lists.
    /// </summary>
    static string Format(object value) => value switch
    {
        null => "null",
        float f => f.ToString("0.####", CultureInfo.InvariantCulture),
        string s => s,
        IList list => "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]",
        _ => System.Convert.ToString(value, CultureInfo.InvariantCulture),
    };

    static void Show()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (var p in PlayerPrefs.All.OrderBy(p => p.Key)) Console.WriteLine(p.Key + " = " + p.Value);
        // Lists only enemies active in the hierarchy, with their position to two decimals and
        // dameGoblin, which Scenes sets from the kind's health.
        foreach (var g in Engine.Components.OfType<GoblinControler>().Where(g => g.gameObject.activeInHierarchy))
            Console.WriteLine(FormattableString.Invariant($"enemy {g.name} {g.transform.position.x:0.00} {g.transform.position.y:0.00} {g.dameGoblin}"));
    }
}
