// The start: plays the Unity player's part for the game in src/ on the engine stand-in in stubs/.
// It registers the scenes (Scenes.cs), loads "Loading" (or, with `Benchmark SPAWNTYPE COUNT`, the
// benchmark scene), then reads `wait SECONDS`, `click NAME`, `key KEYCODE` and `show NAME` from
// standard input until end of input or until the game quits.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Scenes.Register has to run before Player.Begin, which looks the scene builder up by name and
    /// runs its Awake and Start before any command is read.
    /// </summary>
    public static void Main(string[] args)
    {
        Scenes.Register();
        // Only the exact form Benchmark SPAWNTYPE COUNT selects the benchmark, and int.Parse
        // throws on a value that is not a whole number. Any other argument list falls back to
        // Loading.
        if (args.Length == 3 && args[0] == "Benchmark")
        {
            Scenes.SpawnType = int.Parse(args[1]);
            Scenes.NumberOfNPC = int.Parse(args[2]);
            Player.Begin("Benchmark");
        }
        else
        {
            Player.Begin("Loading");
        }
        string line;
        // Quit is tested before each read, so once a command quits the game the loop ends without
        // waiting for another line.
        while (!Player.Quit && (line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Command(string line)
    {
        // Split gives at most two parts, so a name with spaces stays whole: "click my btn" gives
        // the word click and the argument "my btn".
        var words = line.Trim().Split(' ', 2);
        var argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "":
                break;
            // A negative or unreadable number fails the guard and falls to default. The invariant
            // culture keeps "0.5" meaning half a second on any locale.
            case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)
                && seconds >= 0:
                Player.Run(seconds);
                break;
            // Enum.TryParse also accepts digits such as "7", and IsDefined turns away those that
            // name no KeyCode, so they too are reported as unknown.
            case "key" when Enum.TryParse<KeyCode>(argument, out var key) && Enum.IsDefined(key):
                Player.Press(key);
                break;
            case "click":
                Click(argument);
                break;
            case "show":
                Show(argument);
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>
    /// Finds every object with that exact name, inactive ones included, through the Transform that
    /// every GameObject has.
    /// </summary>
    static GameObject[] Named(string name) =>
        UnityEngine.Object.FindObjectsOfType<Transform>(true).Select(t => t.gameObject).Where(g => g.name == name).ToArray();

    /// <summary>
    /// Takes one frame: a toggle is switched on (one without a group flips), then the object's handler
    /// runs.
    /// </summary>
    static void Click(string name)
    {
        // OrderBy is stable and puts active objects first, so among duplicates the first active
        // one is clicked. An inactive one is picked only so that it can be reported.
        var target = Named(name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
        if (target == null)
        {
            Console.WriteLine("no object named " + name);
        }
        else if (!target.activeInHierarchy)
        {
            Console.WriteLine(name + " is inactive");
        }
        else if (ZeroScale(target.transform))
        {
            Console.WriteLine(name + " is hidden (scale 0)");
        }
        else
        {
            Player.Frame(() =>
            {
                var toggle = target.GetComponent<Toggle>();
                if (toggle != null)
                {
                    // Setting isOn to its current value changes nothing, so clicking the grouped
                    // toggle that is already on fires no onValueChanged.
                    toggle.isOn = toggle.group != null || !toggle.isOn;
                }
                // The toggle's change and its listeners come before the handler, and an object
                // with no registered handler gets nothing more.
                Scenes.Clicks.GetValueOrDefault(target)?.Invoke();
            });
        }
    }

    /// <summary>
    /// Checks the object and then each ancestor, so a toggle on a list page whose x scale is 0
    /// counts as hidden too.
    /// </summary>
    static bool ZeroScale(Transform transform) =>
        transform != null && (transform.localScale.x == 0 || transform.localScale.y == 0 || ZeroScale(transform.parent));

    static void Show(string name)
    {
        var found = Named(name);
        if (found.Length == 0)
        {
            Console.WriteLine("no object named " + name);
        }
        foreach (var gameObject in found)
        {
            Console.WriteLine($"{name} {(gameObject.activeInHierarchy ? "active" : "inactive")} position "
                + $"{gameObject.transform.position} scale {gameObject.transform.localScale}");
            foreach (var component in gameObject.GetComponents<Component>())
            {
                // A null state leaves out the Transform that every object has, while an unlisted
                // component gets an empty state and prints just its type name.
                var state = component switch
                {
                    Toggle toggle => toggle.isOn ? "on" : "off",
                    SpriteRenderer renderer => "sprite " + (renderer.sprite?.name ?? "none"),
                    TMP_Text text => Text(text.text, text.fontSize, text.color, text.alignment),
                    TextMesh text => Text(text.text, text.fontSize, text.color, text.anchor)
                        + " material " + text.GetComponent<Renderer>().sharedMaterial?.name,
                    Animator animator => "nextmv " + animator.GetBool("nextmv"),
                    Transform => null,
                    _ => "",
                };
                if (state != null)
                {
                    Console.WriteLine($"  {component.GetType().Name} {state}".TrimEnd());
                }
            }
        }
    }

    /// <summary>
    /// Invariant formatting keeps a dot for decimals, e.g. size 10.5, whatever the machine's
    /// locale.
    /// </summary>
    static string Text(string text, float size, Color color, object alignment) =>
        FormattableString.Invariant($"\"{text}\" size {size} colour {color} {alignment}");
}
