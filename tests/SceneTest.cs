using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts an empty scene over a new persistentDataPath, reads what the game prints, and can build the
/// example's scene and type its commands.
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
        Application.platform = RuntimePlatform.LinuxPlayer;
    }

    public void Dispose() => Directory.Delete(folder, true);

    /// <summary>
    /// At 8 kHz the first spawner listens to the lowest bin (a steady level) and the second to 2 kHz. Quiet
    /// music (0.001) spawns nothing.
    /// </summary>
    protected static AudioClip Music(string name, float low, float high)
    {
        AudioClip clip = AudioClip.Create(name, 8 * 8000, 1, 8000, false);
        clip.SetData(Enumerable.Range(0, clip.samples).Select(i => low + high * MathF.Sin(MathF.PI * i / 2)).ToArray(), 0);
        return clip;
    }

    protected static void Start(params AudioClip[] levels) => Scene.Build(levels.Select(clip => (clip, "Ann")).ToList());

    protected static void Restart(params AudioClip[] levels)
    {
        Engine.Quit();
        Engine.Reset();
        Start(levels);
    }

    protected static void Do(params string[] commands) => Array.ForEach(commands, Scene.Command);

    /// <summary>
    /// A whole session with both zones held: the slide, the tutorial, the countdown, 5 s of play, the slide back.
    /// </summary>
    protected static void Dance() => Do("click Start", "mouse 0 down", "mouse 1 down", "wait 14", "mouse 0 up", "mouse 1 up");

    protected string Look()
    {
        int start = output.ToString().Length;
        Scene.Command("look");
        return output.ToString()[start..];
    }

    protected static bool Shown(string name) => GameObject.Find(name) != null;
}
