using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's world is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset world on the example's Menu and types what a user would.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        Host.Start();
    }

    /// <summary>No script may have thrown on the way.</summary>
    public void Dispose()
    {
        Assert.Empty(Engine.Exceptions.Select(e => e.GetType().Name + ": " + e.Message));
    }

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands)
        {
            Host.Execute(command);
        }
    }

    /// <summary>What the game prints while the commands run.</summary>
    protected static string Printed(params string[] commands)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            Run(commands);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    protected static GameObject Find(string name) { return Engine.Find(name); }
    protected static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
    protected static string Text(string name) { return Get<Text>(name).text; }
    protected static string Scene() { return SceneManager.GetActiveScene().name; }
    protected static Transform Player { get { return Find("Player(Clone)").transform; } }

    protected static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    /// <summary>From the Menu: level 1, then skip the cinematic.</summary>
    protected static string PlayLevel1()
    {
        return Printed("tap Level 1 Btn", "wait 0.2", "tap Skip Btn", "tap Yes Btn", "wait 0.1");
    }

    protected static void Walk(float seconds, float y = 1)
    {
        Run("stick Joystick 0 " + y, "wait " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture), "stick Joystick 0 0", "wait 0.1");
    }

    /// <summary>A quarter turn to the right per step (left when negative).</summary>
    protected static void Turn(int quarters)
    {
        Run("stick Touchpad " + Math.Sign(quarters) + " 0", "wait " + (0.9f * Math.Abs(quarters) - 0.02f).ToString(System.Globalization.CultureInfo.InvariantCulture), "stick Touchpad 0 0", "wait 0.1");
    }

    protected static string[] Keys(string key, int times)
    {
        return Enumerable.Repeat("key " + key, times).ToArray();
    }

    protected static bool Playing(string sound)
    {
        var source = AudioManager.Instance.GetComponentsInChildren<AudioSource>().First(s => s.name == sound);
        return source.isPlaying;
    }
}
