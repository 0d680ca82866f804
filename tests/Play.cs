using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scenes on a reset engine, from a first launch, with the example's
/// own commands. An exception in a script fails the test.
/// </summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter log = new StringWriter();

    protected Play()
    {
        Engine.Reset();
        Console.SetOut(log);
        Scenes.Register();
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Assert.DoesNotContain("error:", log.ToString());
    }

    protected string Log => log.ToString();

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands)
            Example.Do(command);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static T Get<T>(string name) => Find(name).GetComponent<T>();

    // Launches and waits out the first-run loading bar.
    protected static void ToMenu()
    {
        Engine.Start();
        Do("wait 3");
    }
}
