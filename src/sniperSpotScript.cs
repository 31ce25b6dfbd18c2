/*
 * Draws a yellow sphere of radius 2 at the spot while it is selected in the editor.
 */
using UnityEngine;

[System.Serializable]
public class sniperSpotScript : MonoBehaviour
{	
	public virtual void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position,2);
	}
}
