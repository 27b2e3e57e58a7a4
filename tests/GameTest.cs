using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the engine afresh with its own data folder and the example's scenes, and
/// drives the game as the example's commands do.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest()
    {
        Directory.CreateDirectory(DataPath);
        Engine.Reset(DataPath);
        Scenes.RegisterAll();
    }

    /// <summary>The program closed, as the example ends, and started again on the same data folder.</summary>
    protected void Restart()
    {
        Engine.Quit();
        Engine.Reset(DataPath);
    }

    protected void Start(string scene = Scenes.First)
    {
        Engine.LoadFirstScene(scene);
        Engine.Step();
    }

    /// <summary>Consent given and the services started, as after the first scenes of a start.</summary>
    protected void StartServices()
    {
        PlayerPrefs.SetInt("Gdpr_Accepted", 1);
        Start("FirstLoadingServices");
    }

    /// <summary>The services started, then the named scene, as the game would load it.</summary>
    protected void StartAt(string scene)
    {
        StartServices();
        Application.LoadLevel(scene);
        Engine.Step();
        Engine.Step();
    }

    /// <summary>The services started, the save as given, then the game scene with its objects set as given before they start.</summary>
    protected GameController StartRun(Action<PlayerData> save = null, Action<GameController> setup = null)
    {
        StartServices();
        save?.Invoke(SaveData.Instance.Data);
        Application.LoadLevel("GameScene");
        Engine.Step();
        setup?.Invoke(GameController.Get());
        Engine.Step();
        Engine.Step();
        return GameController.Get();
    }

    protected bool Tap(string name)
    {
        bool done = Host.Tap(name, Output);
        Engine.Step();
        return done;
    }

    protected bool Send(string name, string method, string arg = null)
    {
        bool done = Host.Send(name, method, arg, Output);
        Engine.Step();
        return done;
    }

    protected void Key(KeyCode key)
    {
        Engine.PressKey(key);
        Engine.Step();
    }

    protected static void Wait(float seconds) => Engine.Run(seconds);

    protected static string Scene => Application.loadedLevelName;

    protected static GameObject Find(string name) => Engine.SceneObjects().FirstOrDefault(go => go.name == name);

    protected static T Find<T>(string name) => Find(name).GetComponent<T>();

    protected string Show()
    {
        var w = new StringWriter();
        Host.Show(w);
        return w.ToString();
    }

    public void Dispose()
    {
        Assert.Empty(Engine.Exceptions);
        try { Directory.Delete(DataPath, true); } catch (IOException) { }
    }
}
