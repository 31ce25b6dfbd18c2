/*
 * Attaches a behaviour whose Start and Update methods are both empty.
 */
using UnityEngine;

[System.Serializable]
public class menustart : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
