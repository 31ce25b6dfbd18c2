/*
 * Flies one enemy plane past the tank, either on a quadratic Bezier swoop (about 30% of spawns) or
 * on a straight pass along x, and brings it down when it collides. Start picks the mode, speed and
 * start and end points around the objects found by name, and sets up the crash and engine sounds.
 * Update then advances the chosen path each frame while the GameManager's gamestate is "playing",
 * holding still for delayloop frames between passes. OnCollisionEnter stops the path, spawns one
 * explosion and turns on gravity. FixedUpdate then spins the plane and, once it leaves the height
 * band, removes it and decrements numplanes.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class bomberMovement : MonoBehaviour
{
   private Collider[] colliders;
   private int radius = 70;
   private int power    = 18000000;
   private Vector3 pos;
   public GameObject explosion;
   private bool exploded = false;
   private bool gothit;
   /// <summary>
   /// Start overwrites this value. Bezier mode uses it as seconds per sweep (8 to 14), and line
   /// mode as units per second (80 to 119).
   /// </summary>
   public int flightSpeed = 100;
   private GameObject target;
   public float StartPointX;
   public float StartPointY;
   public float StartPointZ;
   private float dist;
    public Vector3 targetPosition;
    public GameObject model;

    public float ControlPointX = 20;
    public float ControlPointY = 50;
    public float ControlPointZ = 50;

    private bool moveplane = true;

    public float EndPointX = 50;
    public float EndPointY;
    public float EndPointZ;

    public bool moveAlongCurve = true;

    private float CurveX;    
    private float CurveY;
    private float CurveZ;

    /// <summary>
    /// Integer offset in -10..9 that is added to the tank's z to give the Bezier end point.
    /// </summary>
    private int zVariance;

   private string movetype="line";

   private int linespeed=100;

    private float bankamount = 0;

    /// <summary>
    /// Curve parameter from 0 to 1, which wraps back to 0 at the end of each sweep.
    /// </summary>
    public float BezierTime=0;

    public AudioSource soundcrash;
    public AudioSource soundplane;
    public AudioSource soundplanedive;

    /// <summary>
    /// Previous curve point, used to derive the facing; it starts at the origin, so the first
    /// Bezier frame looks along the line from there.
    /// </summary>
    public Vector3 lastpos = Vector3.zero;
    
    /// <summary>
    /// Counts Update frames to hold still, not seconds.
    /// </summary>
    public int delayloop = 0;


    private GameObject gameman;
    private gamemanager gm;

    /// <summary>
    /// Needs scene objects named GameManager and tank, and at least two AudioSource components on
    /// this object: the first is used for the crash and the second for the engine.
    /// </summary>
    public virtual void Start()
    {
        gameman = GameObject.Find("GameManager");
        gm = (gamemanager) gameman.GetComponent("gamemanager");

        exploded = false;
       
        // Turning 90 degrees about y points local forward along world +x, the direction of the
        // straight pass.
        this.transform.Rotate(0, 90, 0);

        target = GameObject.Find("tank");

        // Integer Random.Range excludes the top value, so 701..999 is 299 of 999 draws. Line
        // planes get a wide bank of -50..49 for 19 of 999 draws, otherwise -8..7.
        if (Random.Range(1, 1000) > 700)
            movetype = "bezier";
        else
        {
            movetype = "line";

            if (Random.Range(1, 1000) > 980)
                bankamount = Random.Range(-50, 50);
            else
                bankamount = Random.Range(-8, 8);
        }

        Component[] audios = GetComponents(typeof(AudioSource));

        soundcrash = (AudioSource)audios[0];
        soundcrash.pitch = Random.Range(0.7f, 1.2f);

        soundplane = (AudioSource)audios[1];
        soundplane.pitch = getPitch();
        soundplane.volume = 0.25f;
       
        soundplane.Play();

        zVariance = Random.Range(-10, 10);

        if (movetype == "bezier")
        {
            flightSpeed = Random.Range(8, 15);
            // The sweep spans 1000 units along x, from 500 before the tank to 500 past it, and
            // starts and ends 500 above it.
            StartPointX = target.transform.position.x - 500;
            StartPointY = target.transform.position.y + 500;
            StartPointZ = target.transform.position.z + Random.Range(-100, 100);
            EndPointX = target.transform.position.x + 500;
            EndPointY = target.transform.position.y + 500;
            EndPointZ = target.transform.position.z + Random.Range(-50, 50);
        }
        else
        {
            flightSpeed = Random.Range(80, 120);

            // Line planes enter at x 0, between 35 and 49 units above the tank.
            StartPointX = 0;
            StartPointY = target.transform.position.y + Random.Range(35, 50);
            StartPointZ = target.transform.position.z + Random.Range(-100, 100);
            EndPointX = 1200;
            EndPointY= StartPointY;
            EndPointZ = target.transform.position.z + Random.Range(-50, 50);
        }

        this.transform.position = new Vector3(StartPointX, StartPointY, StartPointZ);
    }


    public virtual void Update()
    {
        if(gm.gamestate != "playing") return;
        if (!moveplane) return;

        if (delayloop > 0)
            delayloop--;
        else
        {
        if (movetype == "bezier")
        {

            // The sweep takes flightSpeed seconds whatever the frame rate; with flightSpeed 10
            // that is about 10 seconds.
            BezierTime += Time.deltaTime / flightSpeed;
            if (BezierTime >= 1)
            {
                BezierTime = 0;
                delayloop = Random.Range(50, 100);
            }
            
            
            // The control point follows the tank, 470 below it, which pulls the middle of the
            // curve down: at t 0.5, Y = 0.25(y+500) + 0.5(y-470) + 0.25(y+500) = y+15, so the
            // plane passes 15 units above the tank.
            ControlPointX = target.transform.position.x;
            ControlPointY = target.transform.position.y - 470;
            ControlPointZ = target.transform.position.z;
            EndPointZ = target.transform.position.z + zVariance;
            

            // In the quadratic Bezier, (1-t)^2 weights the start, 2t(1-t) the control point and
            // t^2 the end.
            CurveX = (1 - BezierTime) * (1 - BezierTime) * StartPointX + 2 * BezierTime * (1 - BezierTime) * ControlPointX + BezierTime * BezierTime * EndPointX;
            CurveY = (1 - BezierTime) * (1 - BezierTime) * StartPointY + 2 * BezierTime * (1 - BezierTime) * ControlPointY + BezierTime * BezierTime * EndPointY;
            CurveZ = (1 - BezierTime) * (1 - BezierTime) * StartPointZ + 2 * BezierTime * (1 - BezierTime) * ControlPointZ + BezierTime * BezierTime * EndPointZ;

            targetPosition = new Vector3(EndPointX, 0, EndPointZ);

            var curvePos = new Vector3(CurveX, CurveY, CurveZ);

            var heading = curvePos - lastpos;
            lastpos = curvePos;

            var rotation = Quaternion.LookRotation(heading);
           
            // Slerp clamps its factor to 1, so at frame times of 0.01 s or longer the plane turns
            // fully to the heading at once.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 100 * Time.deltaTime);
            
            transform.position = new Vector3(CurveX, CurveY, CurveZ);

        }
        else
        {
            transform.Translate(Vector3.forward * flightSpeed * Time.deltaTime);

            // The pass ends at x 1200 or below x 0, or when z leaves 500..1000. The plane then
            // returns to x 0 at the same height, with a new z within -20..19 of the tank.
            if (
                transform.position.x >= EndPointX ||
                transform.position.x < 0 ||
                transform.position.z < 500 ||
                transform.position.z > 1000)
            {

                StartPointZ = target.transform.position.z + Random.Range(-20, 20);



                // Clearing the velocities and the rotation drops the roll and drift left from the
                // last pass before the 90 degree turn is applied again.
                rigidbody.velocity = Vector3.zero;
                rigidbody.angularVelocity = Vector3.zero;
                transform.rotation = Quaternion.identity;
                transform.Rotate(0, 90, 0);
                transform.position = new Vector3(StartPointX, StartPointY, StartPointZ);

                // Rerolls the bank, giving -50..49 degrees per second on 9 of 999 draws and -8..7
                // otherwise, then waits 50..199 frames.
                if (Random.Range(1, 1000) > 990)
                    bankamount = Random.Range(-50, 50);
                else
                    bankamount = Random.Range(-8, 8);

                delayloop = Random.Range(50, 200);
            }

            // The plane rolls only after passing the tank along x, at bankamount degrees per
            // second.
            if (transform.position.x > target.transform.position.x)
                transform.Rotate(0, 0, Time.deltaTime * bankamount);

        }
            // Engine pitch falls as the plane moves away: 4 - dist/100, so 4 at the tank, 2 at 200
            // units and 0 from 400 on.
            soundplane.pitch = getPitch();
		if(transform.position.y < -500) {
            gm.numplanes--;
			Destroy(this.gameObject);
		}
            
            
            
            }
    }

    public virtual void FixedUpdate()
   {
       // Leaving the band y in [-100, 600] removes the plane and counts it off numplanes once:
       // the disabled script gets no more steps before the deferred Destroy.
       if (gameObject.rigidbody.position.y < -100 || transform.position.y < -100 || gameObject.rigidbody.position.y > 600 || transform.position.y > 600)
       {
           gm.numplanes--;
           enabled = false;
           Destroy(this.gameObject);
           return;
       }

       if (gothit)
       {
           
           // Spins the falling plane at 100 degrees per second about x and 500 about z, which is
           // about 2 and 10 degrees per 0.02 s fixed step.
           Vector3 torque = new Vector3(100, 0, 500);
           Quaternion deltaRotation = Quaternion.Euler(torque * Time.deltaTime);
           gameObject.rigidbody.MoveRotation(gameObject.rigidbody.rotation * deltaRotation);
           return;
       }

   }

   /// <summary>
   /// Any collision, whatever it hits, halts the path in Update and replays the crash sound. The
   /// exploded flag keeps repeated contacts to one explosion.
   /// </summary>
   public virtual IEnumerator OnCollisionEnter(Collision collision)
   {
       Debug.Log("===>" + collision.gameObject.name);
       gothit = true;
       moveplane = false;
       soundcrash.Play();
       if (!exploded)
       {
           exploded = true;
           Instantiate(explosion, transform.position, Quaternion.identity);
       }
       // The hit plane falls until FixedUpdate removes it below the band.
       rigidbody.useGravity = true;

       yield return new WaitForSeconds(0);
   }

   /// <summary>
   /// Stores the distance to the tank in dist, then clamps the pitch at 0 so it never goes
   /// negative; at 150 units it returns 2.5.
   /// </summary>
   public virtual float getPitch()
   {
       dist = Vector3.Distance(transform.position, target.transform.position);
       return Mathf.Max(0, 4 - (dist / 100));
   }
}
