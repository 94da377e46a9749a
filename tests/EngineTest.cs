using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a clean engine and clean PlayerPrefs.</summary>
public abstract class EngineTest : IDisposable
{
    protected EngineTest()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests");
        EngineLoop.Clear();
        PlayerPrefs.DeleteAll();
    }

    public void Dispose() => EngineLoop.Clear();

    protected static T Make<T>(string name = "object", Vector3 position = default) where T : Component
    {
        var go = new GameObject(name);
        go.transform.position = position;
        return go.AddComponent<T>();
    }

    /// <summary>Runs frames until the condition holds (for answers of a local server).</summary>
    protected static void RunUntil(Func<bool> condition, int maxFrames = 1000)
    {
        for (int i = 0; i < maxFrames && !condition(); i++)
        {
            EngineLoop.Frame();
            Thread.Sleep(5);
        }
        Assert.True(condition());
    }
}
