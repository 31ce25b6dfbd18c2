using UnityEngine;

[System.Serializable]
public class tankmove : MonoBehaviour
{
	public virtual void Start()
	{
        const float ny = -0.1f; // Lower the center of mass slightly below the object's origin.
    	// Vector3 is a struct copy, so the changed value must be written back.
    	Vector3 centerOfMass = rigidbody.centerOfMass;
    	centerOfMass.y = ny;
    	rigidbody.centerOfMass = centerOfMass;
	}
	
	public virtual void Update()
	{
	}
}
