/*
 * Runs game scenes inside xunit tests. The constructor resets the engine's static state and sends
 * Console output into a buffer, and Dispose puts the original writer back. The helpers load a
 * scene and find its objects. Tests read what the game printed through Printed and check objects
 * through Shown.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine's state is static: each test starts with empty PlayerPrefs, time running and the store unpaid, and reads
// what the game printed.
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new();

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        UnityPurchasing.answersPaid = false;
        // Console.Out is shared by the whole process, so Printed holds every line written from
        // here until Dispose.
        Console.SetOut(output);
    }

    /// <summary>
    /// The original writer goes back here; without this, later tests would print into this test's
    /// buffer.
    /// </summary>
    public void Dispose() => Console.SetOut(console);

    protected string Printed => output.ToString();

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Scenes.Open();
    }

    protected static GameplayScript StartLevel(string scene = "Level1")
    {
        Load(scene);
        // A level only starts once its objective dialog is dismissed, so the script is looked up
        // after that.
        Find<ObjectiveDialogScript>().OkButtonClicked();
        return Find<GameplayScript>();
    }

    protected static void Shown(bool shown, params GameObject[] objects) => Assert.All(objects, g => Assert.Equal(shown, g.activeSelf));
}

public class Example : Play
{
    [Fact]
    public void TheExamplePlaysOneLevelToComplete()
    {
        // Invokes the game's entry point with no arguments, so the example plays from start to
        // finish.
        typeof(Scenes).Assembly.EntryPoint.Invoke(null, new object[] { Array.Empty<string>() });
        Assert.Contains("OnPurchaseFailed: FAIL", Printed);
        Assert.Contains("level complete True", Printed);
        Assert.Contains("[Level1] UserCash 1000, totalLevels 2", Printed);
    }
}
