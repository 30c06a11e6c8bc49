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

    protected static bool OnScreen(string button)
    {
        return Commands.Find(button) != null;
    }

    protected static Sprite SpriteOf(string button)
    {
        return Commands.Find(button).GetComponent<Image>().sprite;
    }
}
