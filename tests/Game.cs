using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test launches the scenes the start registers, plays by the start's commands and reads what is printed.
/// </summary>
public abstract class Game : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter printed = new StringWriter();

    protected Game()
    {
        Console.SetOut(printed);
        Engine.reset();
    }

    public void Dispose() => Console.SetOut(console);

    /// <summary>Scene 0, with the levels up to reached open when it is given.</summary>
    protected static void launch(int reached = 0)
    {
        if (reached > 0)
            PlayerPrefs.SetInt("Level", reached);
        Scenes.register();
        Application.LoadLevel(0);
        Engine.frame(Play.step);
    }

    /// <summary>From launch through the menu, the shop and the loading screen into the level's mission.</summary>
    protected static void mission(int level = 1)
    {
        launch(level);
        run("send fade end_fade", "tap play", "tap level_" + level, "tap play", "send rifle fire_gun", "send loading_panel end_fade");
    }

    protected static void run(params string[] commands)
    {
        foreach (string command in commands)
            Play.command(command);
    }

    protected static T find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static string text(string name) => find<Text>(name).text;
    protected static bool shown(string name) => GameObject.Find(name);
    protected static Enemy_Script[] soldiers() => UnityEngine.Object.FindObjectsOfType<Enemy_Script>();

    /// <summary>How many printed lines begin with start.</summary>
    protected int count(string start) => printed.ToString().Split('\n').Count(l => l.StartsWith(start));
    protected string last => printed.ToString().TrimEnd('\n').Split('\n').Last();
}
