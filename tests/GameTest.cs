using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scripts keep static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example host does, on the scenes it builds, with the console captured.
/// </summary>
public abstract class GameTest
{
    /// <summary>What the game wrote: logs and sounds.</summary>
    protected readonly StringWriter log = new StringWriter();

    /// <summary>
    /// Each test undoes state a previous one may leave, including the time scale set to 0 by pause
    /// and the quit flag. Console output goes into log.
    /// </summary>
    protected GameTest()
    {
        Console.SetOut(log);
        Time.timeScale = 1f;
        Application.quitCalled = false;
        Screen.SetResolution(1920, 1080);
        Host.Start();
    }

    /// <summary>Types the commands, each followed by a frame.</summary>
    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Host.Execute(command);
        }
    }

    /// <summary>Skips the intro, plays, and waits for the beds' fade-in.</summary>
    protected static void StartDay() => Run("key Escape", "button Play", "wait 1.1");

    /// <summary>Changes the Game scene once built, before its Awake, as another scene file would hold it.</summary>
    protected static void ChangeGameScene(Action change)
    {
        Action build = SceneManager.builders["Game"];
        // The existing builder is wrapped, so the change runs after the scene is built. This must
        // be called before the scene loads.
        SceneManager.builders["Game"] = () =>
        {
            build();
            change();
        };
    }

    protected static GameObject Find(string name) => Host.Find(name);

    protected static T Find<T>(string name) => Host.Find(name).GetComponent<T>();

    /// <summary>
    /// This is null while the bed is empty.
    /// </summary>
    protected static Patient PatientIn(string bed) => Find<HospitalBed>(bed).Patient;
}
