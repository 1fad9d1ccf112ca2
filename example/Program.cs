/*
 * Drives the game from standard input. Start loads and prints the saved data, registers
 * Scene.Build as the engine's scene builder, loads the scene and runs one frame. Main then hands
 * each input line to Run until the input ends, and saves the data at the end. Run turns a command
 * into engine input, a call on an object or a printout, then runs the frame that reads it. A
 * command that fails with a bad argument, a bad number or a missing word prints its error and runs
 * no frame.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part: loads the scene that Scene builds as "Scene01" and runs frames from commands
/// read one a line, with the saved data loaded before and saved after.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
        SaveManager.SaveData();
    }

    public static void Start()
    {
        // Makes float.Parse, int.Parse and the printed numbers use a dot as the decimal point on
        // any machine, so "wait 0.5" reads the same everywhere.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        SaveManager.LoadData();
        Console.WriteLine("Saved data: coins " + SaveManager.coinAmmount + ", audio " + SaveManager.audioEnabled + ", skin " + SaveManager.currentSkinID
            + ", skins 2 to 5 unlocked " + string.Join(" ", SaveManager.skin2Unlocked, SaveManager.skin3Unlocked, SaveManager.skin4Unlocked, SaveManager.skin5Unlocked));
        // Must be set before Load, because Load calls sceneBuilder to fill the scene.
        Engine.sceneBuilder = Scene.Build;
        Engine.Load("Scene01");
        // One frame before any command gives every enabled script on an active object its Start
        // and its first Update.
        Engine.Frame();
    }

    /// <summary>Runs one command and at least one frame.</summary>
    public static void Run(string line)
    {
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line runs no frame.
        if (word.Length == 0) return;
        try
        {
            switch (word[0])
            {
                case "mouse": Input.mousePosition = Point(word); break;
                // The release stays in Input until the frame ends, so only the frame run at the
                // end of Run sees it; the button is word[3], or 0 when that word is missing.
                case "click": Input.mousePosition = Point(word); Input.Release(word.Length > 3 ? int.Parse(word[3]) : 0); break;
                // The touches are cleared again when the frame ends.
                case "tap": Input.touches = new[] { new Touch { position = Point(word), phase = TouchPhase.Ended, tapCount = int.Parse(word[3]) } }; break;
                // An unknown key name makes Enum.Parse throw ArgumentException, which is caught
                // below.
                case "key": Input.Release(Enum.Parse<KeyCode>(word[1])); break;
                // Runs one frame fewer than the wait's length in steps, because the frame at the
                // end of Run makes up the last one: "wait 1" gives 1 / 0.02 = 50 steps, 49 here
                // and one more below, and "wait 0" still runs one frame.
                case "wait": for (int frame = 1; frame < Math.Round(float.Parse(word[1]) / Engine.step); frame++) Engine.Frame(); break;
                case "send": Find(word[1]).SendMessage(word[2], word.Length > 3 ? Value(word[3]) : null); break;
                case "set": Set(Find(word[1]), word[2], word[3]); break;
                case "show": Show(Find(word[1])); break;
                default: throw new ArgumentException("unknown command");
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine(line + ": " + e.Message);
            return;
        }
        Engine.Frame();
    }

    static Vector3 Point(string[] word) => new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0);

    /// <summary>
    /// Tries int before float, so "3" is sent as the int 3, "2.5" as a float and any other text as
    /// the string itself.
    /// </summary>
    static object Value(string text) => int.TryParse(text, out int whole) ? whole : float.TryParse(text, out float number) ? number : text;

    /// <summary>An object of the scene by name, active or not.</summary>
    public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name) ?? throw new ArgumentException("no object " + name);

    static void Set(GameObject target, string field, string value)
    {
        // Sets the member on the first component that has a public one of that name and stops
        // there, so later components with the same name are left alone.
        foreach (var component in target.GetComponents<Component>())
        {
            var member = component.GetType().GetMember(field).FirstOrDefault();
            // Convert.ChangeType parses the text into the member's type, such as "2" into an int
            // field.
            if (member is FieldInfo f) f.SetValue(component, Convert.ChangeType(value, f.FieldType));
            else if (member is PropertyInfo p) p.SetValue(component, Convert.ChangeType(value, p.PropertyType));
            else continue;
            return;
        }
        // Reached only when no component has a public field or property of that name.
        throw new ArgumentException("no field " + field);
    }

    static void Show(GameObject target)
    {
        Console.WriteLine(target.name + ": " + (target.activeInHierarchy ? "active" : "inactive") + ", position " + target.transform.position + ", forward " + target.transform.forward + ", scale " + target.transform.localScale);
        // Transform is skipped because the line above already prints its position, forward and
        // scale.
        foreach (var component in target.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // Lists public instance fields and properties but leaves out those declared on
            // Component and Object themselves; indexed properties are skipped because they can't
            // be read without an index, and methods map to null and are filtered out.
            var values = component.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(UnityEngine.Object))
                .Select(m => m is FieldInfo f ? m.Name + " = " + Text(f.GetValue(component))
                    : m is PropertyInfo p && p.GetIndexParameters().Length == 0 ? m.Name + " = " + Text(p.GetValue(component)) : null)
                .Where(v => v != null);
            Console.WriteLine("  " + component.GetType().Name + ": " + string.Join(", ", values));
        }
    }

    /// <summary>
    /// Strings are tested before IEnumerable because a string is also an IEnumerable and would
    /// otherwise print as a list of characters; the items of a list are printed through Text again.
    /// </summary>
    static string Text(object value) =>
        value == null ? "null"
        : value is string s ? "\"" + s + "\""
        : value is IEnumerable list ? "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]"
        : value.ToString();
}
