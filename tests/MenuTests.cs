/*
 * Two helpers start either just after picking Rucava or at the end screen reached by the full
 * Game.ToEnd route. The tests cover the pause menu, the sensitivity field, the end screen and the
 * high-score table. Time.timeScale, Engine.quit and PlayerPrefs are static and shared. Game.Play
 * resets them before each run, and the assembly turns off parallel tests so runs don't mix.
 * Persistence is checked in separate processes through Run.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    private static string Play(params string[] commands) => Game.Play("MainMenu", new[] { "click Rucava" }.Concat(commands).ToArray());

    private static string ToEnd(params string[] commands) => Game.Play("MainMenu", Game.ToEnd.Concat(commands).ToArray());

    [Fact]
    public void EscapePausesAndResumes() {
        // The mouse move during the pause must not turn the player, so the body's yaw stays 0.
        var output = Play("press Escape", "wait 1", "mouse 10 0 10", "show");
        Assert.Contains("Resume: button", output);
        Assert.DoesNotContain("Clock", output);
        Assert.Contains("time scale 0, cursor None, visible True", output);
        Assert.Equal(0, Game.At(output, "Player", "rot").y);
        // Both a second Escape and the Resume button must end the pause.
        foreach (var resume in new[] { "press Escape", "click Resume" }) {
            output = Play("press Escape", resume, "wait 1", "show");
            Assert.DoesNotContain("Resume", output);
            Assert.Contains("Clock", output);
            Assert.Contains("time scale 1, cursor Locked", output);
        }
        // Restarting from the pause returns to the menu scene with Time.timeScale back at 1, even
        // though pausing had set it to 0.
        Assert.EndsWith("scene MainMenu", Play("press Escape", "click EscapeRestart").TrimEnd());
        Assert.Equal(1, Time.timeScale);
        // EscapeExit only sets Engine.quit here. Game.Play clears it again for the next run.
        Play("press Escape", "click EscapeExit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void EscapeIsIgnoredDuringAQuestionAndAfterTheEnd() {
        // Take(3) stops with the first question open, and ToEnd stops on the end screen. Escape
        // must open no pause menu in either state.
        Assert.DoesNotContain("Resume", Game.Play("MainMenu", Game.ToEnd.Take(3).Concat(new[] { "press Escape", "show" }).ToArray()));
        Assert.DoesNotContain("Resume", ToEnd("press Escape", "show"));
    }

    [Fact]
    public void SensitivityFieldSetsTheMouseSensitivity() {
        Play("press Escape", "type SensField 7");
        var player = GameObject.FindWithTag("Player").GetComponent<PlayerController>();
        Assert.Equal(7, player.mouseSensitivity);
        // Text that is not a number makes a FormatException appear in the printed output. The
        // sensitivity keeps 3.5, the value the scene starts with.
        Assert.Contains("FormatException", Game.Play("OrienteeringMain", "press Escape", "type SensField abc"));
        Assert.Equal(3.5f, GameObject.FindWithTag("Player").GetComponent<PlayerController>().mouseSensitivity);
    }

    [Fact]
    public void EndScreenShowsTheTimesAndKeepsTimeStopped() {
        var output = ToEnd("wait 10", "show");
        Assert.Equal("\"Laiks: 8:19 \"", Game.Line(output, "EndTime"));
        Assert.Equal("\"Kopā eksursijā pavadījāt: 19 min. \"", Game.Line(output, "SpentTime"));
        Assert.Contains("time scale 0", output);
    }

    [Fact]
    public void AddingAnEntryStoresItOnceAndShowsTheRow() {
        // The AddEntry button disappears after one use, and the stored string splits on "Anna"
        // into exactly two parts, so the name was saved once.
        var output = ToEnd("click EndHighscores", "type NameField Anna", "click AddEntry", "show");
        Assert.Equal(("\"1. \"", "\"Anna\"", "\"19 min. \""), (Game.Line(output, "place"), Game.Line(output, "name"), Game.Line(output, "time")));
        Assert.DoesNotContain("AddEntry", output);
        Assert.DoesNotContain("2. ", output);
        Assert.Single(PlayerPrefs.GetString("highscoreTable").Split("Anna").Skip(1));
        Assert.Contains("EndTime", ToEnd("click EndHighscores", "click Back", "show"));
    }

    [Fact]
    public void SkipShowsTheStoredRowsRankedAndSavesNothing() {
        var output = ToEnd("click EndHighscores", "click Skip", "show");
        Assert.DoesNotContain("place", output);
        Assert.DoesNotContain("Skip", output);
        // Game.Play cleared all prefs, so the empty default shows that Skip stored nothing.
        Assert.Equal("", PlayerPrefs.GetString("highscoreTable"));
        ToEnd("click EndHighscores");
        // Three rows are stored out of order, each with time and name inside highscoreEntryList,
        // just before the table is reopened by Skip.
        PlayerPrefs.SetString("highscoreTable", "{\"highscoreEntryList\":[{\"time\":30,\"name\":\"C\"},{\"time\":10,\"name\":\"A\"},{\"time\":20,\"name\":\"B\"}]}");
        var screen = new StringWriter();
        // A fresh writer keeps only the screens printed after Skip, so the check sees the re-read,
        // ranked rows: 10 before 20.
        Console.SetOut(screen);
        Program.Command("click Skip");
        Program.Command("show");
        output = screen.ToString();
        Assert.Contains("place: \"1. \"\nname: \"A\"\ntime: \"10 min. \"\nplace: \"2. \"\nname: \"B\"", output);
    }

    [Fact]
    public void RowsPersistToTheNextGameAndTheNextStart() {
        var data = Path.Combine(Game.Data, "persist");
        Directory.CreateDirectory(data);
        // Replacing the fourth command "click Answer1" with the wrong "click Answer2" makes that
        // run end at 20 min rather than 19.
        var wrongFirst = Game.ToEnd.Take(3).Append("click Answer2").Concat(Game.ToEnd.Skip(4));
        // One process plays two games, adding Anna and then Bruno. A second process with the same
        // data folder must read both rows back, with Bruno's 19 min ranked above Anna's 20.
        Run(data, wrongFirst.Concat(new[] { "click EndHighscores", "type NameField Anna", "click AddEntry", "click EndRestart" })
            .Concat(Game.ToEnd).Concat(new[] { "click EndHighscores", "type NameField Bruno", "click AddEntry" }));
        var output = Run(data, new[] { "click Rucava", "press Escape", "click EscapeHighscores", "click Skip", "show" });
        Assert.Contains("place: \"1. \"\nname: \"Bruno\"\ntime: \"19 min. \"\nplace: \"2. \"\nname: \"Anna\"\ntime: \"20 min. \"", output);
    }

    private static string Run(string data, System.Collections.Generic.IEnumerable<string> commands) {
        // The child process gets its own XDG_DATA_HOME, so its prefs file lands in the test
        // folder.
        var start = new ProcessStartInfo("dotnet", typeof(Program).Assembly.Location) { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.Environment["XDG_DATA_HOME"] = data;
        using var program = Process.Start(start);
        program.StandardInput.Write(string.Join("\n", commands) + "\n");
        // Closing input marks the end of the commands for the child.
        program.StandardInput.Close();
        // Output is read to the end before WaitForExit, so a full output pipe cannot block the
        // child while the test waits.
        var output = program.StandardOutput.ReadToEnd();
        program.WaitForExit();
        return output;
    }
}
