using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in engine holds one world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example afresh, with saved data in a file of its own, and drives it with the
/// example's commands.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        Program.Start();
    }

    public void Dispose() => File.Delete(PlayerPrefs.path);

    protected static void Run(params string[] commands)
    {
        foreach (var command in commands) Program.Run(command);
    }

    /// <summary>Runs the commands and returns what they printed.</summary>
    protected static string Printed(params string[] commands) => Printed(() => Run(commands));

    protected static string Printed(Action run)
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try { run(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    protected static bool Active(string name) => Program.Find(name).activeSelf;

    protected static T Get<T>(string name) where T : Component => Program.Find(name).GetComponent<T>();

    protected static void Near(Vector3 expected, Vector3 actual, float within = 0.1f) =>
        Assert.True((expected - actual).magnitude < within, actual + " is not near " + expected);

    protected static string Panel => Get<GUIText>("TextPanel").text;
}
