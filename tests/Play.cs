using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one world per process: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the start command does: the example's scenes, its commands, and what show,
/// look and the objects' places tell the player.
/// </summary>
public abstract class Play
{
    protected Play(bool farm = true)
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        if (farm) Run("button Play");
    }

    protected static Inventory Inventory => GameManager.Instance.Inventory;

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Execute(command);
    }

    protected static string Output(string command)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Program.Execute(command);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static string Show() => Output("show");

    protected static string Look(float x, float y) => Output($"look {x} {y}");

    /// <summary>
    /// The names of the sprites drawn at a world point, back to front.
    /// </summary>
    protected static string[] Sprites(float x, float y) =>
        Look(x, y).Split('\n', StringSplitOptions.RemoveEmptyEntries).Select(line => line.Substring(0, line.IndexOf(" ("))).ToArray();

    /// <summary>
    /// The line that show prints for a widget, or null.
    /// </summary>
    protected static string Line(string widget) =>
        Show().Split('\n', StringSplitOptions.RemoveEmptyEntries).FirstOrDefault(line => line.StartsWith(widget + ": "));

    /// <summary>
    /// The stack that the inventory bar shows for an item (a percent for a tool), 0 when none is held.
    /// </summary>
    protected static int Stack(string item)
    {
        var slot = Regex.Match(Show(), $@"Inventory/\d+: (selected, )?{Regex.Escape(item)}, ""(\d+)%?""");
        return slot.Success ? int.Parse(slot.Groups[2].Value) : 0;
    }

    /// <summary>
    /// Points at a world point (off the map first, so that it is entered anew) and right-clicks.
    /// </summary>
    protected static void Act(float x, float y, float wait = 0)
    {
        Run("mouse -50 50", $"mouse {x} {y}", "click 1", $"wait {wait}");
    }

    protected static void Walk(float x, float y, float wait)
    {
        Run("mouse -50 50", $"mouse {x} {y}", "click 0", $"wait {wait}");
    }

    protected static Vector3 Where(string name) => GameObject.Find(name).transform.position;

    protected static void WaitUntil(Func<bool> done, float seconds)
    {
        for (var waited = 0f; !done(); waited += 0.5f)
        {
            Assert.True(waited < seconds, "not within " + seconds + " s");
            Run("wait 0.5");
        }
    }
}
