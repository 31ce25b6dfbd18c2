/*
 * Moves the object along the path transforms each frame through Spline.MoveOnPath, which carries
 * progress in t by reference.
 */
using UnityEngine;

[System.Serializable]
public class testpath : MonoBehaviour
{
	public Transform[] path;
	private float t;
	public float speed = 100;
	
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	    transform.position = Spline.MoveOnPath((Spline.Path)path, transform.position, ref t, speed, 100, EasingType.Linear, true, true);
	}
}
