/*
 * Gives a projectile a five-second lifetime. On a collision with another object it spawns the
 * explosion and sends any active sniper it hit to a new spot. It then moves itself far below the
 * scene and destroys itself two seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class tankProjectileScript : MonoBehaviour
{
    public Transform explosion;

    public bool exploded;
    private Transform exp;
    private Collider[] colliders;
    private int radius = 10;
    private int power = 1000000;
    private Vector3 pos;

	private GameObject gameman;
	private gamemanager gm;
	
    // Use this for initialization
    public virtual void Start()
    {
	    gameman = GameObject.Find("GameManager");
	    gm = (gamemanager) gameman.GetComponent("gamemanager");
        // Destroys the projectile after five seconds even if it never hits anything.
        Invoke("DestroyMe", 5);
    }
    
    /// <summary>
    /// Unity runs this as a coroutine because it returns IEnumerator, which allows the two-second
    /// wait below.
    /// </summary>
    public virtual IEnumerator OnCollisionEnter(Collision bombCollideWith)
    {
        sniperScript sniper = null;

        // Ensure the bomb doesn't collide with itself
        if(bombCollideWith.gameObject != gameObject)
        {
            // Instantiate the explosion at the bombs current position.
            Object.Instantiate(this.explosion, transform.position, Quaternion.identity);
            
            if (bombCollideWith.gameObject.active)
            {
                sniper = (sniperScript) bombCollideWith.gameObject.GetComponent("sniperScript");
                
                if(  ! ReferenceEquals (sniper, null))
                {
                    sniper.relocate();
                }
            }
            // Parking it far below the scene takes it out of play while the coroutine waits.
            transform.position = new Vector3(0, -1000, 0);
            yield return new WaitForSeconds(2);
            DestroyMe();
        }
    }

    public virtual void DestroyMe()
    {
        Object.Destroy(gameObject);
    }
}
