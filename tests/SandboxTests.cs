/*
 * The tests check the Sandbox scene: a walker moves one grid unit per key, ignores keys while a
 * step runs, and the mouse tilts the camera and turns the walker.
 */
using UnityEngine;
using Xunit;

public class SandboxTests
{
    [Fact]
    public void StepsEndOnTheGridAndIgnoreKeysMidStep() {
        Assert.Equal(new Vector3(0, 0.5f, 1), Game.At(Game.Play("Sandbox", "press W", "wait 300", "show"), "Walker"));
        // S reaches (0, 0.5, −1) and A reaches (−1, 0.5, −1). D then starts a step, and W pressed
        // 10 into it is dropped, so the walker ends at (0, 0.5, −1).
        var output = Game.Play("Sandbox", "press S", "wait 300", "press A", "wait 300", "press D", "wait 10", "press W", "wait 300", "show");
        Assert.Equal(new Vector3(0, 0.5f, -1), Game.At(output, "Walker"));
    }

    [Fact]
    public void MouseTiltsTheCameraAndTurnsTheWalker() {
        var output = Game.Play("Sandbox", "mouse 0 5 10", "show");
        // The printed 285 is −75 degrees. The larger move below stops at 270, which is −90.
        Assert.Equal(285, Game.At(output, "Camera", "rot").x, 0.1);
        Assert.Contains("cursor Locked", output);
        output = Game.Play("Sandbox", "mouse 0 5 20", "mouse 5 0 10", "show");
        Assert.Equal(270, Game.At(output, "Camera", "rot").x, 0.1);
        Assert.Equal(75, Game.At(output, "Walker", "rot").y, 0.1);
    }
}
