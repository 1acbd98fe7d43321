using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program afresh in this process and types the commands, as a user does; returns what it printed.
/// </summary>
public static class Game
{
    public static readonly string Data = Path.Combine(Path.GetTempPath(), "orienteering-tests-" + Environment.ProcessId);

    /// <summary>
    /// From the main menu to the end screen: each landmark hooked in turn from Rucava and answered right.
    /// </summary>
    public static readonly string[] ToEnd = {
        "click Rucava", "press E", "wait 70", "click Answer1", "hold D 75", "wait 60", "press E", "wait 40", "click True",
        "hold D 75", "wait 60", "press E", "wait 40", "click Answer2", "hold D 75", "wait 60", "press E", "wait 40", "click False", "wait 1",
    };

    static Game() => Environment.SetEnvironmentVariable("XDG_DATA_HOME", Data);

    public static string Play(string scene, params string[] commands) {
        Time.timeScale = 1;
        Engine.quit = false;
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
        StaticClass.InfoForOtherScenes = null;
        PlayerPrefs.DeleteAll();
        var output = new StringWriter();
        Console.SetOut(output);
        Program.Start(scene);
        foreach (var command in commands) Program.Command(command);
        return output.ToString();
    }

    /// <summary>
    /// The last line that shows the named object, without the name.
    /// </summary>
    public static string Line(string output, string name) =>
        output.Split('\n').Last(l => l.StartsWith(name + ": ")).Substring(name.Length + 2).TrimEnd('\r');

    /// <summary>
    /// The position (or with "rot", the rotation) in the last line that shows the named object.
    /// </summary>
    public static Vector3 At(string output, string name, string what = "at") {
        var v = Line(output, name).Split($" {what} (")[1].Split(')')[0].Split(", ").Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
        return new Vector3(v[0], v[1], v[2]);
    }
}
