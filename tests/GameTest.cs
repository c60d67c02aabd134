using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a fresh engine, its own save folder and the game's two scenes.</summary>
public abstract class GameTest : IDisposable
{
    /// <summary>Every message logged since the test began.</summary>
    protected readonly System.Collections.Generic.List<string> Logs = new System.Collections.Generic.List<string>();
    protected readonly string SaveDir = Path.Combine(Path.GetTempPath(), "dungeon-tests", Guid.NewGuid().ToString("N"));
    readonly string dataPath = Engine.DataPath;

    protected GameTest()
    {
        Engine.Reset();
        Engine.PersistentDataPath = SaveDir;
        UnityEngine.Random.InitState(7);
        Application.logMessageReceived += (message, stackTrace, type) => Logs.Add(message);
        Scenes.Register();
    }

    public void Dispose()
    {
        Assert.DoesNotContain(Engine.Errors, e => e.Contains("Exception:"));
        Engine.DataPath = dataPath;
        if (Directory.Exists(SaveDir)) Directory.Delete(SaveDir, true);
    }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    protected static T Find<T>(string name) where T : Component { return Engine.Find(name).GetComponent<T>(); }

    /// <summary>Builds objects as a scene load does: Awake once all are made and wired.</summary>
    protected static T Build<T>(Func<T> build)
    {
        T made = default(T);
        Engine.Build(() => made = build());
        return made;
    }
}
