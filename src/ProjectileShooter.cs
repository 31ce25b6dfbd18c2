/*
 * When the Jump button is pressed, plays the attached audio, spawns a projectile at this object's
 * pose and pushes it forward with powerOfShoot.
 */
using UnityEngine;

public class ProjectileShooter : MonoBehaviour 
{
	
	public Transform projectilPrefab;
	public float powerOfShoot = 3000;
	
	void Update () {
	
		if(Input.GetButtonDown("Jump"))
		{
		audio.Play();
		Transform TempObj = Instantiate(projectilPrefab, transform.position, transform.rotation) as Transform;
        TempObj.rigidbody.AddForce(transform.forward * powerOfShoot);
		}
		
	}
}
