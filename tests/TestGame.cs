// What every test starts from: a fresh temp save folder, a host started on mainMenu, statics reset
// through the game's own calls, and a fixed seed for the stand-in's Random.
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class TestGame
{
    public Host host;
    public string folder;

    // the data under src/Assets of this checkout, wherever the tests are built
    public static readonly string data = DataPath();
    /// <summary>
    /// Set once, before any test builds a Host, so every host reads its data from this checkout.
    /// </summary>
    static TestGame() { Application.dataPath = data; }
    static string DataPath([System.Runtime.CompilerServices.CallerFilePath] string file = "")
    {
        // CallerFilePath is filled in at compile time with this source file's path, so
        // "../src/Assets" is resolved from the tests folder.
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", "src", "Assets"));
    }

    public TestGame(int seed = 1)
    {
        // A random name gives each test its own save folder.
        folder = Path.Combine(Path.GetTempPath(), "cardgame-test-" + Path.GetRandomFileName());
        // Statics outlive a test because tests run one at a time in a single process, so time
        // scale is put back here.
        Time.timeScale = 1;
        // Seeded before the Host exists, so random draws made during start repeat on every run.
        UnityEngine.Random.InitState(seed);
        host = new Host(folder);
        Ok(host.Start());
    }

    // runs commands, failing on an error; returns the last output
    public string Run(params string[] commands)
    {
        string output = "";
        foreach (string c in commands) output = Ok(host.Run(c));
        return output;
    }

    public static string Ok(string output)
    {
        Assert.False(output.StartsWith("error"), output);
        return output;
    }

    /// <summary>
    /// Looks objects up by type name and index, e.g. "Card[0]"; the cast throws if the found object
    /// is not a T.
    /// </summary>
    public static T Get<T>(int i = 0) where T : Component { return (T)Host.Find(typeof(T).Name + "[" + i + "]"); }

    // a new game of profession p, to the map (gameLevel) when map is true
    public void NewGame(int p = 1, bool map = true)
    {
        Run("call mainMenuControl.newGame");
        // Only 2 changes the selection; any other p gives the default profession.
        if (p == 2) Run("call mainMenuControl.leftright false");
        Run("call mainMenuControl.confirm");
        // The wait lets the new game load before gameStart is confirmed.
        if (map) Run("wait 5", "call gameStart.confirm 0");
    }
}
