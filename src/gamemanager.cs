/*
 * Runs the tank game's main loop. Start wires up the scene objects, track scripts, motor sound,
 * cameras and platform, then fades in the backdrop. Each frame, Update branches on acceptInput and
 * gamestate. It reads joystick or keyboard axes depending on platform, moves the tank, turret and
 * cannon transforms, and toggles track dust and track scripts. It also turns taps or clicks into
 * button names through a raycast from the HUD camera. tapbutton sends those names to firing, view
 * switching, resume or exit, and setGameState swaps HUD elements between play and the in-game
 * menu. Timers are kept as absolute Time.time deadlines and pace firing, the banner ad and
 * interstitials.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class gamemanager : MonoBehaviour
{
    public string qmessage = string.Empty;
    private string state = "init";
    public object enemies;
    private bool stationairyAiming = true;
    private GameObject player;
    private int highscore;
    private Touch touch;
    public GameObject lefttrack;
    public GameObject righttrack;
    private moveTrack lefttrackScript;
    private moveTrack righttrackScript;
    public GameObject blackBackdrop;
    public string playerstate = "running";
    public GameObject hudingamemenu;
    public GameObject hudingamemenuBtnResume;
    public GameObject hudingamemenuBtnExit;
    public GameObject hudbtnfire;
    public GameObject hudbtnswitchview;
    /// <summary>
    /// Set once in Start to "windows", "android" or "editor", or left empty; only "android" selects
    /// joystick and touch input in Update, every other value uses keyboard and mouse.
    /// </summary>
    private string platform = string.Empty;
    /// <summary>
    /// Drives Update's branching: "playing" runs gameplay, "ingamemenu" handles only menu taps and
    /// Escape, and any other value makes Update do nothing.
    /// </summary>
    public string gamestate = string.Empty;
    public float tankSpeed = 10.0f;
    public GameObject pic1;
    public GameObject pic2;
    /// <summary>
    /// Records which of pic1 and pic2 fadex last faded in, so each call crossfades the other way.
    /// </summary>
    private bool ispic1 = true;
    public GameObject hudanimatereticle;
    public GameObject hudreticle;
    public GameObject hudreticleCenter;
    public GUIText GUIDebug;
    private Transform projectile;
    public ParticleEmitter muzzleflash;
    public ParticleEmitter muzzleSmoke;

    /// <summary>
    /// Counted in frames, not seconds: rises by 1 per frame with throttle and falls by 2 without,
    /// kept between 0 and maxvel, and used only for the motor pitch.
    /// </summary>
    private float curvel;
    private float maxvel = 500.0f;
    private float cpitch = 1.0f;
    public bool acceptInput = true;
    public Camera HUDcamera;
    public Camera birdcam;
    private Ray touchRay;
    private RaycastHit touchHit;
    private Vector2 touchPosition;
    private bool tap;
    private string tapButtonName = string.Empty;

    public GameObject tank;
    public GameObject turret;
    public GameObject cannon;
    public GameObject cannonBarrel;
    public GameObject bomber;
    private GUILayer hit;
    /// <summary>
    /// Toggled only by switchcams; while true, track dust and track scripts are held off and
    /// cannonUpDownSpeed runs at 1.6 times its base.
    /// </summary>
    private bool inCockpit;
    public Camera outsidecam;
    public Camera cockpitcam;
    public ParticleSystem leftDust;
    public ParticleSystem rightDust;
    public Joystick tankJoystick;
    public Joystick cannonJoystick;
    public GUITexture guiFire;
    public GUITexture guiCockpit;
    public AudioClip soundcannonshoot;
    public AudioClip soundprojectileexplode;
    public int powerOfShoot = 10000;
    public GameObject cannonexplosion;
    public Transform projectilePrefab;  //projectile
    public Transform spCannonProjectile;
    public Transform spCannonExplosion;
    public Joystick movetankJoystick;
    public Joystick movecannonJoystick;
    private float tankleftright;
    private float tankforwardreverse;
    private float cannonleftright;
    private float cannonupdown;
    public float acceleration = 3;
    public float deceleration = -3;
    public float currentVel;
    public float maxVelForward = 7;
    public float maxVelReverse = -3;
    public float tankRotateSpeed = 40;
    private float currentRotation;
    public float cannonUpDownSpeed = 20;
    public float cannoncurrentRotation;
    /// <summary>
    /// Pitch limits for currentCannonRotation in degrees: raising the cannon moves the value toward
    /// -30 and lowering moves it toward 3.
    /// </summary>
    private float cannonupRotLimit = -30;
    private float cannondownRotLimit = 3;
    public float turretRotateSpeed = 20;
    /// <summary>
    /// Accumulated cannon pitch tracked by Update alongside the transform rotation; the limits are
    /// checked against this value, not against the transform.
    /// </summary>
    private float currentCannonRotation;
    public AudioSource soundtankmotor;
    /// <summary>
    /// While fireDelayRemain is positive the cannon is cooling down; fireCannon fires only when it
    /// is zero or below, so shots are at least 0.5 s apart.
    /// </summary>
    private float fireDelayDuration = 0.50f;
    private float fireDelayStart;
    private float fireDelayRemain;
    /// <summary>
    /// Frame-count debounce for the switch-view button: after a switch, 20 playing frames must pass
    /// before tapbutton accepts another.
    /// </summary>
    private int camswitchDelayMax = 20;
    private int camswitchDelay;

    public int numplanes;
       
    //see more for adbuddiz
    //http://developers.adbuddiz.com/
    private GameObject admob;
    private GameObject adbuddizPlugin;
    private adbuddizScript adbuddizScript;
    /// <summary>
    /// Ad timers hold absolute Time.time deadlines: the banner is requested once, 1 s after Start,
    /// and an interstitial every 180 s while playing.
    /// </summary>
    private float addelayStart;
    private float addelayDuration = 1.0f;
    private float addelayRemain;
    private float adInterStart = 0.0f;
    private float adInterDuration = 180.0f;
    private float adInterRemain;

    public bool dbugOn;


    /// <summary>
    /// showingads latches true after the banner request so it is made once; Start clears
    /// shouldshowads on screens under 500 pixels high, which skips the banner entirely.
    /// </summary>
    bool showingads = false;
    bool shouldshowads = true;

    public virtual void  Start()
    {
        dbug("Screen.height=" + Screen.height + " dpi=" + Screen.dpi + ", w/dpi=" + Screen.height / Screen.dpi);
        //no ads if height less than 500
        if (Screen.height < 500) shouldshowads = false;
        adbuddizPlugin = GameObject.Find("AdBuddizPlugin");
        // If no object with that name is in the scene, Find returns null and this call throws, so
        // Start stops before the rest of its setup runs.
        adbuddizScript = (adbuddizScript) adbuddizPlugin.GetComponent("adbuddizScript");
        this.dbug("adbuddiz=" + adbuddizScript);
        // Both deadlines are absolute times; Update subtracts Time.time each frame to get the
        // seconds remaining.
        addelayStart = Time.time + this.addelayDuration;
        adInterStart = Time.time + adInterDuration;
        // The backdrop is activated here and faded to alpha 0 over 1 s by the iTween call at the
        // end of Start.
        this.blackBackdrop.active = true;
        // The reticle shows only in the cockpit view; switchcams toggles it.
        this.hudreticle.renderer.enabled = false;
       
        lefttrackScript = (moveTrack) lefttrack.GetComponent(typeof(moveTrack));
        righttrackScript = (moveTrack) righttrack.GetComponent(typeof(moveTrack));

        //init delayfire remain
        fireDelayRemain = 0;

        //get main camera
        outsidecam.enabled = true;
        cockpitcam.enabled = false;
        hit = (GUILayer) Camera.main.GetComponent(typeof(GUILayer));

        Component[] tanksoundcomp = tank.GetComponents(typeof(AudioSource));
        // Takes the first AudioSource found on the tank as the motor sound; Update sets its pitch
        // from curvel every playing frame.
        soundtankmotor = (AudioSource) tanksoundcomp[0];
        this.soundtankmotor.Play();

        //reduce bankability
        Vector3 centerOfMass = tank.rigidbody.centerOfMass;
        // The center of mass is in the rigidbody's local space, so y = -2 puts it below the tank's
        // origin and makes it harder to tip.
        centerOfMass.y = -2;
        tank.rigidbody.centerOfMass = centerOfMass;
				
        //get current platform (not platform version)
        // Any platform not listed leaves platform empty and uses the keyboard and mouse path.
        switch (Application.platform)
        {
        case RuntimePlatform.WindowsPlayer:
            this.platform = "windows";
            break;
        case RuntimePlatform.Android:
            this.platform = "android";
            break;
        case RuntimePlatform.WindowsEditor:
            this.platform = "editor";
            break;
        }

        player = GameObject.FindGameObjectWithTag("Player");
        // Start enters "playing" directly rather than through setGameState, so the HUD buttons
        // keep whatever active state the scene gave them.
        this.gamestate = "playing";
        iTween.FadeTo(this.blackBackdrop, iTween.Hash("alpha", 0, "time", 1, "delay", 0));
    }

    //move the tank forward if "forward" and backward
    public virtual float  Accelerate(string Direccion)
    {
        // Adds acceleration or deceleration scaled by frame time; any other string leaves
        // currentVel as it is, and no limit from maxVelForward or maxVelReverse is applied here.
        if (Direccion == "forward")
            this.currentVel += this.acceleration * Time.deltaTime;
        if (Direccion == "backward")
            this.currentVel += this.deceleration * Time.deltaTime;
        return this.currentVel;

    }

    //decrease speed
    public virtual float  Stop()
    {
        // Brakes toward zero at three times the normal rate; e.g. currentVel 1 with deceleration
        // -3 at deltaTime 0.02 becomes 1 - 0.18 = 0.82. One step can pass zero, after which the
        // next call pushes back the other way.
        if (this.currentVel > 0)
            this.currentVel += this.deceleration * 3 * Time.deltaTime;
        else
            this.currentVel += this.acceleration * 3 * Time.deltaTime;
        return this.currentVel;
    }

    //spin the tank left or right
    public virtual float  Spin(string Direccion)
    {
        // Turn rate grows with speed: with tankRotateSpeed 40 and currentVel 5, "right" gives 45
        // and "left" gives -45; any other string returns the previous value.
        if (Direccion == "left")
            this.currentRotation = -this.tankRotateSpeed - this.currentVel;
        if (Direccion == "right")
            this.currentRotation = this.tankRotateSpeed + this.currentVel;
        return this.currentRotation;
    }


    public virtual void  playsound(string soundname, Vector3 pos, float newpitch, float newvolume)
    {
        //we make a temporary object here to play the audio
        //we do this so if this script gets destroyed
        //we dont mind	
        //if we destroyed this gameobject
        //the audio wouldnt make it where its suppose to be
        //we would not hear the sound
        GameObject go = new GameObject("TempAudio");
        go.transform.position = pos;

        AudioSource audiosource = (AudioSource) go.AddComponent(typeof(AudioSource));
        switch (soundname)
        {
        case "cannonshoot":
            audiosource.clip = soundcannonshoot;
            break;
        case "projectileexplode":
            audiosource.clip = soundprojectileexplode;
            break;
        }
        audiosource.Stop();
        audiosource.pitch = newpitch;
        audiosource.volume = newvolume;
        audiosource.Play();
        // The temporary object is destroyed once the clip's length has passed, so each call cleans
        // up its own audio object.
        UnityEngine.Object.Destroy(go, audiosource.clip.length);

    }

	
    //spit out a bullet
    public virtual void  fireCannon()
    {
        //playsound
        if (this.fireDelayRemain <= 0)
        {
            // Argument order is pitch then volume: pitch is fixed at 1 and the volume varies
            // randomly between 0.9 and 1.1 per shot.
            playsound("cannonshoot", cannon.transform.position, 1, UnityEngine.Random.Range(0.9f, 1.1f));
                
		
            //smoke
            muzzleflash.Emit();
            muzzleSmoke.Emit();
		
            //calculate fireDelayRemain
            fireDelayStart = Time.time + fireDelayDuration;
            // Storing the positive deadline starts the cooldown; Update then recomputes the
            // remainder as deadline minus Time.time each frame until it is zero or below.
            fireDelayRemain = fireDelayStart;
		
            //make projectile
            projectile = (Transform) UnityEngine.Object.Instantiate(projectilePrefab, spCannonProjectile.position, cannon.transform.rotation);
            // A single force along the cannon's forward axis launches the projectile; powerOfShoot
            // scales its speed.
            projectile.rigidbody.AddForce(cannon.transform.forward * this.powerOfShoot);
		

            // MoveFrom starts the barrel 1 unit back on its local z and tweens it to its current
            // place over 0.3 s, giving a recoil kick.
            iTween.MoveFrom(this.cannonBarrel, iTween.Hash("z", -1, "time", 0.3f, "islocal", true));
        }
		
    }

    //new outputlines
    public virtual void  dbug(object msg)
    {
        if (this.dbugOn)
            print(msg);
    }

    public virtual void  switchcams()
    {
        // The 1.6 multiply and divide pair returns cannonUpDownSpeed to its base, e.g. 20 becomes
        // 32 in the cockpit and 20 again outside.
        if (!this.inCockpit)
        {
            this.inCockpit = true;
            this.outsidecam.enabled = false;
            this.cockpitcam.enabled = true;
            this.cannonUpDownSpeed *= 1.6f;
            this.hudreticle.renderer.enabled = true;
        }
        else
        {
            this.inCockpit = false;
            this.outsidecam.enabled = true;
            this.cockpitcam.enabled = false;
            this.cannonUpDownSpeed /= 1.6f;
            this.hudreticle.renderer.enabled = false;

        }
    }
  
    public virtual void  Update()
    {
        // With acceptInput false nothing runs, including the Escape and menu handling.
        if (!this.acceptInput)
            return;
        if (this.gamestate == "playing")
        {
            // Escape opens the in-game menu and requests an interstitial; on that frame the
            // gameplay block below is skipped.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                this.dbug("update, pressed esc, gamestate=" + gamestate);
                this.setGameState("ingamemenu");
                AdMediator.showInterstitial(); 
                this.dbug("back from setGameState, gamestate=" + gamestate);
            }
            else
            {
                if (shouldshowads && showingads == false)
                {
                    // With the deadline 1 s after Start, showads is called on the first playing
                    // frame at or after that time; showingads then stops further checks.
                    addelayRemain = addelayStart - Time.time;
                    if (addelayRemain <= 0)
                    {

                        showingads = true;
                        showads();
                    }
                    else
                    {
                        this.dbug("time remain=" + addelayRemain);
                    }
                }

                //interstitial
                adInterRemain = adInterStart - Time.time;
                // On expiry the next deadline is set 180 s from now; because it is absolute, time
                // spent in the menu still counts toward it.
                if (adInterRemain <= 0)
                {
                    adInterStart = Time.time + adInterDuration;
                    showinterad();

                }

                //PLAYING LOGIC

                //if fireDelayRemain>0, reduce it by deltaTime
                if (this.fireDelayRemain > 0)
                    this.fireDelayRemain = this.fireDelayStart - Time.time;

                //reduce camswitchDelay
                if (this.camswitchDelay > 0)
                    this.camswitchDelay--;
			
			
                //floats
                tankforwardreverse = tankleftright = cannonupdown = cannonleftright = 0;
			
                //INPUT
                if (this.platform == "android")
                {
                    // Each joystick axis keeps its sign, so pushing down or left gives negative
                    // values just as the keyboard axes do.
                    tankforwardreverse = this.joyStickInputVert(tankJoystick);
                    tankleftright = this.joyStickInputHorz(tankJoystick);
                    cannonupdown = this.joyStickInputVert(cannonJoystick);
                    cannonleftright = this.joyStickInputHorz(cannonJoystick);
                }
                else
                {
                    tankforwardreverse = Input.GetAxis("Vertical");
                    tankleftright = Input.GetAxis("Horizontal");
                    // These axis names must be defined in the input settings, since Input.GetAxis
                    // throws for an undefined axis.
                    cannonupdown = Input.GetAxis("cannonupdown");
                    cannonleftright = Input.GetAxis("cannonleftright");
                }

                //stop/play sound/track particles based on left/right and fore aft movement
                if (!this.inCockpit)
                {
                    // A dead zone of 0.1 on either drive axis decides whether dust and track
                    // animation run.
                    if (Mathf.Abs(this.tankleftright) > 0.1f || Mathf.Abs(this.tankforwardreverse) > 0.1f)
                    {
                        this.trackDustPlay();
                        this.startTracks();
                    }
                    else
                    {
                        this.trackDustStop();
                        this.stopTracks();
                    }
                }
                else
                {
                    this.trackDustStop();
                    this.stopTracks();
                }


                // set tank basics: rotate vert and horiz "spin"
                if (this.inCockpit)
                {
                    // The transform is moved directly: full input yaws 30 degrees per second and
                    // drives tankSpeed units per second, and currentVel plays no part.
                    tank.transform.Rotate(0, tankleftright * 30 * Time.deltaTime, 0);
                    tank.transform.Translate(0, 0, tankforwardreverse * tankSpeed * Time.deltaTime);
                    turret.transform.Rotate(0, cannonleftright * this.turretRotateSpeed * Time.deltaTime, 0);
                }
                else
                {
						
                    tank.transform.Rotate(0, tankleftright * 30 * Time.deltaTime, 0);
                    tank.transform.Translate(0, 0, tankforwardreverse * tankSpeed * Time.deltaTime);
                    turret.transform.Rotate(0, cannonleftright * turretRotateSpeed * Time.deltaTime, 0);
                }

			
                //move cannon up or down
                if (Mathf.Abs(cannonupdown) > 0.01f)
                {
                    // Negative input lowers the cannon with positive x rotation. The limit is
                    // checked before each step, so the last step can overshoot 3 by up to one
                    // frame's amount.
                    if (cannonupdown < 0 && this.currentCannonRotation < this.cannondownRotLimit)
                    {
                        this.cannon.transform.Rotate(new Vector3(this.cannonUpDownSpeed * Time.deltaTime, 0, 0));
						
                        this.currentCannonRotation += this.cannonUpDownSpeed * Time.deltaTime;
                    }
                    // Positive input raises it until the tracked value is no longer above -30;
                    // e.g. at speed 20 and deltaTime 0.05 each frame moves 1 degree.
                    if (cannonupdown > 0 && currentCannonRotation > this.cannonupRotLimit)
                    {
                        this.cannon.transform.Rotate(new Vector3(-this.cannonUpDownSpeed * Time.deltaTime, 0, 0));
                        this.currentCannonRotation -= this.cannonUpDownSpeed * Time.deltaTime;
                    }
                }
			
                // Only touches in the Began phase count, so a held finger acts once, while the
                // held space key below calls fire every frame and relies on the cooldown.
                if (this.platform == "android")
                {
                    if (Input.touchCount > 0)
                    {
                        Touch[] tempTouches = Input.touches;
                        for (int i = 0; i < tempTouches.Length; i++)
                        {
                            if (tempTouches[i].phase == TouchPhase.Began)
                            {
                                this.tapButtonName = this.checktap(tempTouches[i].position);
                                if (this.tapButtonName != string.Empty)
                                    this.tapbutton(this.tapButtonName);
                            }
                        }
                    }
                }
                else
                {
                    if (Input.GetKey("space"))
                        tapbutton("btnFire");
                    // The switch view acts on key release and is further limited by camswitchDelay
                    // in tapbutton.
                    if (Input.GetKeyUp("c"))
                        tapbutton("btnSwitchView");
                    // Mouse clicks go through the same HUD raycast as touches.
                    if (Input.GetMouseButtonUp(0))
                    {
                        dbug("mouse up");
                        tapButtonName =  this.checktap(Input.mousePosition);
                        dbug("tapname=" + tapButtonName);
                        if (tapButtonName != string.Empty)
                            tapbutton(tapButtonName);
                    }
                }

                //reset curvel
                if (this.tankforwardreverse == 0)
                {
                    // e.g. after 100 throttle frames curvel is 100; releasing throttle brings it
                    // back to 0 in 50 frames.
                    this.curvel -= 2.0f;
                    if (this.curvel < 0)
                        this.curvel = 0;
                }
                else
                {
                    
                        this.curvel++;
                        if (this.curvel > this.maxvel)
                            this.curvel = this.maxvel;
                }
                
			
                // Pitch runs from 0.8 at rest to 0.8 + 500/800 = 1.425 at maxvel.
                this.soundtankmotor.pitch = 0.8f + this.curvel / 800;
            }
        }
        else if (this.gamestate == "ingamemenu")
        {	
            // In the menu, Escape requests the exit interstitial rather than resuming; resuming
            // happens only through the resume button.
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                dbug("QUIT APPLICATION!!!");
                AdMediator.showInterstitialExit(); 
            }
			
			
			
            if (this.platform == "android")
            {

                if (Input.touchCount > 0)
                {
                    Touch[] tempTouches = Input.touches;
                    for (int i = 0; i < tempTouches.Length; i++)
                    {
                        if (tempTouches[i].phase == TouchPhase.Began)
                        {
                            this.tapButtonName = this.checktap(tempTouches[i].position);
                            if (this.tapButtonName != string.Empty)
                                this.tapbutton(this.tapButtonName);
                        }
                    }
                }
            }
            else
            {

                if (Input.GetMouseButtonUp(0))
                {
                    this.tapButtonName = this.checktap(Input.mousePosition);
                    dbug("tapname=" + tapButtonName);
                    if (this.tapButtonName != string.Empty)
                        this.tapbutton(this.tapButtonName);
                }
            }
        }
    }

    /// <summary>
    /// Unity passes false when the app returns from a pause; only then is an interstitial
    /// requested.
    /// </summary>
    public virtual void  OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
            AdMediator.showInterstitial();
    }
    
    //end of update()

    //start of utility functions

    //stuff for new android jostick, adjusted for 0-1 version of joystick script
    public virtual float  joyStickInput(Joystick joystick)
    {
        // Returns the stronger axis with its sign: for (0.3, -0.7) the y magnitude is larger, so
        // it returns -0.7; ties go to y.
        Vector2 temppos = new Vector2(Mathf.Abs(joystick.position.x), Mathf.Abs(joystick.position.y));
        int whichx = joystick.position.x <= 0?  - 1 : 1;
        int whichy = joystick.position.y <= 0?  - 1 : 1;
        if (temppos.x <= temppos.y)
            return temppos.y * whichy;
        else
            return temppos.x * whichx;
				
    }
	
    /// <summary>
    /// Magnitude times sign gives back position.x, and a zero coordinate yields zero.
    /// </summary>
    public virtual float  joyStickInputHorz(Joystick joystick)
    {
        Vector2 temppos = new Vector2(Mathf.Abs(joystick.position.x), Mathf.Abs(joystick.position.y));
        int whichx = joystick.position.x <= 0?  - 1 : 1;
        return temppos.x * whichx;
    }
	
    public virtual float  joyStickInputVert(Joystick joystick)
    {
        Vector2 temppos = new Vector2(Mathf.Abs(joystick.position.x), Mathf.Abs(joystick.position.y));
        int whichy = joystick.position.y <= 0?  - 1 : 1;
        return temppos.y * whichy;
    }

    public virtual void  trackDustPlay()
    {
        // Checking isPlaying lets Update call this every frame without re-issuing Play or Stop.
        if (!this.leftDust.isPlaying)
            this.leftDust.Play();
        if (!this.rightDust.isPlaying)
            this.rightDust.Play();
    }

    public virtual void  trackDustStop()
    {
        if (this.leftDust.isPlaying)
            this.leftDust.Stop();
        if (this.rightDust.isPlaying)
            this.rightDust.Stop();
    }

    /// <summary>
    /// Names come from checktap's collider names or from fixed key mappings; unknown names do
    /// nothing.
    /// </summary>
    public virtual void  tapbutton(System.Object thebutton)
    {
        if (RuntimeServices.EqualityOperator(thebutton, "btnFire"))
        {
            this.fireCannon();
        }
        else if (RuntimeServices.EqualityOperator(thebutton, "btnSwitchView"))
        {
            // camswitchDelay is only decremented during playing frames, so a second switch within
            // 20 of them is ignored.
            if (this.camswitchDelay <= 0)
            {
                this.camswitchDelay = this.camswitchDelayMax;
                this.switchcams();
            }
        }
        else if (RuntimeServices.EqualityOperator(thebutton, "hudBtnResume"))
        {
            this.setGameState("playing");
        }
        else if (RuntimeServices.EqualityOperator(thebutton, "hudBtnExit"))
        {
            //get the hell out
	
            dbug("APPLICATION QUIT!");
            AdMediator.showInterstitialExit();
        }
    }

    /// <summary>
    /// Casts from the HUD camera through the screen point and returns the nearest hit collider's
    /// object name, or an empty string if nothing is hit, so HUD buttons are matched by their
    /// object names.
    /// </summary>
    public virtual string checktap(Vector2 touchPosition)
    {
        this.touchRay = HUDcamera.ScreenPointToRay(touchPosition);
        if (!Physics.Raycast(this.touchRay, out this.touchHit))
            return string.Empty;
        return touchHit.collider.name;
    }

    public virtual void  fadex()
    {
        if (ispic1)
        {
            ispic1 = false;
            iTween.FadeTo(this.pic1, iTween.Hash("alpha", 0, "time", 1, "delay", 0));
            iTween.FadeTo(this.pic2, iTween.Hash("alpha", 1, "time", 1, "delay", 0));
        }
        else
        {
            ispic1 = true;
            iTween.FadeTo(this.pic1, iTween.Hash("alpha", 1, "time", 1, "delay", 0));
            iTween.FadeTo(this.pic2, iTween.Hash("alpha", 0, "time", 1, "delay", 0));
        }
    }
	
    /// <summary>
    /// Update calls these every frame; they enable or disable the moveTrack components on both
    /// tracks.
    /// </summary>
    public virtual void  startTracks()
    {
        lefttrackScript.enabled = true;
        righttrackScript.enabled = true;
    }

    public virtual void  stopTracks()
    {
        lefttrackScript.enabled = false;
        righttrackScript.enabled = false;
    }

    public virtual void  setGameState(string thestate)
    {
        // The state is stored before the branches, so "ingameAd", "ingamePurchase" or any other
        // value still changes gamestate and stops Update's input handling without changing the
        // HUD.
        this.gamestate = thestate;
        if (thestate == "playing")
        {
            dbug("switched to playing");
            this.gaScreen("Playing Game");
            this.hudingamemenu.active =  false;
            this.hudingamemenuBtnResume.active =  false;
            this.hudingamemenuBtnExit.active =  false;
            this.hudbtnfire.active =  true;
            this.hudbtnswitchview.active =  true;
        }

        else if (thestate == "ingamemenu")
        {
            this.gaScreen("Ingame Menu");
            this.hudingamemenu.active =  true;
            this.hudingamemenuBtnResume.active =  true;
            this.hudingamemenuBtnExit.active =  true;
            this.hudbtnfire.active =  false;
            this.hudbtnswitchview.active =  false;
		
		
        }
		
        else if (thestate == "ingameAd")
        {
            return;
        }
        else if (thestate == "ingamePurchase")
        {
				
        }		
		
    }

    /// <summary>
    /// Unknown names leave every camera as it is.
    /// </summary>
    public virtual void  setActiveCamera(string thecam)
    {
        if (thecam == "main")
        {
            this.outsidecam.enabled = true;
            this.cockpitcam.enabled = false;
            this.birdcam.enabled = false;
        }
		
        else if (thecam == "cockpit")
        {
            this.outsidecam.enabled = false;
            this.cockpitcam.enabled = true;
            this.birdcam.enabled = false;
        }
		

        else if (thecam == "bird")
        {
            this.outsidecam.enabled = false;
            this.cockpitcam.enabled = false;
            // The bird view is placed 10 units above the tank once, when chosen, and does not
            // follow it afterward.
            this.birdcam.transform.position = tank.transform.position;
            Vector3 birdpos = this.birdcam.transform.position;
            birdpos.y = birdpos.y + 10;
            this.birdcam.transform.position = birdpos;
            this.birdcam.enabled = true;
        }
    }

    public virtual void  startanimation()
    {
    }

    public virtual void  startgame()
    {
        // Sets the state without the HUD changes that setGameState makes.
        gamestate = "playing";
    }

    public virtual void  showads()
    {

    }
    public virtual void  gaScreen(string thescreen)
    {
    }

    /// <summary>
    /// Reports the screen name and writes a debug line; this method does not show an ad itself.
    /// </summary>
    public virtual void  showinterad()
    {
        gaScreen("interAd");
        dbug("showed adbuddiz ad" + Time.time);
    }
}
