using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test: a fresh engine world, an empty save folder and a new run's game state.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string dir;

    protected GameTest()
    {
        dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", dir);
        Host.Reset();
        GameManager.Reset();
        LevelManager.Reset();
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }
}
