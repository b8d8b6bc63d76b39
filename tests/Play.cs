// Test helpers: a fresh data folder and engine, the host's scenes, and the host's commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    /// <summary>Starts from an empty data folder (or the given one), loads scene, runs a frame.</summary>
    public static void Start(string scene = "Main", string dataFolder = null)
    {
        dataFolder = dataFolder ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA", dataFolder);
        Engine.Reset();
        UnityEngine.Advertisements.Advertisement.isReady = true;
        UnityEngine.Advertisements.Advertisement.nextResult = UnityEngine.Advertisements.ShowResult.Finished;
        Scenes.Register();
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    /// <summary>Restarts the game on the same data folder, as a new start of the program.</summary>
    public static void Restart()
    {
        Start("Main", Environment.GetEnvironmentVariable("GAME_DATA"));
    }

    public static void Wait(float seconds)
    {
        Engine.RunSeconds(seconds);
    }

    public static void Click(string name)
    {
        Command("click", name);
    }

    public static void Tap(string pad)
    {
        Command("press", pad);
        Command("release", pad);
    }

    public static void Key(string key)
    {
        Command("key", key);
    }

    /// <summary>Runs one host command, which must find its object, then one frame.</summary>
    public static void Command(string command, string arg)
    {
        StringWriter output = new StringWriter();
        TextWriter stdout = Console.Out;
        Console.SetOut(output);
        try
        {
            Program.Run(command, arg);
        }
        finally
        {
            Console.SetOut(stdout);
        }
        Assert.DoesNotContain("no visible", output.ToString());
        Engine.Frame();
        Assert.Empty(Engine.exceptions);
    }

    public static string Show()
    {
        return Program.Show();
    }

    public static T Find<T>(string name = null) where T : Component
    {
        return Engine.allObjects.Where(go => name == null || go.name == name).Select(go => go.GetComponent<T>()).First(c => c != null);
    }

    public static string Text(string name)
    {
        return Find<UILabel>(name).text;
    }
}
