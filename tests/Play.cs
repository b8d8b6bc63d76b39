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

    /// <summary>Runs one host command, which must find its object, then one frame; returns what was printed.</summary>
    public static string Command(string command, string arg)
    {
        string output = Output(() => Program.Run(command, arg));
        Assert.DoesNotContain("no visible", output);
        Frame();
        return output;
    }

    /// <summary>Runs one frame, in which the game's code must throw nothing.</summary>
    public static void Frame()
    {
        Engine.Frame();
        Assert.Empty(Engine.exceptions);
    }

    public static string Output(Action action)
    {
        StringWriter output = new StringWriter();
        TextWriter stdout = Console.Out;
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(stdout);
        }
        return output.ToString();
    }

    public static FoodBlock Front(int index = 0)
    {
        return Engine.allObjects.Where(go => go.activeInHierarchy).Select(go => go.GetComponent<FoodBlock>()).First(b => b != null && b.index == index);
    }

    /// <summary>Taps the pad(s) that the front block wants, count times; each must score.</summary>
    public static void Eat(int count = 1)
    {
        for (int i = 0; i < count; i++)
        {
            int score = GameManager.instance.gameScore;
            GameManager.BLOCK_VALUE value = Front().blockValue;
            if (value == GameManager.BLOCK_VALUE.DOUBLE)
            {
                Command("press", "leftPad");
                Command("press", "rightPad");
                Command("release", "leftPad");
                Command("release", "rightPad");
            }
            else
            {
                Tap(value == GameManager.BLOCK_VALUE.LEFT ? "leftPad" : "rightPad");
            }
            Assert.Equal(score + 1, GameManager.instance.gameScore);
        }
    }

    /// <summary>Taps a wrong pad (a lone pad on a DOUBLE block misses when its 0.1 s runs out).</summary>
    public static void Miss()
    {
        Tap(Front().blockValue == GameManager.BLOCK_VALUE.RIGHT ? "leftPad" : "rightPad");
        Wait(0.2f);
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
