using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The host's part: sets the data folder, registers the scene builders, loads the first scene and
/// then reads one command a line from standard input, stepping frames as they say.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string dataPath = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "zombie-shooter-data");
        Directory.CreateDirectory(dataPath);
        Engine.Reset(dataPath);
        Scenes.RegisterAll();
        Engine.LoadFirstScene(Scenes.First);
        Engine.Step();

        string line;
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (!Host.Run(line, Console.Out)) break;
        }
        PlayerPrefs.Save();
        return 0;
    }
}
