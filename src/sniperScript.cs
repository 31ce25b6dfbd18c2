/*
 * Places a sniper at one of several spot objects. At start it looks up the game manager, the tank
 * and three AudioSources, then jumps to a random spot. relocate first stops the flash and gunfire
 * and rolls a new shot delay.
 */
using UnityEngine;

[System.Serializable]
public class sniperScript : MonoBehaviour
{
	private AudioSource machineGunSound;
	private AudioSource richochet1;
	private AudioSource richochet2;
    public GameObject[] sniperSpots;
    public ParticleSystem machineGunFlash;
    private GameObject target;
    private int chance;
    private bool shooting;
    private int delayshot;
    private int currentSpot;

	private GameObject gameman;
	private gamemanager gm;
	
	public virtual void Start()
	{
	    gameman = GameObject.Find("GameManager");
	    gm = (gamemanager) gameman.GetComponent("gamemanager");
	    target = GameObject.Find("tank");
	    // Expects at least three AudioSources on this object, in order: gunfire and two ricochets.
	    Component[] audios = GetComponents(typeof(AudioSource));
	    machineGunSound = (AudioSource) audios[0];
	    richochet1 = (AudioSource) audios[1];
	    richochet2 = (AudioSource) audios[2];
	    relocate();
	}
	
	public virtual void relocate()
	{
	    stopstuff();
	    int spot = 0;
	    // Keeps drawing until the spot differs from currentSpot; because that starts at zero, the
	    // first call never picks spot zero.
	    while(true)
	    {
	        spot = Random.Range(0, sniperSpots.Length);
	        
	        if(spot != currentSpot)
	        {
	            currentSpot = spot;
	            break;
	        }
	    }
	    this.transform.position = sniperSpots[spot].transform.position;
	}
	
	public virtual void stopstuff()
	{
	    machineGunFlash.Stop();
	    shooting = false;
	    delayshot = Random.Range(20, 1000);
	    machineGunSound.Stop();
	}
}
