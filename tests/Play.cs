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

    // The level's button in the picker, then the async load; the cutscene has just begun.
    protected static void OpenLevel(int level)
    {
        ToMenu();
        PlayerPrefs.SetInt("LEVEL" + level, 0);
        Do("click PLAY", "wait 1.2", "click Level" + level, "wait 3.1");
    }

    protected static void ToFirstStop(int level)
    {
        OpenLevel(level);
        Do("wait 12.4");
    }

    protected static string Target => Get<MainGameMaganer>("MainGameMaganer").Arrow_my.GetComponent<LookAtTargetController>().Target.name;

    // Does what the current stop asks, as a player would, and waits for the next one.
    protected static void PlayStop()
    {
        var stop = Target;
        switch (stop)
        {
            case "Classroom1":
            case "Classroom2":
                Do("goto " + stop, "wait 5.5", "click Finish");
                break;
            case "Canteen":
                Do("goto Canteen", "wait 16");
                break;
            case "GreenArea":
                Do("goto GreenArea", "wait 0.5");
                for (int i = 1; i <= 3; i++)
                    Do("goto Friend" + i, "wait 0.1", "click Freeze");
                Do("wait 2");
                break;
            case "Race":
                for (int i = 1; i <= 4; i++)
                    Do("goto Door" + i, "wait 0.1");
                Do("wait 4");
                break;
            case "Ball":
                Do("goto Ball", "wait 0.1", "goto Spawn", "wait 0.1", "goto Ball", "wait 0.1", "goto Spawn");
                break;
            default:
                Do("goto " + stop, "wait 20");
                break;
        }
        Do("wait 0.1");
    }
}
