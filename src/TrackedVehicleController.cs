/*
 * Drives a tracked vehicle from the Vertical and Horizontal axes. Update first moves the vehicle
 * by currentVel and spins the wheels, then lets Accelerate, Stop and Spin change currentVel and
 * currentRotation, so a speed change from input moves the vehicle on the next frame.
 */
using UnityEngine;

public class TrackedVehicleController : MonoBehaviour 
{
	public float acceleration = 3;
	public float deceleration = -3;
	public float currentVel;
	public float maxVel = 5;
	public float maxVelReverse = -3;
	public float rotationVel = 40;
	public float currentRotation;
	
	public Transform wheelFrontLeft;
	public Transform wheelFrontRight;
	public Transform wheelBackLeft;
	public Transform wheelBackRight;
	
	public virtual void rotateLeftOruga(float speed)
	{
		wheelFrontLeft.transform.Rotate(speed,0,0);
		wheelBackLeft.transform.Rotate(speed,0,0);
	}
	public virtual void rotateRightOruga(float speed)
	{
		wheelFrontRight.transform.Rotate(speed,0,0);
		wheelBackRight.transform.Rotate(speed,0,0);
	}
	
	void Update () 
	{
		//animacion de las orugas
		audio.pitch =Mathf.Abs(currentVel/maxVel) + 1;
		
		transform.Translate(new Vector3(0,0,currentVel*Time.deltaTime));
		// Wheels turn by currentVel degrees per frame, not scaled by deltaTime.
		rotateLeftOruga(currentVel);
		rotateRightOruga(currentVel);
	
		if(Input.GetAxis("Vertical") > 0)
		{
			// Forward input while reversing brakes first; Accelerate can pass maxVel by one step,
			// which the else branch clamps on a later frame.
			if(currentVel < 0)
			{Stop();}
			else
			if(currentVel < maxVel)
			{currentVel = Accelerate("forward");}
			else
			{currentVel = maxVel;}				
		}
		
		if(Input.GetAxis("Vertical") < 0)
		{
			if(currentVel > 0)
			{Stop();}
			else
			if(currentVel > maxVelReverse)
			{currentVel = Accelerate("backward");}
			else
			{currentVel = maxVelReverse;}				
		}
		
		if(Input.GetAxisRaw("Horizontal") < 0)
		{
			// Each side's wheels turn opposite ways, so the vehicle spins even at zero speed.
			rotateLeftOruga(-currentVel-1); rotateRightOruga(currentVel+1);
			currentRotation = Spin("left");
			transform.Rotate(new Vector3(0,currentRotation*Time.deltaTime,0));			
		}
		
		if(Input.GetAxisRaw("Horizontal") > 0)
		{
			rotateLeftOruga(currentVel+1); rotateRightOruga(-currentVel-1);
			currentRotation = Spin("right");
			transform.Rotate(new Vector3(0,currentRotation*Time.deltaTime,0));
		}
	
	}
	
	
	public virtual float Accelerate(string Direccion)
	{
		if(Direccion == "forward"){currentVel += acceleration*Time.deltaTime;}
		if(Direccion == "backward"){currentVel += deceleration*Time.deltaTime;}
		return currentVel;
	}
	
	public virtual float Stop()
	{
		// Braking runs at three times the rate and can cross zero by one step, e.g. -0.05 + 9 *
		// (1/60) = 0.1.
		if(currentVel > 0){currentVel += deceleration*3*Time.deltaTime;}
		else
		{currentVel+= acceleration*3*Time.deltaTime;}
		
		return currentVel;
	}
	
	public virtual float Spin(string Direccion)
	{
		// Speed adds to the turn rate, e.g. currentVel 5 gives -45 degrees per second left and 45
		// right.
		if(Direccion == "left"){currentRotation = -rotationVel - currentVel;}
		if(Direccion == "right"){currentRotation = rotationVel + currentVel;}
		return currentRotation;
	}
	
	
	
}
