using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts an empty scene over a new persistentDataPath and reads what the game prints.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();

    protected readonly string folder = Directory.CreateTempSubdirectory().FullName;

    protected SceneTest()
    {
        Console.SetOut(output);
        Engine.Reset();
        Application.persistentDataPath = folder;
    }

    public void Dispose() => Directory.Delete(folder, true);
}
