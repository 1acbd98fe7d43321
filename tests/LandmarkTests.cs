/*
 * These tests drive the main scene from the menu and check the printed screen for labels, the
 * question panel, the clock, the zone and the map. Game.Line and Game.At read the last line for a
 * name, so the final "show" decides each check. Positions print with two decimals and texts in
 * quotes, so the expected strings must match that exactly.
 */
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class LandmarkTests
{
    /// <summary>
    /// Take(3) keeps "click Rucava", "press E" and "wait 70" from the ToEnd route. That ends with
    /// the first question open, and the test's own commands run from there.
    /// </summary>
    private static string Play(params string[] commands) => Game.Play("MainMenu", Game.ToEnd.Take(3).Concat(commands).ToArray());

    [Fact]
    public void LabelsShowTheHintNearbyAndFaceAwayFromThePlayer() {
        var output = Game.Play("MainMenu", "click Rucava", "show");
        // From the spawn at the origin, the label at (0, 5, 20) faces away with pitch −atan(5/20)
        // ≈ −14.04°, printed as 345.96. The label at (24, 5, 20) yaws atan2(24, 20) ≈ 50.19° and
        // pitches −atan(5/√976) ≈ −9.09°, printed as 350.91.
        Assert.Contains("Label: \"Baznīca\\n4 min.\" at (0.00, 5.00, 20.00) rot (345.96, 0.00, 0.00)", output);
        Assert.Contains("Label: \"Tirgus\\n6 min.\" at (24.00, 5.00, 20.00) rot (350.91, 50.19, 0.00)", output);
        // A long hold of S walks the player out of label range, so no "Label" line shows at all.
        Assert.DoesNotContain("Label", Game.Play("MainMenu", "click Rucava", "hold S 1500", "show"));
    }

    [Fact]
    public void ArrivingOpensTheQuestionAndStopsTime() {
        var output = Play("show");
        Assert.Equal("\"Kas parasti atrodas baznīcas tornī?\"", Game.Line(output, "QuestionText"));
        Assert.Contains("Text: \"Skola\"", output);
        Assert.Equal("\"Laiks: 8:07 \"", Game.Line(output, "Clock"));
        // Time scale 0 with a free, visible cursor means play is paused while the question is
        // open.
        Assert.Contains("time scale 0, cursor None, visible True", output);
        // ShowFacts swaps the question panel for the facts panel, and BackToQuestion swaps it
        // back.
        output = Play("click ShowFacts", "show");
        Assert.Equal("\"Baznīca\"", Game.Line(output, "FactName"));
        Assert.Equal("image blank", Game.Line(output, "FactImage"));
        Assert.DoesNotContain("QuestionText", output);
        Assert.Contains("QuestionText", Play("click ShowFacts", "click BackToQuestion", "show"));
    }

    [Fact]
    public void RightAnswerResumesAndGrowsTheZoneAtThePlayer() {
        var output = Play("click Answer1", "wait 1", "show");
        Assert.DoesNotContain("QuestionText", output);
        Assert.Contains("Baznīca: mesh Right", output);
        Assert.Contains("Label: \"Baznīca\" at", output);
        Assert.Contains("time scale 1, cursor Locked, visible False", output);
        // On a right answer the zone is re-centred on the player, so both have the same z.
        Assert.Equal(Game.At(output, "Zone").z, Game.At(output, "Player").z);
        // Starting from the right answer, a longer wait shows the zone scale grown into the 190 to
        // 200 range.
        Assert.InRange(Game.At(Play("click Answer1", "wait 120", "show"), "Zone", "scale").x, 190, 200);
    }

    [Fact]
    public void WrongAnswerColoursWrongAndShrinksTheZone() {
        // These are the same moves to the second landmark that ToEnd uses. "False" is the wrong
        // reply to that statement.
        var output = Play("click Answer1", "hold D 75", "wait 60", "press E", "wait 40", "show");
        Assert.Equal("\"Bāka naktī rāda ceļu kuģiem.\"", Game.Line(output, "TofQuestion"));
        output = Play("click Answer1", "hold D 75", "wait 60", "press E", "wait 40", "click False", "wait 180", "show");
        Assert.Contains("Bāka: mesh Wrong", output);
        Assert.InRange(Game.At(output, "Zone", "scale").x, 100, 105);
    }

    [Fact]
    public void LandmarkAsksOnlyOnce() {
        var output = Play("click Answer1", "wait 60", "press E", "wait 60", "show");
        Assert.DoesNotContain("QuestionText", output);
        // The clock still reads 8:07, so a second arrival at an answered landmark adds no minutes.
        Assert.Equal("\"Laiks: 8:07 \"", Game.Line(output, "Clock"));
    }

    [Fact]
    public void ClockPadsMinutesWrapsHoursAndWordsTheTimeSpent() {
        Game.Play("MainMenu", "click Rucava");
        // Game.Play leaves the loaded scene alive, so its TimeManager can be called directly.
        var time = GameObject.FindWithTag("GameController").GetComponent<TimeManager>();
        time.addTime(5);
        Assert.Equal(("Laiks: 8:05 ", "Kopā eksursijā pavadījāt: 5 min. "), (time.minuteCounter.text, time.endTextOnlySpentTime.text));
        time.addTime(60);
        Assert.Equal(("Laiks: 9:05 ", "Kopā eksursijā pavadījāt: 1 stundu un 5 min. "), (time.minuteCounter.text, time.endTextOnlySpentTime.text));
        // The running total is 5 + 60 + 970 = 1035 min, which is 17 h 15 min. 8:00 plus that is
        // 25:15, which wraps to 1:15, while the spent-time text keeps all 17 hours.
        time.addTime(16 * 60 + 10);
        Assert.Equal(("Laiks: 1:15 ", "Kopā eksursijā pavadījāt: 17 stundas un 15 min. "), (time.endTextCounter.text, time.endTextOnlySpentTime.text));
    }

    [Fact]
    public void MapShowsWhileMIsHeldAndStopsThePlayer() {
        // "M+W" holds both keys together. While the map shows, the clock is hidden and W moves
        // nothing.
        var output = Game.Play("MainMenu", "click Rucava", "hold M+W 10", "show");
        Assert.Contains("Map: image map", output);
        Assert.DoesNotContain("Clock", output);
        Assert.Equal(0, Game.At(output, "Player").z);
        // Releasing M before W restores the clock and lets the player walk.
        output = Game.Play("MainMenu", "click Rucava", "hold M 10", "hold W 10", "show");
        Assert.DoesNotContain("Map:", output);
        Assert.Contains("Clock", output);
        Assert.True(Game.At(output, "Player").z > 0);
    }

    [Fact]
    public void MapIsRefusedWhileAQuestionIsOpen() {
        var output = Play("hold M 10", "show");
        Assert.DoesNotContain("Map:", output);
        Assert.Contains("QuestionText", output);
    }
}
