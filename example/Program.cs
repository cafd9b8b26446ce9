// Does what the Unity engine does for the game: builds a scene (Scenes.cs), runs frames, and turns each line of
// standard input into a host event: "<object> <method> [argument]", "wait <seconds>", "tap <x> <y>",
// "load <scene>", "pause", "resume" or "show <object>".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    /// <summary>
    /// Optional arguments are the scene index (default 0) and the data folder (default "data");
    /// input is read until the end of the stream.
    /// </summary>
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? int.Parse(args[0]) : 0, args.Length > 1 ? args[1] : "data");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Handle(line);
        }
    }

    // Application.persistentDataPath and Application.dataPath are two folders in the data folder.
    public static void Start(int scene, string dataFolder)
    {
        // With the invariant culture, numbers printed or joined into strings, such as floats in
        // Show's output, use a dot as the decimal separator on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // CreateDirectory also succeeds when the folder already exists, and FullName gives the
        // absolute path that the game reads.
        Application.persistentDataPath = Directory.CreateDirectory(Path.Combine(dataFolder, "persistent")).FullName;
        Application.dataPath = Directory.CreateDirectory(Path.Combine(dataFolder, "app")).FullName;
        // Scenes.Build prints "Scene n loaded" and throws for any index other than 0, 1 or 2.
        PlayerLoop.sceneBuilder = Scenes.Build;
        PlayerLoop.LoadScene(scene);
        // One frame runs before the first input line is read.
        PlayerLoop.RunFrame();
    }

    public static void Handle(string line)
    {
        // At most three parts, so the argument keeps its spaces: "Sign0 Say hello there" gives
        // Sign0, Say and "hello there"; repeated spaces are dropped.
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines run no frame.
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "wait":
                // At sixty frames a second, the loop starts at 1 because the frame after the
                // switch adds the last one: "wait 0.5" runs 29 frames here plus 1, which makes 30,
                // and "wait 0" still runs one.
                int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60);
                for (int i = 1; i < frames; i++) PlayerLoop.RunFrame();
                break;
            case "tap":
                Input.mousePosition = new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), 0);
                // The press is seen in this frame and the release in the frame run after the
                // switch, so a tap spans two frames.
                Input.buttonDown = true;
                PlayerLoop.RunFrame();
                Input.buttonUp = true;
                break;
            case "load":
                SceneManager.LoadScene(int.Parse(words[1]));
                break;
            case "pause":
            case "resume":
                PlayerLoop.Pause(words[0] == "pause");
                break;
            case "show":
                // Takes all the text after "show", so names may contain spaces; the return skips
                // the closing frame, so showing never advances time.
                Show(line.Trim().Substring(4).Trim());
                return;
            default:
                GameObject target = GameObject.Find(words[0]);
                // An unknown object or a missing method name only prints a message, but a frame
                // still runs; the argument reaches SendMessage as a string, or as null when
                // absent.
                if (target == null) Console.WriteLine(words[0] + ": no such object");
                else if (words.Length < 2) Console.WriteLine("Which method of " + words[0] + "?");
                else target.SendMessage(words[1], words.Length > 2 ? words[2] : null);
                break;
        }
        // Every command except show and blank lines ends with one frame.
        PlayerLoop.RunFrame();
    }

    // What an object shows: whether it is active, then each component's text, sprite, colour, position,
    // animation, and the public fields of the game's behaviours; or the engine's settings, by their class.
    static void Show(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
        {
            // When no object has that name, the name is tried as a UnityEngine type from
            // Application's assembly; "show Application" lists that class's public static
            // properties.
            Type settings = typeof(Application).Assembly.GetType("UnityEngine." + name);
            PropertyInfo[] properties = settings == null ? new PropertyInfo[0] : settings.GetProperties(BindingFlags.Public | BindingFlags.Static);
            Console.WriteLine(name + ": " + (settings == null ? "no such object" : string.Join(", ", properties.Select(p => p.Name + " " + p.GetValue(null)))));
            return;
        }
        // activeInHierarchy is also false when any parent is inactive.
        Console.WriteLine(name + ": " + (go.activeInHierarchy ? "active" : "inactive"));
        foreach (Component component in go.GetComponents<Component>())
        {
            string shown = component.ToString();
            if (component is MonoBehaviour behaviour)
            {
                // Only public instance fields are listed, so private serialized fields do not
                // appear.
                shown = (behaviour.enabled ? "" : "disabled; ") + string.Join(", ", component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + " " + Describe(f.GetValue(component))));
            }
            // Components whose ToString is empty or just the full type name print nothing.
            if (shown != "" && shown != component.GetType().ToString()) Console.WriteLine("  " + component.GetType().Name + ": " + shown);
        }
    }

    static string Describe(object value)
    {
        // The order matters: a collection of engine objects prints as their names, such as [Room0,
        // Room1, ...], before a single engine object prints its name; null gives an empty string;
        // other values, such as Vector3, go through JsonUtility.
        if (value is IEnumerable<UnityEngine.Object> assets) return "[" + string.Join(", ", assets.Select(asset => asset.name)) + "]";
        if (value is UnityEngine.Object asset) return asset.name;
        if (value == null || value is string || value.GetType().IsPrimitive) return Convert.ToString(value, CultureInfo.InvariantCulture);
        return JsonUtility.ToJson(value, false);
    }
}
