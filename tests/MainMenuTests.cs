/*
 * The tests start in the menu scene and check panel switching, the cursor hotspot and where each
 * starting point puts the player.
 */
using Xunit;

public class MainMenuTests
{
    [Fact]
    public void PanelsShowOneAtATime() {
        var output = Game.Play("MainMenu", "click HowToPlay", "show");
        Assert.Contains("Controls: ", output);
        Assert.DoesNotContain("Rucava: button", output);
        output = Game.Play("MainMenu", "click HowToPlay", "click Back", "click HighScores", "show");
        Assert.Equal("\"Rekordi\"", Game.Line(output, "Title"));
        Assert.DoesNotContain("Controls", output);
    }

    [Fact]
    public void CrosshairHotspotIsTheCentre() {
        // The hotspot sits at half of each side of the 32×32 cursor.
        Assert.Contains("crosshair 32x32 hotspot (16, 16)", Game.Play("MainMenu", "show"));
    }

    [Fact]
    public void EachStartingPointReachesItsSpawnPoint() {
        // The order matters: button i spawns at x = 8·i, so Rucava is at 0, Liela at 8, Autoosta
        // at 16 and Enkurs at 24.
        string[] names = { "Rucava", "Liela", "Autoosta", "Enkurs" };
        for (int i = 0; i < names.Length; i++) {
            var output = Game.Play("MainMenu", "click " + names[i], "show");
            Assert.Contains("scene OrienteeringMain", output);
            Assert.Equal(8 * i, Game.At(output, "Player").x);
            Assert.Equal(0, Game.At(output, "Player").z);
            Assert.Equal(Game.At(output, "Player"), Game.At(output, "Zone"));
            Assert.Equal("\"Laiks: 8:00 \"", Game.Line(output, "Clock"));
        }
    }

    [Fact]
    public void NoStartingPointLeavesThePlayerWhereTheSceneDid() {
        // Game.Play clears StaticClass.InfoForOtherScenes, so loading the main scene directly
        // carries no choice. A warning prints and the player stays at the scene's own z of −10.
        var output = Game.Play("OrienteeringMain", "show");
        Assert.Contains("WARNING! NO CORRECT SPAWNPOINT!", output);
        Assert.Equal(-10, Game.At(output, "Player").z);
    }
}
