/*
 * Rotates its object each frame by rotx, roty and rotz degrees, so the speed follows the frame
 * rate.
 */
using UnityEngine;

[System.Serializable]
public class rot : MonoBehaviour
{
	public float rotx;
	public float roty;
	public float rotz;
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
		this.transform.Rotate(rotx, roty, rotz);
	}
}
