using System;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes through its commands, as a player at the start command would.</summary>
static class Play
{
    static Play()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".prefs"));
    }

    /// <summary>A first start: nothing saved, the level-select statics at their defaults, a fixed seed.</summary>
    public static void Fresh(string scene = "Menu", int seed = 1)
    {
        PlayerPrefs.DeleteAll();
        Restart(scene, seed);
    }

    /// <summary>A new start of the program that keeps what was saved.</summary>
    public static void Restart(string scene = "Menu", int seed = 1)
    {
        GameRoot.teamEnemyNum = 16;
        GameRoot.teamTime = 120;
        UnityEngine.Random.InitState(seed);
        Run(() => Game.Boot(scene));
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    public static string Run(params string[] commands)
    {
        return Run(() =>
        {
            foreach (string command in commands)
                Game.Execute(command);
        });
    }

    static string Run(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.DoesNotContain("[exception]", output.ToString());
        return output.ToString();
    }

    /// <summary>From a fresh start to the main menu, with the sign-in closed.</summary>
    public static void ToMenu()
    {
        Fresh();
        Run("wait 1.2", "click StartPanel.btnPlay", "click Sign.btnClose");
    }
}
