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

    // Playing a level as a user watching the chameleon.
    protected Rigidbody2D Body { get { return MainGameParts.Instance._playerRigidbody2D; } }

    protected void Play(int worldNum, int levelNum)
    {
        MainGameSetup.Setup(worldNum, levelNum);
        Open("World" + worldNum + "Level" + levelNum);
    }

    // As a user watching the chameleon: waits until it reaches x (then jumps, and switches colour in the air).
    protected void RunTo(float x)
    {
        for (int i = 0; i < 3000 && Body.position.x < x; i++)
        {
            Engine.RunFrame();
        }
    }

    protected void JumpAt(float x, bool switchColor = false)
    {
        RunTo(x);
        Run("touch right");
        if (switchColor)
        {
            Run("wait 0.3", "touch left");
        }
    }

    // The three gaps of every level's layout: the second lands on red, the third on blue again.
    protected void JumpToTheFinish(int fromGap = 0)
    {
        float[] takeoffs = { 8.5f, 20.5f, 25.8f };
        for (int i = fromGap; i < 3; i++)
        {
            JumpAt(takeoffs[i], i > 0);
        }
        Run("wait 6");
    }

    protected LevelDynamicData Saved(int worldNum, int levelNum)
    {
        GameDynamicData data = SerializationHelpers.DeserializeDataFromFile<GameDynamicData>(Path.Combine(DataPath, "GameDynamicData.dat"));
        return data.CurrentPlayerData.WorldData(worldNum).LevelData(levelNum);
    }

    protected static AudioSource Source<T>() where T : MonoBehaviour { return (AudioSource)Kit.Get(PersistentSingleton<T>.Instance, "_audioSource"); }

    public void Dispose()
    {
        Engine.Output = Console.WriteLine;
        if (Directory.Exists(DataPath))
        {
            Directory.Delete(DataPath, true);
        }
    }
}
