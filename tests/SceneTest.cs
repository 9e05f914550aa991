using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its scene in an empty one, with its own persistentDataPath, and unloads it after.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "001_Car-tests", Guid.NewGuid().ToString());
        Application.loadedLevelName = "";
        Time.deltaTime = 0.02f;
        Time.fixedDeltaTime = 0.02f;
    }

    public virtual void Dispose()
    {
        EngineHost.UnloadScene();
        if (Directory.Exists(Application.persistentDataPath))
            Directory.Delete(Application.persistentDataPath, true);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            EngineHost.Frame();
    }

    /// <summary>
    /// What the scripts print while the action runs.
    /// </summary>
    protected static string Printed(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }
}
