using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test on a first run of the game at Home, and plays a player's actions through the
/// example host.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Restart();
    }

    /// <summary>
    /// Starts the game again with what is saved, as a new run of the program would.
    /// </summary>
    protected static void Restart()
    {
        AudioManager.instance = null;
        LevelManager.FinishedLevelsCache = null;
        LevelManager.KnownLevelsCache = null;
        typeof(LevelManager).GetField("CurrentLevel", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        InputManager.SetEnabled(true);
        Player.Start();
    }

    /// <summary>
    /// Plays the actions and gives what the run printed.
    /// </summary>
    protected static string Do(params string[] actions)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string action in actions)
            {
                Player.Do(action);
            }
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static T Find<T>(string name) where T : Component
    {
        return Engine.Roots.SelectMany(root => root.GetComponentsInChildren<T>()).First(component => component.name == name);
    }

    protected static void Finish(params int[] levels)
    {
        LevelManager.GetFinishedLevels();
        foreach (int level in levels)
        {
            LevelManager.SetNewFinishedLevel(level);
        }
    }

    protected static readonly string[][] Solutions =
    {
        new[] { "click Figure1", "click Figure2", "click Figure2" },
        new[] { "click FigurePanel1/Next", "click FigurePanel1/Figure", "click FigurePanel1/Figure", "click FigurePanel2/Figure" },
        new[] { "click Shape1", "click Shape2", "click Shape2" },
        new[] { "click Line1", "click Line3" },
        new[] { "click InputValvesBtn1", "click ValvePanel1/TypeNext", "click ValvePanel1/Valve", "click ValvePanel2/ColorNext", "click ValvePanel2/Valve" },
        new[] { "type 7", "key Tab", "type blue", "click Submit" }
    };

    /// <summary>
    /// Opens the level from Home's level select and solves its puzzle.
    /// </summary>
    protected static string Solve(int level)
    {
        Do("click LevelSelect", "click Level" + level);
        return Do(Solutions[(level - 1) % 6]);
    }
}
