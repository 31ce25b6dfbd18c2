// The rules that play rests on, where a fault could hide.
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class RuleTests
{
    /// <summary>
    /// Counts the live shells by their clone name, so several shots can be told apart.
    /// </summary>
    static int Shells => Engine.objects.Count(g => g.name == "shell(Clone)");

    [Fact]
    public void FireWaitsHalfASecondBetweenShots()
    {
        Start("main");
        // The second press comes inside the half-second lock, so only one shell exists.
        // Twenty-five frames, which is 0.5 seconds at 50 per second, lift the lock.
        Run("key Space", "key Space");
        Assert.Equal(1, Shells);
        Run("wait 25", "key Space");
        Assert.Equal(2, Shells);
    }

    [Fact]
    public void ViewSwitchWaitsTwentyFrames()
    {
        Start("main");
        // The second C falls inside the twenty-frame lock, so the cockpit camera stays on.
        Run("key C", "key C");
        Assert.True(Gm.cockpitcam.enabled);
        Run("wait 20", "key C");
        Assert.True(Gm.outsidecam.enabled);
    }

    [Fact]
    public void JoystickInputTakesTheFurtherAxisAndATieGoesToVertical()
    {
        Start("main");
        Joystick stick = Gm.tankJoystick;
        stick.enabled = false;
        stick.position = new Vector2(0.5f, -0.5f);
        // Both axes have magnitude 0.5, and the tie goes to the vertical value -0.5. At 0.6
        // against 0.5, the horizontal value wins.
        Assert.Equal(-0.5f, Gm.joyStickInput(stick));
        stick.position = new Vector2(0.6f, -0.5f);
        Assert.Equal(0.6f, Gm.joyStickInput(stick));
    }

    [Fact]
    public void SniperRelocationNeverKeepsItsSpot()
    {
        Start("main");
        var sniper = Get("sniper").GetComponent<sniperScript>();
        // Thirty calls in a row each have to move the sniper more than one unit.
        for (int i = 0; i < 30; i++)
        {
            Vector3 was = sniper.transform.position;
            sniper.relocate();
            Assert.True(Vector3.Distance(was, sniper.transform.position) > 1);
        }
    }

    [Theory]
    [InlineData(150, 0, false)]
    [InlineData(250, 0, true)]
    [InlineData(150, 0.5f, false)]
    public void TankBreaksCrateOnlyAbove200(float speed, float spin, bool breaks)
    {
        Start("main");
        Get("tank").rigidbody.velocity = new Vector3(0, 0, speed);
        Get("tank").rigidbody.angularVelocity = new Vector3(0, spin, 0);
        Run("wait 20");
        Assert.Equal(breaks, Exists("crate_busted(Clone)"));
    }

    [Fact]
    public void BomberLeavingItsBandIsRemovedAndCountedOff()
    {
        Start("main");
        Run("wait 760");
        Get("bomber(Clone)").transform.position = new Vector3(600, 650, 760);
        // Two physics steps in one frame, as at a low frame rate; they reach enabled scripts only.
        var plane = Get("bomber(Clone)").GetComponent<bomberMovement>();
        for (int step = 0; step < 2; step++)
            if (plane.enabled) plane.FixedUpdate();
        Run("wait 1");
        Assert.False(Exists("bomber(Clone)"));
        Assert.Equal(0, Gm.numplanes);
    }

    [Fact]
    public void ShellThatHitsNothingGoesAfterFiveSeconds()
    {
        Start("main");
        // Aiming up for 75 frames sends the shell clear of everything. It still exists at 4.8
        // seconds and is gone by 5.1.
        Run("axis cannonupdown 1 75", "key Space", "wait 240");
        Assert.Equal(1, Shells);
        Run("wait 15");
        Assert.Equal(0, Shells);
    }
}
