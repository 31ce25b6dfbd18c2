/*
 * Turns the object about its local y axis at rotationVel degrees per second while the right or
 * left arrow is held; holding both cancels out.
 */
using UnityEngine;

public class YawController : MonoBehaviour 
{
	
	public float rotationVel=20;
	
	void Update () 
	{
		if(Input.GetKey(KeyCode.RightArrow))
		{
			transform.Rotate(new Vector3(0,rotationVel*Time.deltaTime,0));
		}
		
		if(Input.GetKey(KeyCode.LeftArrow))
		{
			transform.Rotate(new Vector3(0,-rotationVel*Time.deltaTime,0));
		}
		
	}
}
