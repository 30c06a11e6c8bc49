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

    /// <summary> A first finger rests where the pointer is while a second drags sideways, ten pixels a frame. </summary>
    protected static void SecondFingerDrag(float dx)
    {
        Input.mousePosition = new Vector3(300, 300, 0);
        for (int i = 0; i <= Math.Abs(dx) / 10; i++)
        {
            TouchPhase phase = i == 0 ? TouchPhase.Began : TouchPhase.Moved;
            Vector2 at = new Vector2 { x = 700 + Math.Sign(dx) * 10 * i, y = 900 };
            Input.touches = new[] { new Touch { fingerId = 0, phase = TouchPhase.Stationary }, new Touch { fingerId = 1, phase = phase, position = at } };
            Engine.Frame();
        }
        Input.touches = new Touch[0];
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
