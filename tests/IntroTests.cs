/*
 * Checks that the intro shows each of its lines for about three seconds and then clears. A ground
 * click during the intro leaves the hero at the origin; once SetPlayMode is sent, the same click
 * walks him.
 */
using UnityEngine;
using Xunit;

public class IntroTests : SceneTest
{
    [Fact]
    public void TheIntroPlaysItsLinesAtItsSpeedAndTheRoomWaitsForPlayMode()
    {
        Assert.Equal("Night falls on the little flat.", Panel);
        Run("click 455 332", "wait 2.8");
        Assert.Equal("Night falls on the little flat.", Panel);
        Assert.Equal(Vector3.zero, Get<Transform>("Hero").position);
        // The second line arrives between 2.8 s and 3.1 s.
        Run("wait 0.3");
        Assert.Equal("The hero cannot sleep.", Panel);
        Run("wait 3");
        Assert.Equal("Maybe a look around will help.", Panel);
        Run("wait 3");
        Assert.Equal("", Panel);

        Run("send GameManager SetPlayMode", "click 455 332", "wait 1");
        Near(new Vector3(2, 0, 6), Get<Transform>("Hero").position);
    }
}
