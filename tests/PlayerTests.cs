/*
 * These tests check walking, jumping, mouse look, the hookshot throw, pull and cancel, and the
 * minimap camera, all from the Rucava start. FieldOfView and Travel parse the printed screens the
 * same way Game.At does.
 */
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void WalksForwardAndSidewaysAndJumps() {
        var output = Game.Play("MainMenu", "click Rucava", "hold W 60", "show");
        Assert.True(Game.At(output, "Player").z > 2);
        // The stub controller clamps the player to y = 0 on the ground, so walking keeps y at
        // exactly 0.
        Assert.Equal(0, Game.At(output, "Player").y);
        output = Game.Play("MainMenu", "click Rucava", "hold D 60", "show");
        Assert.True(Game.At(output, "Player").x > 2);
        output = Game.Play("MainMenu", "click Rucava", "press Space", "wait 5", "show");
        Assert.True(Game.At(output, "Player").y > 0.2f);
        // After the longer wait the jump has landed, and y is clamped back to 0.
        Assert.Equal(0, Game.At(Game.Play("MainMenu", "click Rucava", "press Space", "wait 60", "show"), "Player").y);
    }

    [Fact]
    public void MouseTurnsTheBodyAndTiltsOnlyTheCamera() {
        // Horizontal mouse movement turns only the body's yaw, and the camera's pitch stays 0.
        var output = Game.Play("MainMenu", "click Rucava", "mouse 10 0 10", "show");
        Assert.NotEqual(0, Game.At(output, "Player", "rot").y);
        Assert.Equal(0, Game.At(output, "Main Camera", "rot").x);
        output = Game.Play("MainMenu", "click Rucava", "mouse 0 -1 5", "show");
        Assert.InRange(Game.At(output, "Main Camera", "rot").x, 1, 89);
        // A large downward move stops the camera pitch at 90 while the body's x rotation stays 0.
        output = Game.Play("MainMenu", "click Rucava", "mouse 0 -20 30", "show");
        Assert.Equal(0, Game.At(output, "Player", "rot").x);
        Assert.Equal(90, Game.At(output, "Main Camera", "rot").x, 0.1);
    }

    [Fact]
    public void HookshotThrowsThenPullsWithAWiderView() {
        var output = Game.Play("MainMenu", "click Rucava", "press E", "wait 5", "show");
        Assert.Contains("HookshotCube: mesh Rope", output);
        output = Game.Play("MainMenu", "click Rucava", "press E", "wait 25", "show");
        Assert.True(Game.At(output, "Player").z > 2);
        // During the pull the view widens to somewhere from 70 to 100, up from the 60 the camera
        // starts with.
        Assert.InRange(FieldOfView(output), 70, 100);
        output = Game.Play("MainMenu", "click Rucava", "press E", "wait 70", "show");
        // The pull ends at z 16 to 18 and opens no further rope once it arrives.
        Assert.InRange(Game.At(output, "Player").z, 16, 18);
        Assert.DoesNotContain("HookshotCube", output.Substring(output.LastIndexOf("Player:")));
    }

    [Fact]
    public void ECancelsThePullWithoutArrivingAndTheViewEasesBack() {
        // A second E stops the pull short of z 12 with no question, and the view eases back to 60.
        var output = Game.Play("MainMenu", "click Rucava", "press E", "wait 25", "press E", "wait 120", "show");
        Assert.True(Game.At(output, "Player").z < 12);
        Assert.DoesNotContain("QuestionText", output);
        Assert.InRange(FieldOfView(output), 60, 61);
    }

    [Fact]
    public void SpaceCancelsThePullAndKeepsMomentum() {
        var cancelled = Game.Play("MainMenu", "click Rucava", "press E", "wait 25", "press E", "show", "wait 10", "show");
        var jumped = Game.Play("MainMenu", "click Rucava", "press E", "wait 25", "press Space", "show", "wait 10", "show");
        // Travel measures the ten steps of waiting after each cancel. Leaving the pull with Space
        // must carry the player over 3 units further than E does.
        Assert.True(Travel(jumped) > Travel(cancelled) + 3);
        Assert.DoesNotContain("QuestionText", jumped);
        // With Space held from a shorter wait of 10, the question still opens.
        Assert.Contains("QuestionText", Game.Play("MainMenu", "click Rucava", "press E", "wait 10", "hold Space 60", "show"));
    }

    [Fact]
    public void RopeThatHitsNothingLeavesThePlayerWalking() {
        // Looking straight up, the rope hits nothing, no cube appears, and W still moves the
        // player.
        var output = Game.Play("MainMenu", "click Rucava", "mouse 0 20 30", "press E", "hold W 30", "show");
        Assert.DoesNotContain("HookshotCube", output);
        Assert.True(Game.At(output, "Player").z > 0.5f);
    }

    [Fact]
    public void MinimapCameraFollowsThePlayer() {
        var output = Game.Play("MainMenu", "click Rucava", "hold W 40", "hold D 40", "show");
        // The minimap camera must sit at the player's position plus (−3, 6, −2), and the two
        // positions are compared as printed strings.
        Assert.Equal((Game.At(output, "Player") + new Vector3(-3, 6, -2)).ToString(), Game.At(output, "MinimapCamera").ToString());
    }

    /// <summary>
    /// This reads the number after "fov " on the last Main Camera line.
    /// </summary>
    private static float FieldOfView(string output) => float.Parse(Game.Line(output, "Main Camera").Split("fov ")[1].Split(' ')[0]);

    // How far the player went along z between the last two screens.
    private static float Travel(string output) {
        var last = output.LastIndexOf("Player:");
        // Cutting the output before the last Player line makes At read the previous screen
        // instead.
        return Game.At(output, "Player").z - Game.At(output.Substring(0, last), "Player").z;
    }
}
