using System;
using UnityEngine;

namespace Example
{
    /// <summary> The start: registers the scenes, opens the main menu at 60 frames a second of game time and reads typed commands. </summary>
    public static class Program
    {
        public static void Register()
        {
            Engine.AddScene("MainMenu", MainMenuScene.Build);
            Engine.AddScene("TaskMode", GameScene.TaskMode);
            Engine.AddScene("BattleMode", GameScene.BattleMode);
        }

        public static void Main()
        {
            Register();
            Engine.LoadScene("MainMenu");
            Engine.Frame();
            Console.WriteLine("Main menu. " + Commands.help);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (Console.IsInputRedirected)
                {
                    Console.WriteLine("> " + line);
                }
                if (!Commands.Run(line))
                {
                    break;
                }
            }
            PlayerPrefs.Save();
        }
    }
}
