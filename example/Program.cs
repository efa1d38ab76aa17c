// The start: does the host's part for the game's scripts. It builds the battle level when a level
// scene loads, runs the frames, and turns typed commands into the input a player gives.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main hooks the scene-loaded handler before the first load, so Level.Build runs for it. It then
/// reads commands line by line, and each one advances frames through Host until input ends or a
/// script asks to quit. Tap and Look search every live object by name or type.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // The first argument replaces the level name, and Level.Build then accepts that name.
        if (args.Length > 0) Level.levelName = args[0];
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (!Level.Build(scene.name)) Console.WriteLine("Scene " + scene.name + " loaded (a menu: nothing is built for it).");
        };
        SceneManager.LoadScene(Level.levelName);
        // One zero-second frame runs the script life cycle once before the first command is read.
        Host.Frame(0f);
        Console.WriteLine("Commands: tap NAME, key NAME, wait SECONDS, look");
        string line;
        while (!Host.quitRequested && (line = Console.ReadLine()) != null)
        {
            // The line splits into at most two parts, so a name containing spaces stays whole. A
            // blank line gives no words and falls to the empty case.
            string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            string argument = words.Length > 1 ? words[1].Trim() : "";
            switch (words.Length > 0 ? words[0] : "")
            {
                case "tap": Tap(argument); break;
                case "key":
                    // Key names are matched ignoring case, so "key escape" gives KeyCode.Escape.
                    if (!Enum.TryParse(argument, true, out KeyCode key)) { Console.WriteLine("No key " + argument); break; }
                    Host.Key(key);
                    Host.Frame();
                    break;
                case "wait":
                    // The invariant culture means "0.5" parses in any locale. Host.Run turns the
                    // seconds into 1/60-second frames, so "wait 1" runs 60 frames.
                    if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) { Console.WriteLine("wait takes seconds"); break; }
                    Host.Run(seconds);
                    break;
                case "look": Look(); break;
                case "": break;
                default: Console.WriteLine("Commands: tap NAME, key NAME, wait SECONDS, look"); break;
            }
        }
    }

    // A finger lifts from the screen where the named object shows (an exact name first, else the
    // first that begins with it), for one frame.
    public static void Tap(string name)
    {
        var names = UnityEngine.Object.FindObjectsOfType<Transform>();
        // An exact match wins; otherwise the first name starting with the argument is taken. For
        // example, "tap _re" picks whichever of _resume and _replay the search returns first.
        Transform target = names.FirstOrDefault(t => t.name == name) ?? names.FirstOrDefault(t => t.name.StartsWith(name, StringComparison.Ordinal));
        if (target == null || Camera.main == null) { Console.WriteLine("Nothing named " + name + " is on screen."); return; }
        // The world position is projected to the screen, and the touch uses Host's default phase,
        // Ended.
        Host.Touch(Camera.main.WorldToScreenPoint(target.position));
        Host.Frame();
    }

    static void Look()
    {
        // Empty texts are skipped, and so are texts whose renderer is disabled.
        foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType<TextMesh>())
            if (text.text != "" && (text.GetComponent<Renderer>() == null || text.GetComponent<Renderer>().enabled)) Console.WriteLine("  " + text.name + ": " + text.text);
        foreach (baseManager place in UnityEngine.Object.FindObjectsOfType<baseManager>())
            Console.WriteLine("  " + place.name + " (" + place.baseAlliance + "): " + place.baseCurrentPopulation + " units");
        GameObject loading = GameObject.Find("nowLoading");
        float alpha = loading != null ? loading.GetComponent<Renderer>().material.color.a : 0f;
        // An alpha above 1 prints as 1.00.
        if (alpha > 0f) Console.WriteLine("  nowLoading: fading in, alpha " + Math.Min(1f, alpha).ToString("0.00", CultureInfo.InvariantCulture));
    }
}
