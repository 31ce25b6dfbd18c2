// The host's part of the scenes: builds each level in code with the objects that its scripts look
// up or are handed, named and wired as the scenes would wire them. Art is blank and audio clips are
// silent clips with a length; prefabs are kept out of the scene until Instantiate copies them in.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each level method builds its whole scene in code, and Engine.Load clears the old scene before it
/// calls one. Objects therefore never carry over from one level to the next, and each builder must
/// create everything its scripts reach.
/// </summary>
public static class Levels
{
    /// <summary>
    /// Program checks the first argument against these names before loading. Each name must also
    /// have an entry in Register, because Engine.Load indexes the levels dictionary with it and an
    /// unknown key throws there.
    /// </summary>
    public static readonly string[] Names = { "title", "menu", "main", "sandbox" };

    /// <summary>
    /// The indexer overwrites existing entries, so calling Register again, as every Start does,
    /// does not fail on keys that are already there.
    /// </summary>
    public static void Register()
    {
        Engine.levels["title"] = Title;
        Engine.levels["menu"] = Menu;
        Engine.levels["main"] = MainLevel;
        Engine.levels["sandbox"] = Sandbox;
    }

    /// <summary>
    /// The parent is set before localPosition, so x, y and z are taken relative to the parent when
    /// one is given and as a position in the world when it is null.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// The box is centred at centerY above the object's origin. For example, a crate 3 units high
    /// with centerY 1.5 spans y 0 to 3, resting on the origin instead of being split around it.
    /// </summary>
    static Collider Box(GameObject go, float x, float y, float z, float centerY = 0)
    {
        var box = go.AddComponent<Collider>();
        box.size = new Vector3(x, y, z);
        box.center = new Vector3(0, centerY, 0);
        return box;
    }

    /// <summary>
    /// The clip is only a name with a length in seconds. The source is not started here; Sandbox is
    /// the only builder that calls Play on one.
    /// </summary>
    static AudioSource Sound(GameObject go, string clip, float length, bool loop = false)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip(clip, length);
        source.loop = loop;
        return source;
    }

    /// <summary>
    /// Each camera made this way gets a GUILayer on the same object. The cockpit camera is made
    /// without this helper and has none.
    /// </summary>
    static Camera Cam(string name, float x = 0, float y = 0, float z = 0)
    {
        var cam = Make(name, null, x, y, z).AddComponent<Camera>();
        cam.gameObject.AddComponent<GUILayer>();
        return cam;
    }

    // A button: a collider 10 units before the camera, where the screen point (x, y) looks.
    static GameObject Button(string name, Camera cam, float x, float y, bool active = true)
    {
        Ray ray = cam.ScreenPointToRay(new Vector3(x, y, 0));
        var button = Make(name);
        // Scaling the direction by 10 / direction.z moves the point exactly 10 units along z,
        // whatever the ray's slant. For example, a direction with z 0.8 is followed for 12.5
        // units, and the button lands on the plane 10 units before the camera.
        button.transform.position = ray.origin + ray.direction * (10 / ray.direction.z);
        // A flat 1 by 1 by 0.2 box at that point lies where a ray from the same camera through the
        // same screen point passes.
        Box(button, 1, 1, 0.2f);
        button.AddComponent<GUITexture>();
        // Passing false keeps a button out of the frame loop until a script activates it; the
        // in-game menu buttons are built this way.
        button.active = active;
        return button;
    }

    static GameObject Gui(string name, float alpha = 1)
    {
        var go = Make(name);
        // The texture is white, and alpha sets how visible it is: 0 makes it fully transparent, 1
        // fully opaque.
        go.AddComponent<GUITexture>().color = new Color(1, 1, 1, alpha);
        return go;
    }

    static void Title()
    {
        var title = Make("taptoplay");
        // Both clips sit as AudioSources on the same object that taptoplay is added to.
        Sound(title, "intro", 3);
        Sound(title, "gameplay", 60, true);
        title.AddComponent<taptoplay>();
    }

    static void Menu()
    {
        var cam = Cam("menucamera");
        // The menu camera carries the MainCamera tag, the menu music and the menu script itself.
        cam.gameObject.tag = "MainCamera";
        Sound(cam.gameObject, "menumusic", 60, true);
        var menu = cam.gameObject.AddComponent<mainmenuScript>();
        // All three screens start at alpha 0, fully transparent.
        menu.screenMainMenu = Gui("screenMainMenu", 0);
        menu.screenChooseTank = Gui("screenChooseTank", 0);
        menu.screenChooseArea = Gui("screenChooseArea", 0);
        // The object is named btnMainMenuPlay although the field is btnMainMenuNext; commands such
        // as show and send find it by the object's name.
        menu.btnMainMenuNext = Button("btnMainMenuPlay", cam, 960, 300);
        // Both Next buttons are placed at the same screen point, (1700, 150), so they share one
        // spot.
        menu.btnChooseTankNext = Button("btnChooseTankNext", cam, 1700, 150);
        menu.btnChooseAreaNext = Button("btnChooseAreaNext", cam, 1700, 150);
        menu.loadingimg = Gui("loadingimg").transform;
    }

    static void MainLevel()
    {
        // The tank stands in the middle of the bombers' band (x 0..1200, z 500..1000).
        var tank = Make("tank", null, 600, 0, 760);
        tank.tag = "tank";
        // The motor source is kept in a variable so it can be handed to the game manager below.
        var motor = Sound(tank, "tankmotor", 2, true);
        tank.AddComponent<Rigidbody>().useGravity = false;   // no ground here to stand on
        Box(tank, 3, 1.5f, 6, 0.5f);
        tank.AddComponent<tankmove>();
        // The chain runs tank, turret, cannon, barrel, muzzle. With no rotation, the muzzle's
        // world position is 600, 0 + 1.5 + 0.5, 760 + 1 + 4, which is (600, 2, 765).
        var turret = Make("turret", tank.transform, 0, 1.5f, 0);
        Make("radar", turret.transform, 0, 1, -1).AddComponent<rot>().roty = 2;
        var cannon = Make("cannon", turret.transform, 0, 0.5f, 1);
        var barrel = Make("cannonBarrel", cannon.transform);
        var muzzle = Make("spCannonProjectile", barrel.transform, 0, 0, 4);

        // The explosion leaves the scene at once. The ParticleSystem added afterwards still
        // belongs to the prefab, so each copy that Instantiate makes has one.
        var explosion = Engine.Prefab(Make("explosion"));
        explosion.AddComponent<ParticleSystem>();
        var shell = Make("shell");
        shell.tag = "tankprojectile";
        shell.AddComponent<Rigidbody>();
        Box(shell, 0.3f, 0.3f, 0.3f);
        shell.AddComponent<tankProjectileScript>().explosion = explosion.transform;
        // The shell is fully fitted while it is still in the scene and only then taken out as a
        // prefab.
        Engine.Prefab(shell);

        // The camera starts 10 units behind the tank on z and 5 units above it.
        var outside = Cam("outsidecam", 600, 5, 750);
        outside.gameObject.tag = "MainCamera";
        outside.gameObject.AddComponent<SmoothFollow>().target = tank.transform;
        // Placing this camera at x -10000 puts its HUD buttons, 10 units ahead of it, far from the
        // tank and the bombers' band.
        var hud = Cam("HUDcamera", -10000, 0, 0);

        var gm = Make("GameManager").AddComponent<gamemanager>();
        gm.tank = tank;
        gm.turret = turret;
        gm.cannon = cannon;
        gm.cannonBarrel = barrel;
        gm.spCannonProjectile = muzzle.transform;
        gm.projectilePrefab = shell.transform;
        gm.soundcannonshoot = new AudioClip("cannonshoot", 1);
        gm.soundprojectileexplode = new AudioClip("projectileexplode", 2);
        gm.muzzleflash = Make("muzzleflash", muzzle.transform).AddComponent<ParticleEmitter>();
        gm.muzzleSmoke = Make("muzzleSmoke", muzzle.transform).AddComponent<ParticleEmitter>();
        // The tracks sit at x ±1.5, the two sides of the tank's 3-unit-wide box.
        gm.lefttrack = Make("lefttrack", tank.transform, -1.5f);
        gm.righttrack = Make("righttrack", tank.transform, 1.5f);
        foreach (var track in new[] { gm.lefttrack, gm.righttrack })
        {
            track.AddComponent<Renderer>();
            track.AddComponent<moveTrack>();
        }
        // The dust emitters sit 3 units back, at the rear end of the 6-unit-long box.
        gm.leftDust = Make("leftDust", tank.transform, -1.5f, 0, -3).AddComponent<ParticleSystem>();
        gm.rightDust = Make("rightDust", tank.transform, 1.5f, 0, -3).AddComponent<ParticleSystem>();
        gm.soundtankmotor = motor;
        gm.outsidecam = outside;
        // This camera is a child of the cannon, so it turns with the cannon, and it has no
        // GUILayer.
        gm.cockpitcam = Make("cockpitcam", cannon.transform, 0, 0.5f).AddComponent<Camera>();
        gm.birdcam = Cam("birdcam");
        gm.birdcam.enabled = false;
        gm.HUDcamera = hud;
        // On the 1920 by 1080 screen, both HUD buttons sit near the right edge, with the fire
        // button below the switch-view button.
        gm.hudbtnfire = Button("btnFire", hud, 1750, 200);
        gm.hudbtnswitchview = Button("btnSwitchView", hud, 1750, 450);
        gm.hudingamemenu = Gui("hudingamemenu");
        gm.hudingamemenu.active = false;
        // Both menu buttons start inactive, like the menu texture above them.
        gm.hudingamemenuBtnResume = Button("hudBtnResume", hud, 960, 600, false);
        gm.hudingamemenuBtnExit = Button("hudBtnExit", hud, 960, 450, false);
        gm.hudreticle = Make("hudreticle");
        gm.hudreticle.AddComponent<Renderer>();
        gm.blackBackdrop = Gui("blackBackdrop");
        gm.blackBackdrop.AddComponent<adjustGUIscale>();
        gm.pic1 = Gui("pic1");
        gm.pic2 = Gui("pic2", 0);
        // The left stick covers x 100 to 300 and the right stick covers x 1400 to 1600, both over
        // y 100 to 300. A touch at (250, 150) gives the left stick a position of (0.5, -0.5).
        gm.tankJoystick = Stick("tankJoystick", 100);
        gm.cannonJoystick = Stick("cannonJoystick", 1400);

        Make("AdBuddizPlugin").AddComponent<adbuddizScript>();

        var bomber = Make("bomber");
        bomber.AddComponent<bomberMovement>().explosion = explosion;
        bomber.AddComponent<Rigidbody>().useGravity = false;
        Sound(bomber, "crash", 2);
        Sound(bomber, "engine", 5, true);
        Box(bomber, 20, 4, 12);
        // The bomber is taken out of the scene and handed over as the plane manager's prefab. It
        // shares the explosion prefab with the shells.
        Make("PlaneManager").AddComponent<planemanager>().bomber = Engine.Prefab(bomber);

        // Sniper spots 60 units from the tank, at -25, 20 and 45 degrees from its heading.
        var spots = new[] { -25, 20, 45 }.Select((deg, i) =>
        {
            // Sine is used for x and cosine for z, so 0 degrees points along +z. For -25 degrees,
            // sin is -0.423 and cos is 0.906, which gives the spot (574.6, 0, 814.4).
            double a = deg * Math.PI / 180;
            var spot = Make("sniperspot" + i, null, 600 + 60 * (float)Math.Sin(a), 0, 760 + 60 * (float)Math.Cos(a));
            spot.AddComponent<sniperSpotScript>();
            return spot;
        }).ToArray();
        // The sniper is given no position and so starts at the origin. Its box spans y 0 to 3.
        var sniper = Make("sniper");
        Box(sniper, 2, 3, 2, 1.5f);
        // This adds three one-second clips, named sniper0 to sniper2.
        for (int i = 0; i < 3; i++) Sound(sniper, "sniper" + i, 1);
        var sniperScript = sniper.AddComponent<sniperScript>();
        sniperScript.sniperSpots = spots;
        sniperScript.machineGunFlash = Make("machineGunFlash", sniper.transform, 0, 2).AddComponent<ParticleSystem>();

        // Crates: one 30 units before the tank, one off to its left.
        var busted = Engine.Prefab(Make("crate_busted"));
        // The first crate is 30 units ahead of the tank on z. The second is 40 units to its left
        // and 40 units ahead.
        foreach (var (name, x, z) in new[] { ("crate", 600f, 790f), ("crate2", 560f, 800f) })
        {
            var crate = Make(name, null, x, 0, z);
            Box(crate, 3, 3, 3, 1.5f);
            crate.AddComponent<cratecollide>().bustedPrefab = busted;
        }

        Make("humantrigger").AddComponent<humantrigger>();
        var fpsText = Make("fps");
        fpsText.AddComponent<GUIText>();
        fpsText.AddComponent<fps>();
        var flag = Make("flag", null, 620, 5, 800);
        flag.AddComponent<Renderer>();
        // The animator gets three blank 64 by 64 textures, named flag0 to flag2.
        flag.AddComponent<textureAnimator>().frames = Enumerable.Range(0, 3).Select(i => new Texture2D(64, 64) { name = "flag" + i }).ToArray();
    }

    // A joystick's area: 200 pixels square, from x along the bottom of the screen.
    static Joystick Stick(string name, float x)
    {
        var stick = Gui(name);
        // Joystick reads this pixelInset as its touch area each frame, so the area must be set on
        // the GUITexture here.
        stick.GetComponent<GUITexture>().pixelInset = new Rect(x, 100, 200, 200);
        return stick.AddComponent<Joystick>();
    }

    static void Sandbox()
    {
        var tank = Make("trackedtank");
        // This is the only sound started at build time.
        Sound(tank, "engine", 5, true).Play();
        var vehicle = tank.AddComponent<TrackedVehicleController>();
        vehicle.wheelFrontLeft = Make("wheelFrontLeft", tank.transform, -1, 0, 1).transform;
        vehicle.wheelFrontRight = Make("wheelFrontRight", tank.transform, 1, 0, 1).transform;
        vehicle.wheelBackLeft = Make("wheelBackLeft", tank.transform, -1, 0, -1).transform;
        vehicle.wheelBackRight = Make("wheelBackRight", tank.transform, 1, 0, -1).transform;

        // The turret is not a child of the tank. It stands by itself at x 20.
        var turret = Make("turret", null, 20);
        turret.AddComponent<YawController>();
        var cannon = Make("cannon", turret.transform, 0, 1);
        cannon.AddComponent<PitchController>();
        Sound(cannon, "shoot", 1);
        var shell = Make("shell");
        shell.AddComponent<Rigidbody>();
        cannon.AddComponent<ProjectileShooter>().projectilPrefab = Engine.Prefab(shell).transform;

        var cams = Make("switchcams").AddComponent<switchcams>();
        cams.cam1 = Cam("cam1");
        cams.cam2 = Cam("cam2");
        // The follow camera starts 20 units behind the origin and 5 units above it.
        Cam("followcam", 0, 5, -20).gameObject.AddComponent<SmoothFollow>().target = tank.transform;
        Make("movecam", null, 0, 5, -30).AddComponent<movecam>();
        var walker = Make("walker", null, -20);
        walker.AddComponent<CharacterController>();
        walker.AddComponent<ccmove>();

        var touch = Make("touchtest").AddComponent<touch1>();
        touch.inputCamera = Cam("touchcam", 0, -5000, 0);
        touch.ttext = Make("touchtext").AddComponent<GUIText>();
        touch.ccube = Make("cube", null, 0, 0, 50);
        // At 480 and 1440 across a 1920-pixel width, the two buttons sit at the middles of the
        // left and right halves of the screen, at mid-height.
        Button("buttonleft", touch.inputCamera, 480, 540);
        Button("buttonright", touch.inputCamera, 1440, 540);

        var follower = Make("pathfollower").AddComponent<testpath>();
        // The path makes a 100 by 100 square on the ground: (0,0,0), (100,0,0), (100,0,100),
        // (0,0,100).
        follower.path = new[] { Make("path0"), Make("path1", null, 100), Make("path2", null, 100, 0, 100), Make("path3", null, 0, 0, 100) }
            .Select(p => p.transform).ToArray();

        var scaled = Gui("scalegui");
        // The script is handed the same object's own GUITexture.
        scaled.AddComponent<adjustScaleGui>().t = scaled.GetComponent<GUITexture>();
        Make("gizmo", null, 0, 0, 10).AddComponent<drawgiz>();
    }
}
