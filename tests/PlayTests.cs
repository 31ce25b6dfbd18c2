// One test for each thing the game does, each through the level that the start builds.
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class PlayTests
{
    /// <summary>
    /// Reads the alpha channel of a named object's GUITexture colour, so each fade check is a
    /// single number where 1 is fully shown and 0 is hidden.
    /// </summary>
    static float Alpha(string name) => Value<Color>(name, "GUITexture.color").a;

    [Fact]
    public void MenuPlayNextNextLoadsMain()
    {
        Start("menu");
        Run("click 960 300", "wait 60");
        // The third argument of Assert.Equal rounds both values to two decimal places, so an alpha
        // of 0.996 still counts as 1.
        Assert.Equal(1, Alpha("screenChooseTank"), 2);
        Assert.Equal(0, Alpha("screenMainMenu"), 2);
        Run("click 1700 150", "wait 60");
        Assert.Equal(1, Alpha("screenChooseArea"), 2);
        Run("click 1700 150");
        // The loading image has to be active right after the third click, before the three frames
        // that follow let the GameManager appear.
        Assert.True(Get("loadingimg").active);
        Run("wait 3");
        Assert.True(Exists("GameManager"));
    }

    [Fact]
    public void TitleIntroThenLoopThenClickLoadsMain()
    {
        Start("title");
        Assert.True(Value<bool>("taptoplay", "taptoplay.soundmenu.isPlaying"));
        Assert.False(Value<bool>("taptoplay", "taptoplay.soundgameplay.isPlaying"));
        // Reading frame counts as 50 per second, which the fps test expects, 160 frames is 3.2
        // seconds, long enough for the gameplay loop to take over from the menu sound.
        Run("wait 160");
        Assert.True(Value<bool>("taptoplay", "taptoplay.soundgameplay.isPlaying"));
        Run("click 10 10");
        Assert.True(Exists("GameManager"));
    }

    [Fact]
    public void DriveMovesTurnsAnimatesAndStops()
    {
        Start("main");
        Run("axis Vertical 1 50");
        // Fifty frames of full forward input must bring the tank to z 770, and 50 frames of full
        // turn must give 30 degrees, which is 0.6 degrees per frame.
        Assert.Equal(770, Get("tank").transform.position.z, 1);
        Assert.True(Get("lefttrack").GetComponent<moveTrack>().enabled);
        Assert.True(Get("leftDust").GetComponent<ParticleSystem>().isPlaying);
        // The motor pitch grows with the frames held: 0.8 + 50 / 800 = 0.8625.
        Assert.Equal(0.8f + 50 / 800f, Gm.soundtankmotor.pitch, 3);
        Run("axis Horizontal 1 50");
        Assert.Equal(30, Get("tank").transform.eulerAngles.y, 1);
        // One frame with no input is enough to stop the right track's scrolling and its dust.
        Run("wait 1");
        Assert.False(Get("righttrack").GetComponent<moveTrack>().enabled);
        Assert.False(Get("rightDust").GetComponent<ParticleSystem>().isPlaying);
    }

    [Fact]
    public void AimTurnsTurretAndPitchesCannonInsideLimits()
    {
        Start("main");
        Run("axis cannonleftright 1 50");
        // Fifty frames of full turret input give 20 degrees, which is 0.4 degrees per frame, the
        // same rate the sniper test uses to aim.
        Assert.Equal(20, Get("turret").transform.eulerAngles.y, 1);
        Run("axis cannonupdown 1 200");
        // Two hundred frames are more than the cannon needs to reach its limit, so it rests near
        // -30, and Unity reports that angle as 330 in eulerAngles.x.
        Assert.InRange(Value<float>("GameManager", "gamemanager.currentCannonRotation"), -30.5f, -29.9f);
        Assert.InRange(Get("cannon").transform.eulerAngles.x, 329.5f, 330.1f);
        // Three hundred frames the other way pass zero and stop near the opposite limit, about
        // 3.2.
        Run("axis cannonupdown -1 300");
        Assert.InRange(Value<float>("GameManager", "gamemanager.currentCannonRotation"), 2.9f, 3.5f);
    }

    [Fact]
    public void FireSendsShellAlongCannonWithSoundFlashAndRecoil()
    {
        Start("main");
        Run("axis cannonleftright 1 50", "key Space");
        GameObject shell = Get("shell(Clone)");
        // The shell's direction of travel must match the cannon's forward vector to within 0.01.
        Assert.True(Vector3.Distance(shell.rigidbody.velocity.normalized, Get("cannon").transform.forward) < 0.01f);
        Assert.True(Get("TempAudio").audio.isPlaying);
        Assert.Equal(1, Get("muzzleflash").GetComponent<ParticleEmitter>().particleCount);
        Assert.Equal(1, Get("muzzleSmoke").GetComponent<ParticleEmitter>().particleCount);
        // The recoil pushes the barrel back more than 0.5 along local z, and 20 frames later it
        // has to be back at 0.
        Assert.True(Get("cannonBarrel").transform.localPosition.z < -0.5f);
        Run("wait 20");
        Assert.Equal(0, Get("cannonBarrel").transform.localPosition.z, 3);
    }

    [Fact]
    public void SwitchViewSwapsCamerasAndReticle()
    {
        Start("main");
        Run("key C");
        Assert.True(Gm.cockpitcam.enabled);
        Assert.False(Gm.outsidecam.enabled);
        Assert.True(Gm.hudreticle.renderer.enabled);
        // The wait covers the twenty-frame lock on view switching, without which the second C is
        // ignored.
        Run("wait 20", "key C");
        Assert.True(Gm.outsidecam.enabled);
        Assert.False(Gm.hudreticle.renderer.enabled);
    }

    [Fact]
    public void InGameMenuResumesAndQuits()
    {
        Start("main");
        Run("key Escape");
        Assert.Equal("ingamemenu", Gm.gamestate);
        Assert.True(Get("hudingamemenu").active);
        Assert.False(Get("btnFire").active);
        Run("click 960 600");
        Assert.Equal("playing", Gm.gamestate);
        Assert.True(Get("btnSwitchView").active);
        // The click at 960 450 is the quit button, while 960 600 resumes play.
        Run("key Escape", "click 960 450");
        Assert.True(Engine.quit);
        // Starting the level again resets it, so the second check shows that pressing Escape while
        // the in-game menu is open also quits.
        Start("main");
        Run("key Escape", "key Escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void AndroidJoysticksAndHudTaps()
    {
        // On Android, touches at screen points drive the on-screen joysticks and HUD buttons. The
        // third number is how many frames the touch is held.
        Start("main", RuntimePlatform.Android);
        Run("touch 200 290 50");
        Assert.Equal(769, Get("tank").transform.position.z, 1);
        Run("touch 1590 200 25");
        Assert.Equal(9, Get("turret").transform.eulerAngles.y, 1);
        Run("touch 1750 200");
        Assert.True(Exists("shell(Clone)"));
    }

    [Fact]
    public void PublicCalls()
    {
        Start("main");
        Run("send GameManager setActiveCamera bird");
        Assert.True(Gm.birdcam.enabled);
        Assert.False(Gm.outsidecam.enabled);
        // The bird camera sits exactly 10 units above the tank.
        Assert.Equal(10, Gm.birdcam.transform.position.y - Gm.tank.transform.position.y, 3);
        Run("send GameManager setActiveCamera cockpit");
        Assert.True(Gm.cockpitcam.enabled);
        Assert.False(Gm.birdcam.enabled);
        Run("send GameManager setActiveCamera main");
        Assert.True(Gm.outsidecam.enabled);
        // The fadex fade has fully swapped pic1 for pic2 after 55 frames.
        Run("send GameManager fadex", "wait 55");
        Assert.Equal(0, Alpha("pic1"), 2);
        Assert.Equal(1, Alpha("pic2"), 2);
        Run("send GameManager setGameState ingamemenu");
        Assert.True(Get("hudingamemenu").active);
        Run("send GameManager startgame");
        Assert.Equal("playing", Gm.gamestate);
    }

    [Fact]
    public void BomberComesAndFliesWithEnginePitchByDistance()
    {
        Start("main");
        // At 50 frames per second, the first bomber appears between 13.8 and 15.2 seconds.
        Run("wait 690");
        Assert.False(Exists("bomber(Clone)"));
        Run("wait 70");
        GameObject bomber = Get("bomber(Clone)");
        Assert.Equal(1, Gm.numplanes);
        Vector3 before = bomber.transform.position;
        Run("wait 10");
        Assert.True(Vector3.Distance(before, bomber.transform.position) > 1);
        float distance = Vector3.Distance(bomber.transform.position, Gm.tank.transform.position);
        // The engine pitch falls with distance as max(0, 4 - distance / 100): at 250 units it is
        // 1.5, and from 400 units on it is 0.
        Assert.Equal(System.Math.Max(0, 4 - distance / 100), bomber.GetComponent<bomberMovement>().soundplane.pitch, 3);
    }

    [Fact]
    public void HitBomberTumblesCrashesFallsAndIsCountedOff()
    {
        Start("main");
        Run("wait 760", "axis cannonupdown 1 75", "key Space");
        GameObject bomber = Get("bomber(Clone)"), shell = Get("shell(Clone)");
        // delayloop is raised to 1000 before the test moves the bomber into the shell's path.
        bomber.GetComponent<bomberMovement>().delayloop = 1000;
        // Placing the bomber 15 units ahead along the shell's velocity lets the shell reach it
        // within the next five frames.
        bomber.transform.position = shell.transform.position + shell.rigidbody.velocity.normalized * 15;
        Run("wait 5");
        Assert.True(Value<bool>("bomber(Clone)", "bomberMovement.gothit"));
        Assert.True(bomber.GetComponent<bomberMovement>().soundcrash.isPlaying);
        Assert.Equal(2, Engine.objects.Count(g => g.name == "explosion(Clone)"));
        Vector3 at = bomber.transform.position, angles = bomber.transform.eulerAngles;
        Run("wait 10");
        Assert.True(bomber.transform.position.y < at.y);
        // Once hit, the bomber has to both drop and change its rotation, not just fall.
        Assert.NotEqual(angles, bomber.transform.eulerAngles);
        // After 400 more frames the crashed bomber must be gone and the plane counter back to
        // zero.
        Run("wait 400");
        Assert.False(Exists("bomber(Clone)"));
        Assert.Equal(0, Gm.numplanes);
    }

    [Fact]
    public void ShellHitExplodesMovesSniperAndGoesTwoSecondsLater()
    {
        Start("main");
        GameObject sniper = Get("sniper");
        Vector3 at = sniper.transform.position;
        // The angle from point (600, 760) to the sniper in the x-z plane, in degrees clockwise
        // from +z as Unity measures yaw. For a sniper 100 units to the left and 173.2 ahead the
        // angle is -30, so the turret input is -1 held for 30 / 0.4 = 75 frames.
        double yaw = Math.Atan2(at.x - 600, at.z - 760) * 180 / Math.PI;
        Run($"axis cannonleftright {Math.Sign(yaw)} {(int)Math.Round(Math.Abs(yaw) / 0.4)}", "key Space", "wait 15");
        Assert.True(Vector3.Distance(at, sniper.transform.position) > 10);
        Assert.True(Vector3.Distance(at, Get("explosion(Clone)").transform.position) < 3);
        // After the hit the shell is moved far below the map rather than removed at once.
        Assert.True(Get("shell(Clone)").transform.position.y < -900);
        // The shell is still present 105 frames after firing and gone after 120, bracketing a
        // removal about two seconds after the hit.
        Run("wait 90");
        Assert.True(Exists("shell(Clone)"));
        Run("wait 15");
        Assert.False(Exists("shell(Clone)"));
    }

    [Fact]
    public void SniperStartsAtASpotOtherThanTheFirst()
    {
        Start("main");
        GameObject[] spots = Get("sniper").GetComponent<sniperScript>().sniperSpots;
        // FindIndex returns -1 when no spot matches, so `at > 0` fails both when the sniper sits
        // on the first spot and when it sits on none.
        int at = Array.FindIndex(spots, s => Vector3.Distance(s.transform.position, Get("sniper").transform.position) < 0.01f);
        Assert.True(at > 0);
    }

    [Fact]
    public void ShellBreaksCrate()
    {
        Start("main");
        Run("key Space", "wait 10");
        Assert.False(Exists("crate"));
        Assert.True(Exists("crate_busted(Clone)"));
    }

    [Fact]
    public void FpsShowsMeanFrameRate()
    {
        Start("main");
        Run("wait 30");
        Assert.Equal("50.00", Value<string>("fps", "guiText.text"));
    }

    [Fact]
    public void Looks()
    {
        Start("main");
        // The backdrop is scaled by 1.6 over the 1920 by 1080 aspect ratio: 1.6 / 1.778 = 0.9.
        Assert.Equal(1.6f / (1920f / 1080f), Get("blackBackdrop").transform.localScale.x, 3);
        Assert.True(Get("tank").rigidbody.centerOfMass.y < 0);
        float spin = Get("radar").transform.localRotation.eulerAngles.y;
        var offsets = new System.Collections.Generic.HashSet<Vector2>();
        var frames = new System.Collections.Generic.HashSet<Texture2D>();
        // Over twelve single frames of driving, the track texture offset must take exactly two
        // distinct values, and the flag must show more than one texture.
        for (int i = 0; i < 12; i++)
        {
            Run("axis Vertical 1 1");
            offsets.Add(Get("lefttrack").renderer.material.mainTextureOffset);
            frames.Add(Get("flag").renderer.material.mainTexture);
        }
        Assert.Equal(2, offsets.Count);
        Assert.True(frames.Count > 1);
        // The radar turns 24 degrees in those 12 frames, which is 2 degrees per frame.
        Assert.Equal(spin + 24, Get("radar").transform.localRotation.eulerAngles.y, 1);
        Start("sandbox");
        // The GUI element's width is 18 percent of a 1920 pixel screen, which is 345.6.
        Assert.Equal(0.18f * 1920, Value<Rect>("scalegui", "GUITexture.pixelInset").width, 2);
    }

    [Fact]
    public void TrackedVehicleAcceleratesBrakesReversesSpins()
    {
        Start("sandbox");
        var vehicle = Get("trackedtank").GetComponent<TrackedVehicleController>();
        Run("axis Vertical 1 150");
        // After 150 frames forward the speed has levelled off near 5 and the engine pitch is at 2.
        Assert.InRange(vehicle.currentVel, 4.9f, 5.1f);
        Assert.True(vehicle.transform.position.z > 5);
        Assert.Equal(2, vehicle.audio.pitch, 1);
        Assert.NotEqual(0, vehicle.wheelFrontLeft.localRotation.eulerAngles.x);
        // Twenty frames of reverse input only brake the vehicle, bringing its speed down to
        // between 1 and 2. Two hundred more frames carry it into reverse, where it settles near
        // -3.
        Run("axis Vertical -1 20");
        Assert.InRange(vehicle.currentVel, 1, 2);
        Run("axis Vertical -1 200");
        Assert.InRange(vehicle.currentVel, -3.1f, -2.9f);
        Run("axis Horizontal 1 50");
        // Fifty frames of turn input give about 37 degrees, in the controller's own value and in
        // the transform alike.
        Assert.InRange(vehicle.currentRotation, 36.9f, 37.1f);
        Assert.InRange(vehicle.transform.eulerAngles.y, 36, 38);
    }

    [Fact]
    public void TurretRigYawsPitchesInsideLimitAndFires()
    {
        Start("sandbox");
        // Fifty frames of RightArrow give 20 degrees of yaw, and 100 frames of UpArrow give a
        // pitch between 6 and 6.5.
        Run("key RightArrow 50", "key UpArrow 100", "key Space");
        Assert.Equal(20, Get("turret").transform.eulerAngles.y, 1);
        Assert.InRange(Get("cannon").GetComponent<PitchController>().currentRotation, 6, 6.5f);
        Assert.True(Vector3.Distance(Get("shell(Clone)").rigidbody.velocity.normalized, Get("cannon").transform.forward) < 0.01f);
        Assert.True(Get("cannon").audio.isPlaying);
    }

    [Fact]
    public void CamerasFollowSwapAndFly()
    {
        Start("sandbox");
        Run("axis Vertical 1 100", "key C");
        // The follow camera stays 10 units behind the vehicle along z.
        Assert.Equal(Get("trackedtank").transform.position.z - 10, Get("followcam").transform.position.z, 1);
        Assert.True(Get("cam2").camera.enabled);
        Assert.False(Get("cam1").camera.enabled);
        Assert.Equal(-26, Get("movecam").transform.position.z, 1);
    }

    [Fact]
    public void WalkerMovesAndTurns()
    {
        Start("sandbox");
        Run("axis Vertical 1 50", "axis Horizontal 1 10");
        // Fifty frames forward take the walker to z 3, and 10 frames of turn give 30 degrees,
        // which is 3 degrees per frame.
        Assert.Equal(3, Get("walker").transform.position.z, 1);
        Assert.Equal(30, Get("walker").transform.eulerAngles.y, 1);
    }

    [Fact]
    public void TouchTestButtons()
    {
        Start("sandbox");
        // Clicks at the centres of the left and right screen halves hit the two buttons, and a
        // click near the bottom hits nothing.
        Run("click 480 540");
        Assert.Equal("Hit collider=buttonleft, tag=Untagged", Value<string>("touchtext", "guiText.text"));
        Assert.True(Get("cube").transform.eulerAngles.y > 1);
        Run("click 1440 540");
        Assert.True(Get("cube").transform.position.z > 50);
        Run("click 960 100");
        Assert.Equal("raycast not hit!!!", Value<string>("touchtext", "guiText.text"));
    }

    [Fact]
    public void PathFollowerPassesEveryPoint()
    {
        Start("sandbox");
        Transform[] path = Get("pathfollower").GetComponent<testpath>().path;
        // Each path point starts at float.MaxValue and keeps the closest distance the follower
        // reaches over 200 frames. Every point must come within 1.5 units at some frame.
        var nearest = path.Select(p => float.MaxValue).ToArray();
        for (int frame = 0; frame < 200; frame++)
        {
            Run("wait 1");
            for (int i = 0; i < path.Length; i++)
                nearest[i] = Math.Min(nearest[i], Vector3.Distance(path[i].position, Get("pathfollower").transform.position));
        }
        Assert.All(nearest, d => Assert.True(d < 1.5f));
    }

    [Fact]
    public void GizmosDrawYellowSpheres()
    {
        Start("sandbox");
        // Output captures the text written while the gizmo call runs. The colour is Unity's
        // Color.yellow.
        Assert.Contains("sphere at (0.0, 0.0, 10.0) radius 10 RGBA(1.000, 0.920, 0.016, 1.000)", Output(() => Run("send gizmo OnDrawGizmosSelected")));
        Start("main");
        Assert.Contains("radius 2 RGBA(1.000, 0.920, 0.016", Output(() => Run("send sniperspot0 OnDrawGizmosSelected")));
    }
}
