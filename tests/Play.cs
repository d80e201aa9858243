using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example as a user would: the level builder, the typed commands, what they print.</summary>
public static class Play
{
    /// <summary>Starts at the Menu with PlayerPrefs in memory (or in that file) and a fixed seed, runs the commands.</summary>
    public static string RunWith(string prefsFile, params string[] commands)
    {
        Game.Start(prefsFile, 7);
        return Then(commands);
    }

    public static string Run(params string[] commands) { return RunWith(null, commands); }

    public static string Then(params string[] commands)
    {
        string said = string.Join("\n", commands.Select(Game.Do));
        Assert.Empty(Host.Errors);
        return said;
    }

    static readonly string folder = Directory.CreateTempSubdirectory("prefs").FullName;

    static Play() { System.AppDomain.CurrentDomain.ProcessExit += (s, e) => Directory.Delete(folder, true); }

    /// <summary>A new PlayerPrefs file with these lines, in a folder that goes when the tests end.</summary>
    public static string Prefs(params string[] lines)
    {
        string path = Path.Combine(folder, Path.GetRandomFileName());
        File.WriteAllLines(path, lines);
        return path;
    }

    /// <summary>The first printed line that starts so.</summary>
    public static string Line(string said, string start) { return said.Split('\n').FirstOrDefault(l => l.StartsWith(start)) ?? ""; }

    public static T Find<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }
    public static Vector3 At(string name) { return GameObject.Find(name).transform.position; }
    public static void Near(float x, float y, float z, string name) { Assert.True(Vector3.Distance(new Vector3(x, y, z), At(name)) < 0.01f, name + " is elsewhere"); }
}
