/*
 * Tilts the object about its local x axis while the up or down arrow is held, and keeps the summed
 * tilt in currentRotation so it stays between the two limits.
 */
using UnityEngine;

public class PitchController : MonoBehaviour 
{
	
	public float rotationVel=20;
	public float currentRotation;
	public float upRotacionLimit = 6;
	public float lowRotacionLimit = -3;
	
	void Update () 
	{
		// The limit is checked before the step, so the total can pass it by one frame's step, e.g.
		// 20 * 0.02 = 0.4.
		if(Input.GetKey(KeyCode.UpArrow) && currentRotation < upRotacionLimit)
		{
			transform.Rotate(new Vector3(rotationVel * Time.deltaTime,0,0));
			currentRotation += rotationVel * Time.deltaTime;
		}
		if(Input.GetKey(KeyCode.DownArrow) && currentRotation > lowRotacionLimit)
		{
			transform.Rotate(new Vector3(-rotationVel * Time.deltaTime,0,0));
			currentRotation -= rotationVel * Time.deltaTime;
		}
	}
}
