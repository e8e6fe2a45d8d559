// Base of the tests: each starts a fresh world in its own data folder, with the output kept to read.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    protected readonly List<string> Output = new List<string>();

    protected GameTest()
    {
        Engine.Output = Output.Add;
    }

    /// <summary>Starts the program at Intro, as a user launching it.</summary>
    protected void Launch(SystemLanguage language = SystemLanguage.English)
    {
        Game.Start(DataPath, language);
    }

    /// <summary>A fresh world with this test's data, then the scene loaded directly.</summary>
    protected void Open(string sceneName)
    {
        Game.Reset(DataPath, SystemLanguage.English);
        Engine.LoadSceneNow(sceneName);
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Commands.Execute(command);
        }
    }

    protected void Wait(float seconds) { Engine.RunSeconds(seconds); }

    protected string Scene { get { return Engine.ActiveSceneName; } }

    protected List<string> Look()
    {
        int from = Output.Count;
        Commands.Look();
        return Output.Skip(from).ToList();
    }

    public void Dispose()
    {
        Engine.Output = Console.WriteLine;
        if (Directory.Exists(DataPath))
        {
            Directory.Delete(DataPath, true);
        }
    }
}
