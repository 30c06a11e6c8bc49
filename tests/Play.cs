using System;
using System.IO;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary> A fresh engine with the example's scenes, the main menu loaded, and the console caught. </summary>
public abstract class Play : IDisposable
{
    private readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "test-playerprefs.txt"));
        Engine.Reset();
        Program.Register();
        Console.SetOut(output);
    }

    protected void Open(string scene = "MainMenu")
    {
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            Commands.Run(line);
        }
    }

    /// <summary> Starts TaskMode at a level and closes the task panel. </summary>
    protected void Level(int level)
    {
        PlayerPrefs.SetInt("SelectLevel", level);
        Open("TaskMode");
        Do("wait 1", "click Close", "wait 1");
    }

    protected static PlayerManager mosquito
    {
        get { return PlayerManager.instance; }
    }

    protected static Woman woman
    {
        get { return GameManager.instance.woman.GetComponent<Woman>(); }
    }

    /// <summary> Runs frames until done holds, for at most the given seconds of game time. </summary>
    protected static void WaitFor(Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++)
        {
            Engine.Frame();
        }
        Assert.True(done());
    }

    protected static bool OnScreen(string button)
    {
        return Commands.Find(button) != null;
    }

    protected static Sprite SpriteOf(string button)
    {
        return Commands.Find(button).GetComponent<Image>().sprite;
    }
}
