using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The host's part for the tests: opens the start's level through a scene load, as the start does.
static class Play
{
    public static void Open(string scene = "levelOne-1", bool calm = false)
    {
        Host.Reset();
        if (scene != "endless-01") Level.levelName = scene;
        SceneManager.sceneLoaded += (loaded, mode) => Level.Build(loaded.name);
        SceneManager.LoadScene(scene);
        Host.Frame(0f);
        // A calm level has no AI moving.
        if (!calm) return;
        GameObject.Find("enemyMastermind").SetActive(false);
        GameObject.Find("outlanderMastermind").SetActive(false);
    }

    // A base of the level by the start of the name its Awake gives it.
    public static baseManager Base(string name) => UnityEngine.Object.FindObjectsOfType<baseManager>().First(b => b.name.StartsWith(name));

    public static troopMover[] Troops() => GameObject.FindGameObjectsWithTag("Troop").Select(t => t.GetComponent<troopMover>()).ToArray();

    public static string Text(string name) => GameObject.Find(name).GetComponent<TextMesh>().text;

    public static void Until(Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++) Host.Frame();
    }

    // What the scripts print while the action runs.
    public static string Output(Action action)
    {
        TextWriter standard = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(standard); }
        return output.ToString();
    }

    public static int Count(string text, string part) => text.Split(part).Length - 1;

    // The player wins at once: the enemy's and the outlander's bases change hands.
    public static void Win(string scene = "levelOne-1")
    {
        Open(scene, true);
        Base("__Enemy").baseAlliance = baseManager.baseSide.captured;
        Base("__Outlander").baseAlliance = baseManager.baseSide.captured;
        Host.Run(3f);
    }
}
