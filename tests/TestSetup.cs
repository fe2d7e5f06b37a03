using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of tests that build GameObjects: a fresh scene and in-memory prefs before, an empty scene after.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        EngineHost.Reset();
        PlayerPrefs.UseFile(null);
    }

    public virtual void Dispose()
    {
        EngineHost.Reset();
    }

    /// <summary>
    /// Runs the action and returns what it wrote to Console.Out (Debug lines).
    /// </summary>
    protected static string Logged(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return writer.ToString();
    }
}
