using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Android;

/// <summary>
/// The host's part: sets the data folder, registers the scene builders, loads the first scene and
/// then reads one command a line from standard input, stepping frames as they say.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string dataPath = args.Length > 0 && !args[0].Contains('=') ? args[0] : Path.Combine(Path.GetTempPath(), "zombie-shooter-data");
        Directory.CreateDirectory(dataPath);
        Engine.Reset(dataPath);
        foreach (string setting in args.Where(a => a.Contains('=')))
        {
            // KEY=VALUE: what the remote configuration answers for KEY, e.g. GameModesAvaliable=2.
            string[] pair = setting.Split('=', 2);
            JavaActivityHandler.RemoteOverrides[pair[0]] = pair[1];
        }
        Scenes.RegisterAll();
        Engine.LoadFirstScene(Scenes.First);
        Engine.Step();

        string line;
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (!Host.Run(line, Console.Out)) break;
        }
        // The user closes the program: quit, the end of the input, or the game's own quit.
        Engine.Quit();
        return 0;
    }
}
