using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one world per process, so tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the host: each test starts the player on an empty scene, builds its objects as a scene
/// file would (fields set before they wake) and reads what the run writes.
/// </summary>
public abstract class TestScene : IDisposable
{
    private readonly TextWriter console = Console.Out;
    private readonly StringWriter output = new StringWriter();

    protected TestScene()
    {
        EngineHost.LoadBuild(("Test", null));
        Console.SetOut(output);
    }

    protected string Output => output.ToString();

    public void Dispose() => Console.SetOut(console);

    /// <summary>Components added to it wake when it is activated.</summary>
    protected static GameObject Inactive(string name)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    protected static void Frames(int count, float deltaTime)
    {
        for (int i = 0; i < count; i++)
            EngineHost.RunFrame(deltaTime);
    }
}
