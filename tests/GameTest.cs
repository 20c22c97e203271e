using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh, with its saved data in a folder of its own.
/// </summary>
public abstract class GameTest : IDisposable
{
    private readonly string m_DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", m_DataDir);
        Restart();
    }

    /// <summary>Ends the program and starts it again on the same saved data, as a player would.</summary>
    protected static void Restart(bool loadStartScene = false)
    {
        Engine.Reset();
        Singleton<UserPeresistData>.Instance.Dispose();
        Singleton<EventObserverMgr>.Instance.Dispose();
        Singleton<LocalDataMgr>.Instance.Dispose();
        Singleton<GameObjPool>.Instance.Dispose();
        UnityEngine.Random.InitState(7);
        if (loadStartScene) Host.Start();
    }

    protected static UserResourceEntity User
    {
        get { return Singleton<UserPeresistData>.Instance.GetUserResource(); }
    }

    protected static string Run(string command)
    {
        string output = Host.Execute(command);
        Assert.DoesNotContain("No active", output);
        return output;
    }

    public void Dispose()
    {
        Assert.Equal(0, Engine.ErrorCount);
        if (Directory.Exists(m_DataDir)) Directory.Delete(m_DataDir, true);
    }
}
