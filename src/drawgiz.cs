/*
 * Draws a yellow sphere of radius 10 at the object while it is selected in the editor.
 */
using UnityEngine;

[System.Serializable]
public class drawgiz : MonoBehaviour
{
    virtual public void Start()
    {

    }

    public virtual void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position, 10);
    }
}
